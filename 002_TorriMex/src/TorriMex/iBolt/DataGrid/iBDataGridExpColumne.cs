/*
 * Defines a template column that shows a string property in a TextBlock and edits it in a TextBox,
 * both taken from one Grid template. Display and editing load the same template and swap which
 * child is visible. The commit copies the TextBox text back onto the item at the grid's selected
 * index through iBDataGrid's reflection helpers. The column needs its GridParent set before a
 * commit, and its template must be a Grid with a TextBlock first and a TextBox second.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Reflection;
using System.Windows.Markup;

using System.Data;


namespace TorriMex.iBolt.DataGrid
{
    public class iBDataGridExpColumne : DataGridTemplateColumn, TorriMex.iBolt.Interfaces.IiBDataGridColumne
    {
        #region variables
        /// <summary>
        /// Name of the row property that is read for display and written on commit.
        /// </summary>
        string _path = "";
        private DataTemplate _cellTemplate = null;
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

        /// <summary>
        /// Holds the template stored by SetCellTemplate; the Generate methods load from the base
        /// CellTemplate instead.
        /// </summary>
        public DataTemplate TemplateCell { get { return _cellTemplate; } set { _cellTemplate = value; } }

        public string Path { get => _path; set => _path = value; }

        public iBDataGridExpColumne(iBDataGrid parent)
        {
            
            _iBDataGrid = parent;
        }

        public iBDataGridExpColumne()
        {
            
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            Grid grid = null;
            // The template's root must be a Grid with a TextBlock at child 0 and a TextBox at
            // child 1, or the casts throw InvalidCastException.
            grid = (Grid)CellTemplate.LoadContent();
            TextBlock TBox = (TextBlock)grid.Children[0];
            TextBox TBEdit = (TextBox)grid.Children[1];

            // The "..." button's click goes up to the screen that owns the grid (iBFlowDataService).
            Type tb = dataItem.GetType();
            PropertyInfo pi = tb.GetProperty(_path);
            if (pi != null)
            {
                // A non-string property value throws at the cast; a missing property leaves the
                // box empty.
                TBEdit.Text = (string)pi.GetValue(dataItem, null);

            }

            // Hidden rather than Collapsed, so the TextBlock keeps its layout space and the cell
            // keeps its size.
            TBox.Visibility = Visibility.Hidden;
            TBEdit.Visibility = Visibility.Visible;

            return grid;
        }

        public void Binding()
        { 
        
        }

        /// <summary>
        /// Display form of the same template: the TextBlock shows the value and the TextBox is
        /// hidden.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            Grid grid1 = null;
            grid1 = (Grid)CellTemplate.LoadContent();
            TextBlock TBox = (TextBlock)grid1.Children[0];
            TextBox TBEdit = (TextBox)grid1.Children[1];
            TBox.Visibility = Visibility.Visible;
            TBEdit.Visibility = Visibility.Hidden;

            Type tb = dataItem.GetType();
            PropertyInfo pi = tb.GetProperty(_path);
            if (pi != null)
            {
                TBox.Text = (string)pi.GetValue(dataItem, null);

            }

            return grid1;
        }

        /// <summary>
        /// Writes to the item at dataGrid1.SelectedIndex, not to the editing element's DataContext,
        /// so the edited row must be the selected one. Returns true whenever it completes; a
        /// selection of -1 throws in getItem.
        /// </summary>
        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            bool output = true;
            Grid grid = editingElement as System.Windows.Controls.Grid;
            TextBlock TBox = (TextBlock)grid.Children[0];
            TextBox TBEdit = (TextBox)grid.Children[1];

            TBox.Visibility = Visibility.Visible;
            TBEdit.Visibility = Visibility.Hidden;

            Object classItem = _iBDataGrid.getItem(_iBDataGrid.dataGrid1.SelectedIndex);
            _iBDataGrid.setValue(classItem, _path, TBEdit.Text);


            return output;
        }

        FrameworkElement Interfaces.IiBDataGridColumne.CreateCellElement(DataGridCell cell, object dataItem)
        { 
        
            // dataItem must be an iBDataGridExpColumne with GridParent set, as DataGridMIXColumne
            // passes it; the template is fetched again before each element is built.
            iBDataGridExpColumne dg = dataItem as iBDataGridExpColumne;

            this.CellTemplate = dg.GridParent.getTemplate(iBDataGridColumneType.DataGridExpColumne);

            return this.GenerateElement(cell,dataItem); 
        
        }

        FrameworkElement Interfaces.IiBDataGridColumne.iBGenerateEditing(DataGridCell cell, object dataItem)
        {
            iBDataGridExpColumne dg = dataItem as iBDataGridExpColumne;

            this.CellTemplate = dg.GridParent.getTemplate(iBDataGridColumneType.DataGridExpColumne);

            return this.GenerateEditingElement(cell, dataItem);
        }

        bool Interfaces.IiBDataGridColumne.iBCommitCellEdit(FrameworkElement editingElement)
        {
            return this.CommitCellEdit(editingElement); 
        }

        /// <summary>
        /// Needs the grid from the constructor or from GridParent, and stores the resource in
        /// TemplateCell only.
        /// </summary>
        public void SetCellTemplate()
        {
            _cellTemplate = _iBDataGrid.getTemplate(iBDataGridColumneType.DataGridExpColumne);
        }

        DataTemplate Interfaces.IiBDataGridColumne.CellTemplate 
        { 
            get { return CellTemplate; }
            set {CellTemplate = value; } 
        }

    }
}
