using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// The framework's DataGrid with access to the row and cell containers by index.
    /// </summary>
    public class MgDataGrid : System.Windows.Controls.DataGrid
    {
        /// <summary>
        /// Ends the edit of the current row without committing it.
        /// </summary>
        public void CancelRowEdit()
        {
            CancelEdit(DataGridEditingUnit.Row);
        }

        /// <summary>
        /// Returns the row container of the item at index, scrolling it into view when the row is
        /// virtualized. Returns null for an index outside the items.
        /// </summary>
        public DataGridRow GetRow(int index)
        {
            if (index < 0 || index >= Items.Count)
                return null;
            DataGridRow row = (DataGridRow)ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                ScrollIntoView(Items[index]);
                UpdateLayout();
                row = (DataGridRow)ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        /// <summary>
        /// Returns the cell at the given row and display column, or null when either is out of range.
        /// </summary>
        public DataGridCell GetCell(int row, int column)
        {
            DataGridRow rowContainer = GetRow(row);
            if (rowContainer == null || column < 0 || column >= Columns.Count)
                return null;
            DataGridCellsPresenter presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);
            if (presenter == null)
            {
                rowContainer.ApplyTemplate();
                presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);
                if (presenter == null)
                    return null;
            }
            DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            if (cell == null)
            {
                ScrollIntoView(rowContainer.Item, Columns[column]);
                cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
            }
            return cell;
        }

        private static T FindVisualChild<T>(Visual parent) where T : Visual
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                Visual child = VisualTreeHelper.GetChild(parent, i) as Visual;
                T found = child as T;
                if (found == null && child != null)
                    found = FindVisualChild<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
