/*
 * Defines a template column that shows a string property of each row in the TextBlock of a Grid
 * template. It also holds a VariableKind and a VariableType next to the property path. The display
 * element is built here, while editing and commit fall to the base DataGridTemplateColumn. Either
 * constructor can be used, but GridParent must be set before cells are generated, because
 * GenerateElement calls into the grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Reflection;
using System.Windows.Markup;

using System.Data;
using VariableKind = iBoltParser.Globals.VariableKind;

namespace TorriMex.iBolt.DataGrid
{
    public class iBDataGridPickListColumne : DataGridTemplateColumn, TorriMex.iBolt.Interfaces.IiBDataGridColumne
    {
        #region variables
        /// <summary>
        /// Name of the row property shown in the cell.
        /// </summary>
        string _path = "";
        private DataTemplate _cellTemplate = null;
        private VariableKind _kind;
        private VariableType _type;
        private iBDataGrid _iBDataGrid = null;
        int _col = 0;
        #endregion

        #region MixData
        private string _mixData;

        public string MixData

        {

            get { return _mixData; }

            set { _mixData = value; }

        }
        #endregion

        public int Col { set { _col = value; } }

        public iBDataGrid GridParent { get { return _iBDataGrid; } set { _iBDataGrid = value; } }

        public DataTemplate TemplateCell { get { return _cellTemplate; } set { _cellTemplate = value; } }

        public VariableType VarType { get { return _type; } set { _type = value; } }

        public VariableKind Kind { get { return _kind; } set { _kind = value; } }

        public string Path { get => _path; set => _path = value; }

        /// <summary>
        /// Stores the owning grid, which SetCellTemplate and GenerateElement need.
        /// </summary>
        public iBDataGridPickListColumne(iBDataGrid parent)
        {
            _iBDataGrid = parent;

        }


        private Grid CreateColumn()
        {
            Grid mainGrid = new Grid();
            ColumnDefinition col1 = new ColumnDefinition();
            ColumnDefinition col2 = new ColumnDefinition();
            col1.Width = new GridLength(50);
            col2.Width = new GridLength(16);
            mainGrid.ColumnDefinitions.Add(col1);
            mainGrid.ColumnDefinitions.Add(col2);

            TextBlock TB = new TextBlock();
            TB.Width= 50;
            Binding b = new Binding(_path);
            b.Mode = BindingMode.TwoWay;

            TB.SetBinding(TextBlock.TextProperty, b);

            Button button = new Button();
            button.Click += new RoutedEventHandler(but_Click);
            button.Content = "...";
            button.Width = 16;
            button.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Grid.SetColumn(button, 1);
            Grid.SetColumn(TB, 0);
            mainGrid.Children.Add(TB);
            mainGrid.Children.Add(button);
            return mainGrid;

        }

        private void but_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Click");
        }


        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {

            // The template's root must be a Grid whose first child is a TextBlock; any other shape
            // throws InvalidCastException.
            Grid grd = (Grid)CellTemplate.LoadContent();
            TextBlock TBox = (TextBlock)grd.Children[0];
            Type tb = dataItem.GetType();
            PropertyInfo pi = tb.GetProperty(_path);
            if (pi != null)
            {
                // A non-string property value throws at the cast; a missing property leaves the
                // text empty.
                TBox.Text = (string)pi.GetValue(dataItem, null);

            }
            // Passes the new cell's Grid and its column type to the owning grid; a null GridParent
            // throws NullReferenceException here.
            _iBDataGrid.AddControl(grd, iBDataGridColumneType.DataGridPickListColumne);

            return grd;
        }

        public iBDataGridPickListColumne()
        {
        }

        /// <summary>
        /// Stores the PickListColumne resource in TemplateCell; GenerateElement loads from the base
        /// CellTemplate, which the grid's Loaded handler or the interface methods set.
        /// </summary>
        public void SetCellTemplate()
        {
            _cellTemplate = _iBDataGrid.getTemplate(iBDataGridColumneType.DataGridPickListColumne);
        }

        FrameworkElement Interfaces.IiBDataGridColumne.CreateCellElement(DataGridCell cell, object dataItem)
        {

            // dataItem must be an iBDataGridPickListColumne with GridParent set, as
            // DataGridMIXColumne passes it.
            iBDataGridPickListColumne dg = dataItem as iBDataGridPickListColumne;

            this.CellTemplate = dg.GridParent.getTemplate(iBDataGridColumneType.DataGridPickListColumne);

            return this.GenerateElement(cell, dataItem);

        }

        FrameworkElement Interfaces.IiBDataGridColumne.iBGenerateEditing(DataGridCell cell, object dataItem)
        {
            iBDataGridPickListColumne dg = dataItem as iBDataGridPickListColumne;

            this.CellTemplate = dg.GridParent.getTemplate(iBDataGridColumneType.DataGridPickListColumne);

            // Produces the base DataGridTemplateColumn editing element, because this class does
            // not override GenerateEditingElement.
            return this.GenerateEditingElement(cell, dataItem);
        }

        bool Interfaces.IiBDataGridColumne.iBCommitCellEdit(FrameworkElement editingElement)
        {
            // Runs the base commit, because this class does not override CommitCellEdit.
            return this.CommitCellEdit(editingElement);
        }

        DataTemplate Interfaces.IiBDataGridColumne.CellTemplate
        {
            get { return CellTemplate; }
            set { CellTemplate = value; }
        }

    }
}
