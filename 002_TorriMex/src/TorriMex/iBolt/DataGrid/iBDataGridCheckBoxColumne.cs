using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Reflection;
using System.Windows.Controls.Primitives;
using TorriMex.iBolt.Interfaces;

namespace TorriMex.iBolt.DataGrid
{
    /*
      Class iBDataGridCheckBoxColumne - a grid column that shows a check box in each cell.
     * The cell is loaded from CellTemplate, a Grid whose first child is the CheckBox.
     * Path names the property of the row item that holds the checked value; it is read using reflection.
     * Clicking the check box stores its state in IsChecked and raises CheckBoxChanged.
    */
    public class iBDataGridCheckBoxColumne : DataGridTemplateColumn,  IiBDataGridColumne
    {
        /// <summary>
        /// Holds the value the last clicked check box had, not the state of every row.
        /// </summary>
        private DataTemplate _cellTemplate;
        private bool _isChecked;
        public event CheckBoxRowChanged CheckBoxChanged;
        public delegate void CheckBoxRowChanged(object sender , RoutedEventArgs e);
        private int _col;
        public int Col
         {
            set { _col = value; }
        }
        public Boolean IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
            }
        }    
        private string _path="";
        iBDataGrid _iBDataGrid;

       /// <summary>
       /// get the current row index
       /// </summary>
       /// <returns></returns>
        public int getCurrentIndex()
        {
            // Uses the grid's CurrentItem, so this throws if no row is current or its container
            // has not been generated, for example when the row is virtualized.
            DataGridRow dataGridRow = (DataGridRow)_iBDataGrid.dataGrid1.ItemContainerGenerator.ContainerFromItem(_iBDataGrid.dataGrid1.CurrentItem);
            return dataGridRow.GetIndex();
        }


        public DataTemplate TemplateCell
        {
            get { return _cellTemplate; }
            set
            {
                    _cellTemplate = value;
            }
        }

        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
            }
        }

        /// <summary>
        /// generates the cell content from the cell template
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            {
                // The template must be a Grid whose first child is a CheckBox; any other shape
                // makes these casts throw rather than reach the null check.
                Grid ceMain = (Grid)CellTemplate.LoadContent();
                CheckBox cb = (CheckBox)ceMain.Children[0];
                
                if (cb == null)
                    return null;
                //get the property using reflection
                Type type = dataItem.GetType();
                // An empty or unknown Path yields null, so the box keeps the template's default
                // state.
                PropertyInfo prop = type.GetProperty(_path);
                if (prop != null)
                {
                    // The property must hold a bool; a nullable bool set to null makes this cast
                    // throw.
                    cb.IsChecked = (bool)prop.GetValue(dataItem, null);
                }
                // A new handler is attached every time a cell is generated, so each cell element
                // reports its own clicks.
                cb.Click += new RoutedEventHandler(cb_Click);
            
                return ceMain;
           }
            
        }
        //event on click for the checkbox, if the main class attach to the event trigger it
        private void cb_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is only updated when a listener is attached, so with no subscriber it
            // keeps its old value.
            if (CheckBoxChanged != null)
            {
                CheckBox s = (CheckBox)sender;
                IsChecked = s.IsChecked.Value;
                CheckBoxChanged(this,e);
            }
        }

        #region IiBDataGridColumne Members
        FrameworkElement IiBDataGridColumne.CreateCellElement(DataGridCell cell, object dataItem)
        {
            // The data item is cast to the column type, so these members expect to be called with
            // a column as dataItem, not a row item.
            iBDataGridCheckBoxColumne col = dataItem as iBDataGridCheckBoxColumne;
            CellTemplate = col.GridParent.getTemplate(iBDataGridColumneType.DataGridCheckBoxColumne);
            return GenerateElement(cell, dataItem);
        }

        FrameworkElement IiBDataGridColumne.iBGenerateEditing(DataGridCell cell, object dataItem)
        {
            iBDataGridCheckBoxColumne col = dataItem as iBDataGridCheckBoxColumne;
            CellTemplate = col.GridParent.getTemplate(iBDataGridColumneType.DataGridCheckBoxColumne);
            return GenerateEditingElement(cell, dataItem);
        }

        bool IiBDataGridColumne.iBCommitCellEdit(FrameworkElement editingElement)
        {
            return CommitCellEdit(editingElement);
        }
        #endregion

        public iBDataGrid GridParent
        {
            get { return _iBDataGrid; }
            set { _iBDataGrid = value; }
        }

        public void SetCellTemplate()
        {
        }


        #region IiBDataGridColumne Members


        DataTemplate IiBDataGridColumne.CellTemplate
        {
            get { return CellTemplate; }
            set { CellTemplate = value; }
        }
        #endregion
    }
 }
