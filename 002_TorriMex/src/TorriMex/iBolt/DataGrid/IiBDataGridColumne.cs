using System.Windows;
using System.Windows.Controls;
using TorriMex.iBolt.DataGrid;

namespace TorriMex.iBolt.Interfaces
{
    /// <summary>
    /// A typed iBDataGrid column: the grid gives it its cell template and itself as GridParent;
    /// the mixed column hands cell creation and editing over to the column a row holds.
    /// </summary>
    public interface IiBDataGridColumne
    {
        DataTemplate CellTemplate { get; set; }

        iBDataGrid GridParent { get; set; }

        FrameworkElement CreateCellElement(DataGridCell cell, object dataItem);

        FrameworkElement iBGenerateEditing(DataGridCell cell, object dataItem);

        bool iBCommitCellEdit(FrameworkElement editingElement);
    }
}

namespace TorriMex.iBolt.DataGrid
{
    /// <summary>
    /// The column kinds of iBDataGrid; each has its cell template in iBDataGrid.xaml.
    /// </summary>
    public enum iBDataGridColumneType
    {
        DataGridExpColumne,
        DataGridPickListColumne,
        DataGridDropColumne,
        DataGridCheckBoxColumne,
        DataGridEditColumne,
        DataGridMIXColumne
    }
}

namespace TorriMex.iBolt
{
    /// <summary>
    /// The value type of a pick-list column or of a component parameter's choice list.
    /// </summary>
    public enum VariableType
    {
        String,
        Numreic,
        Boolean
    }
}
