/*
 * Defines a grid column whose cells are drawn by another column chosen per row, plus a small value
 * holder. For each row, the item's property named by Path must hold a DataGridMIXColumne. That
 * row's DataGridCell column is given this column's grid as GridParent and then builds the display
 * element, the editing element or the commit, so one column can mix cell kinds across rows.
 * GridParent must be set before rows render, and the inner column must accept itself as the data
 * item of its IiBDataGridColumne methods.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Windows.Markup;

using System.Data;

namespace TorriMex.iBolt.DataGrid
{
    /// <summary>
    /// Holds one arbitrary value through PackageValue.
    /// </summary>
    public class iBMixPackage
    {
        object _value;
        int _col = 0;

        public int Col { set { _col = value; } }

        public object PackageValue
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }

    public class DataGridMIXColumne : DataGridTemplateColumn,  TorriMex.iBolt.Interfaces.IiBDataGridColumne
    {
        #region Variables
        object _Value;
        /// <summary>
        /// Column that draws the cells when this object is the value read from a row item; reached
        /// through DataGridCell.
        /// </summary>
        TorriMex.iBolt.Interfaces.IiBDataGridColumne _DataGridCell = null;
        int _col = 0;
        /// <summary>
        /// Grid that owns this column; copied onto each row's inner column before that column is
        /// called.
        /// </summary>
        iBDataGrid _iBDataGrid = null;
        /// <summary>
        /// Name of the public property read by reflection from each row item; an empty or unmatched
        /// name gives no element.
        /// </summary>
        string _path = "";
        #endregion

        public int Col { set { _col = value; } }
        public iBDataGrid GridParent { get { return _iBDataGrid; } set { _iBDataGrid = value; } }

        public string Path { get => _path; set => _path = value; }

        public object CellValue { get { return _Value; } set { _Value = value; } }

        public DataGridMIXColumne()
        {
        }

        public TorriMex.iBolt.Interfaces.IiBDataGridColumne DataGridCell { get { return _DataGridCell; } set { _DataGridCell = value; } }


        /// <summary>
        /// Example: with Path "Cell" and a row whose Cell property holds a mix column wrapping an
        /// iBDataGridExpColumne, the expression column draws the cell. Rows without the property,
        /// or with a null value, get no element; a value of another type throws
        /// InvalidCastException at the cast.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            Type tb = dataItem.GetType();
            PropertyInfo pi = tb.GetProperty(_path);
            if (pi != null)
            {
                DataGridMIXColumne mixColumne=(DataGridMIXColumne)pi.GetValue(dataItem, null);
                {
                    if (mixColumne == null)
                    {
                        return null;
                    }

                    iBMixPackage package = new iBMixPackage();
                    // Set before the call because the inner column looks up its template through
                    // GridParent.
                    mixColumne.DataGridCell.GridParent = _iBDataGrid;
                    package.PackageValue = mixColumne.DataGridCell;
                    // The inner column is passed as both column and data item, so it draws from
                    // its own properties rather than the row's.
                    return mixColumne.DataGridCell.CreateCellElement(cell, mixColumne.DataGridCell);
                }

            }
            return null;
        }

        void but_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Click");
            Button but = e.Source as Button;
            Grid grid = (Grid)but.Parent;
            TextBlock tb = (TextBlock)grid.Children[0];
            tb.Text = "MY Test1";

        }

        /// <summary>
        /// Same lookup as GenerateElement, but the inner column produces its editing element.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            Type tb = dataItem.GetType();
            PropertyInfo pi = tb.GetProperty(_path);
            if (pi != null)
            {
                DataGridMIXColumne mixColumne = (DataGridMIXColumne)pi.GetValue(dataItem, null);
                {
                    if (mixColumne == null)
                    {
                        return null;
                    }
                    iBMixPackage package = new iBMixPackage();
                    mixColumne.DataGridCell.GridParent = _iBDataGrid;
                    package.PackageValue = mixColumne.DataGridCell;
                    return mixColumne.DataGridCell.iBGenerateEditing(cell, mixColumne.DataGridCell);
                }

            }
            return null;
        }

        /// <summary>
        /// dataItem must be a DataGridMIXColumne whose GridParent is set; otherwise the as-cast
        /// gives null and the template lookup throws NullReferenceException. The MIXColumne
        /// resource becomes this column's CellTemplate before the element is built.
        /// </summary>
        FrameworkElement Interfaces.IiBDataGridColumne.CreateCellElement(DataGridCell cell, object dataItem)
        { 
            DataGridMIXColumne dg = dataItem as DataGridMIXColumne;

            this.CellTemplate = dg.GridParent.getTemplate(iBDataGridColumneType.DataGridMIXColumne);

            return this.GenerateElement(cell,dataItem); 
        }

        FrameworkElement Interfaces.IiBDataGridColumne.iBGenerateEditing(DataGridCell cell, object dataItem)
        {
            return this.GenerateEditingElement(cell, dataItem);
        }

        bool Interfaces.IiBDataGridColumne.iBCommitCellEdit(FrameworkElement editingElement)
        {
            return this.CommitCellEdit(editingElement); 
        }


        public void SetCellTemplate()
        {
        }


        #region DataGrid Event Implementation
        /// <summary>
        /// Finds the row item through the editing element's DataContext, so the element must still
        /// carry the row as its data context. Returns false when the property is missing or holds
        /// null; otherwise returns the inner column's commit result.
        /// </summary>
        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
        Type tb = editingElement.DataContext.GetType();
        PropertyInfo pi = tb.GetProperty(_path);
        if (pi != null)
        {
            DataGridMIXColumne mixColumne = (DataGridMIXColumne)pi.GetValue(editingElement.DataContext, null);
            {
                if (mixColumne == null)
                {
                    return false;
                }
                iBMixPackage package = new iBMixPackage();
                mixColumne.DataGridCell.GridParent = _iBDataGrid;
                package.PackageValue = mixColumne.DataGridCell;
                return mixColumne.DataGridCell.iBCommitCellEdit(editingElement);
            }

            }
            return false;
        }
#endregion

        /// <summary>
        /// Maps the interface's template to the base DataGridTemplateColumn.CellTemplate, which
        /// iBDataGrid assigns when its inner grid loads.
        /// </summary>
        DataTemplate Interfaces.IiBDataGridColumne.CellTemplate 
        { 
            get { return CellTemplate; }
            set {CellTemplate = value; } 
        }
    }

}
