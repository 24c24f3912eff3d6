using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using TorriMex.iBolt.Interfaces;


namespace TorriMex.iBolt.DataGrid
{
    /// <summary>
    /// Class  iBDataGridDropColumne - a grid column that shows a combo box in each cell.
    /// The cell is loaded from CellTemplate, a Grid whose first child is the ComboBox.
    /// DataSource, DisplayMemberPath and SelectedValuePath are passed to the combo box.
    /// Path names the property of the row item that holds the selected value.
    /// When DataSource is not set, DependantPath names the property of the row item that holds the items.
    /// Selection changes raise SelectionChanged, focus raises gotfocus.
    /// </summary>
    public class iBDataGridDropColumne : DataGridTemplateColumn, IiBDataGridColumne
    {
        private IEnumerable _DataSource;
        private string _DisplayMemberPath;
        private string _SelectedValuePath;
        private string _text;
        private string _Name;
        public event GotFocus gotfocus;
        private iBDataGrid _iBDataGrid;
        public event SelectionRowChanged SelectionChanged;
        public delegate void SelectionRowChanged(object sender , SelectionChangedEventArgs e);
        private string _mixData = null;
        private int _mixDataInt = 0;
        private string _DependantPath = null;
        public string DependantPath
        {
            get { return _DependantPath;  }
            set { _DependantPath = value; }
        }
        
        /// <summary>
        /// Each read removes every single quote from the stored value and keeps the stripped
        /// result.
        /// </summary>
        public string MixData {
            get
            {
                if (_mixData != null)
                {
                    _mixData = _mixData.Replace("'","");
                }
                return _mixData;
            }
            set { _mixData = value; }
        }
        
        public int MixDataInt {
            get
            {
                return _mixDataInt;
            }
            set { _mixDataInt = value; }
        }

        public iBDataGrid GridParent
        {
            get { return _iBDataGrid; }
            set { _iBDataGrid = value; }
        }
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public String DisplayMemberPath
        {
            get { return _DisplayMemberPath; }
            set { _DisplayMemberPath = value; }
        }
        public string SelectedValuePath
        {
            get { return _SelectedValuePath; }
            set { _SelectedValuePath = value; }
        }
        public IEnumerable DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }

        public delegate void GotFocus(object sender, RoutedEventArgs e);

        /// <summary>
        /// finds the first visual child of the given type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Searches depth first and returns the first match found, or null if the tree has
            // none.
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// changes the data source of the combo box in the given cell without firing the selection event
        /// </summary>
        public void ChangeComboBox(IEnumerable DataSource, string DisplayMemberPath, string SelectedValuePath, int ColumeIndex, int RowIndex)
        {

            // RowIndex indexes dataGrid1.Items and ColumeIndex the cells of that row; both must
            // point to a generated cell or getCell fails.
            DataGridCell dataGridCell = getCell(ColumeIndex, RowIndex);
            if (dataGridCell == null)
                throw new ArgumentException("Argument is wrong");

            dataGridCell.BeginInit();
            Grid ceMain = (Grid)dataGridCell.Content;
            ComboBox cb = (ComboBox)ceMain.Children[0];
            // _fireEvent is static, so while it is false selection events are suppressed for every
            // drop column, not only this one.
            _fireEvent = false;

            // Changing ItemsSource can clear the selection and raise SelectionChanged; the flag
            // keeps that out of SelectionChanged subscribers.
            cb.ItemsSource = DataSource;
            cb.DisplayMemberPath = DisplayMemberPath;
            cb.SelectedValuePath = SelectedValuePath;

            _fireEvent = true;
            dataGridCell.EndInit();
        }
        
        /// <summary>
        /// get the current row index
        /// </summary>
        /// <returns></returns>
        public int getCurrentIndex()
        {
            DataGridRow dataGridRow = (DataGridRow)_iBDataGrid.dataGrid1.ItemContainerGenerator.ContainerFromItem(_iBDataGrid.dataGrid1.CurrentItem);
            return dataGridRow.GetIndex();
        }

        /// <summary>
        /// get a cell from row and column of the dataGrid1 in the GridParent
        /// </summary>
        /// <param name="ColumeIndex"></param>
        /// <param name="RowIndex"></param>
        /// <returns></returns>
        DataGridCell getCell(int ColumeIndex, int RowIndex)
        {
            // Returns null for a row whose container is not generated, and then presenter lookup
            // throws rather than returning null.
            DataGridRow dataGridRow = (DataGridRow)_iBDataGrid.dataGrid1.ItemContainerGenerator.ContainerFromItem(_iBDataGrid.dataGrid1.Items[RowIndex]);
            System.Windows.Controls.Primitives.DataGridCellsPresenter presenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(dataGridRow);
            DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(ColumeIndex);
            return cell;
        }

        /// <summary>
        /// the property of the row item that holds the selected value
        /// </summary>
        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
            }
        }
        private string _path="";

        public iBDataGridDropColumne()
        {
            
        }

        /// <summary>
        /// generates the cell content from the cell template
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            {
                // The template must be a Grid whose first child is a ComboBox, otherwise these
                // casts throw.
                Grid ceMain = (Grid)CellTemplate.LoadContent();
                ComboBox cb = (ComboBox)ceMain.Children[0];
                
                if (cb == null)
                    return null;
                cb.ItemsSource = _DataSource;
                cb.DisplayMemberPath = _DisplayMemberPath;
                cb.SelectedValuePath = _SelectedValuePath;
                cb.Text = _text;
                cb.Name = _Name;
                //get the property using reflection
                Type type = dataItem.GetType();
                PropertyInfo prop = type.GetProperty(_path);
                if (prop != null)
                {
                    // SelectedValue is set before a dependant ItemsSource is filled, so it must
                    // match SelectedValuePath of items supplied later.
                    cb.SelectedValue =   prop.GetValue(dataItem, null);
                }
                // Items from DependantPath are only used when no DataSource is set, letting each
                // row carry its own item list.
                if(cb.ItemsSource == null && _DependantPath != null && _DependantPath != "")
                {prop  = type.GetProperty(_DependantPath);
                    if(prop != null){
                        cb.ItemsSource = (IEnumerable)prop.GetValue(dataItem,null);
                    }
                }
            
                cb.SelectionChanged += new SelectionChangedEventHandler(cb_SelectionChanged);
                cb.GotFocus += new RoutedEventHandler(cb_GotFocus);
                return ceMain;
           }
        }
        //if data for combo box is coming fromsomewhere
        private void cb_GotFocus(object sender, RoutedEventArgs e)
        {
            if (gotfocus != null)
            {
                gotfocus(this, e);
            }
        }
        
        //will fired the changed event if exsit
        static bool _fireEvent = true;
        private void cb_SelectionChanged(object sender , SelectionChangedEventArgs e)
        {
            if (_fireEvent && SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        #region IiBDataGridColumne Members

        FrameworkElement IiBDataGridColumne.CreateCellElement(DataGridCell cell, object dataItem)
        {
            iBDataGridDropColumne col = dataItem as iBDataGridDropColumne;
            CellTemplate = col.GridParent.getTemplate(iBDataGridColumneType.DataGridDropColumne);
            return GenerateElement(cell, dataItem);
        }

        FrameworkElement IiBDataGridColumne.iBGenerateEditing(DataGridCell cell, object dataItem)
        {
            iBDataGridDropColumne col = dataItem as iBDataGridDropColumne;
            CellTemplate = col.GridParent.getTemplate(iBDataGridColumneType.DataGridDropColumne);
            return GenerateEditingElement(cell, dataItem);
        }

        bool IiBDataGridColumne.iBCommitCellEdit(FrameworkElement editingElement)
        {
            return CommitCellEdit(editingElement);
        }
        #endregion

        public void SetCellTemplate()
        {
            CellTemplate = _iBDataGrid.getTemplate(iBDataGridColumneType.DataGridDropColumne);
        }
        #region IiBDataGridColumne Members


        System.Windows.DataTemplate IiBDataGridColumne.CellTemplate
        {
            get { return CellTemplate; }
            set { CellTemplate = value; }
        }
        #endregion
    }
}
