namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// The grid of the repository editors and component dialogs; the columns of this namespace
    /// go in its Columns.
    /// </summary>
    public class DataGrid : MgDataGrid
    {
    }
}
