/*
 * Provides the dialog content for editing a complex field's MultyUpdate rows in a grid bound to a
 * view over the collection it is given. Every row's three expressions are wired to a data provider
 * that points the mapper's shared CommonData at the field. Add appends a row with fresh
 * expressions, Delete removes the view's current row, and OK or Cancel sets the host window's
 * DialogResult before closing it. The caller decides what to do with the collection afterwards.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.MultyUpdateNS;
using System.Windows.Data;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.ExpressionAssistor;
using TorriMex.iBolt.NodeTypes.Mapper.Expressions;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.MultyUpdate
{
    /// <summary>
    /// Interaction logic for MultyUpdateList.xaml
    /// </summary>
    public partial class MultyUpdateList
    {
        /// <summary>
        /// The window hosting this control. OK and Cancel close it.
        /// </summary>
        private Window parentWin;
        private ListCollectionView collectionView;
        private ObservableCollection<MultyUpdateNS.MultyUpdate> multyUpdate;
        private Field fieldOfMultyUpdate;

        /// <summary>
        /// No collection is assigned yet, so initDelegates returns without wiring anything.
        /// </summary>
        public MultyUpdateList()
        {
            InitializeComponent();

            initDelegates();
        }

        /// <summary>
        /// Prepares rows that arrive from outside. Each row gets the owning field, a new
        /// CommonDataProvider over the mapper's CommonData, and the data provider handler on its
        /// Expression, Condition and VariableExp. All three must be non-null, and the field must be
        /// set.
        /// </summary>
        private void initDelegates()
        {
            if (multyUpdate == null)
                return;
            foreach (MultyUpdateNS.MultyUpdate item in multyUpdate)
            {
                item.parentField = fieldOfMultyUpdate;
                item.DataProvider = new TorriMex.iBolt.Classes.CommonDataProvider(fieldOfMultyUpdate.SchemaParent.MapperParent.MapperData.CommonData);
                item.Expression.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(Expression_getDataProvider);
                item.Condition.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(Expression_getDataProvider);
                item.VariableExp.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(Expression_getDataProvider);
            }
        }

        public MultyUpdateList(Window parentWin, ObservableCollection<MultyUpdateNS.MultyUpdate> collection, Field field)
        {
            this.InitializeComponent();
            this.multyUpdate = collection;
            // The view wraps the caller's collection, so rows removed through it and rows added to
            // the collection show up in both.
            this.collectionView = new ListCollectionView(multyUpdate);
            this.fieldOfMultyUpdate = field;
            this.parentWin = parentWin;

            // The grid binds to the view, so the row selected in the grid is the view's current
            // item that Delete removes.
            this.dgVarPicker.DataContext = collectionView;


            tbHeader.Inlines.Add(new Bold(new Run("Insert Source Details")));
            tbHeader.Inlines.Add(new Run("\nEnter the details for Variable source"));

            initDelegates();
        }

        /// <summary>
        /// Cancel returns false from the host's ShowDialog.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            parentWin.DialogResult = false;
            parentWin.Close();
        }

        /// <summary>
        /// OK returns true from the host's ShowDialog, and the caller then keeps the edited
        /// collection.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {

            parentWin.DialogResult = true;
            parentWin.Close();
        }


        #region DataProvider
        /// <summary>
        /// Installs a MapperExpressionManager for the owning field on the shared CommonData and
        /// returns it, so expression editing resolves names against that field.
        /// </summary>
        private object Expression_getDataProvider()
        {
            MapperExpressionManager eman = new MapperExpressionManager(fieldOfMultyUpdate);
            fieldOfMultyUpdate.SchemaParent.MapperParent.CommonData.SetMapperExpressionManager(eman);
            return fieldOfMultyUpdate.SchemaParent.MapperParent.CommonData;
        }

        #endregion

        /// <summary>
        /// The local row shadows the collection field, which is reached through this. The value and
        /// variable expressions accept any type, with the value as input and the variable as
        /// output. The condition must be logical.
        /// </summary>
        private void addBtn_Click(object sender, RoutedEventArgs e)
        {
            MultyUpdateNS.MultyUpdate multyUpdate = new MultyUpdateNS.MultyUpdate();
            multyUpdate.parentField = fieldOfMultyUpdate;
            multyUpdate.Expression = new TorriMex.iBolt.Classes.iBExpression();
            multyUpdate.Expression.ExpectedType = MagicType.None;
            multyUpdate.Expression.Direction = "I";
            multyUpdate.Expression.DisplayExpVal = "";
            multyUpdate.Expression.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(Expression_getDataProvider);

            multyUpdate.VariableExp = new TorriMex.iBolt.Classes.iBExpression();
            multyUpdate.VariableExp.ExpectedType = MagicType.None;
            multyUpdate.VariableExp.Direction = "O";
            multyUpdate.VariableExp.DisplayExpVal = "";
            multyUpdate.VariableExp.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(Expression_getDataProvider);

            multyUpdate.Condition = new TorriMex.iBolt.Classes.iBExpression();
            multyUpdate.Condition.ExpectedType = MagicType.Logical;
            multyUpdate.Condition.Direction = "I";
            multyUpdate.Condition.DisplayExpVal = "";
            multyUpdate.Condition.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(Expression_getDataProvider);
            multyUpdate.DataProvider = new TorriMex.iBolt.Classes.CommonDataProvider(fieldOfMultyUpdate.SchemaParent.MapperParent.MapperData.CommonData);
            this.multyUpdate.Add(multyUpdate);

        }

        /// <summary>
        /// CurrentPosition is -1 when no row is current, so Delete with nothing selected does
        /// nothing.
        /// </summary>
        private void deleteBtn_Click(object sender, RoutedEventArgs e)
        {
            if (this.collectionView.CurrentPosition >= 0)
            {
                this.collectionView.RemoveAt(this.collectionView.CurrentPosition);
            }
        }
    }
      
}
