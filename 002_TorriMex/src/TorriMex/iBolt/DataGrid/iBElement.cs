/*
 * Pairs a UI element with the column type it belongs to; iBDataGrid.getGrid reads the element back
 * through Grid and casts it to a Grid.
 */
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.iBolt.DataGrid
{
    public class iBElement
    {
        UIElement _UIElement;
        iBDataGridColumneType _DataGridColumneType;

        public iBElement(UIElement pUIElement, iBDataGridColumneType pDataGridColumneType)
        {
            _UIElement = pUIElement;
            _DataGridColumneType = pDataGridColumneType;
        }

        public UIElement Grid
        {
            get { return _UIElement; }
            set { _UIElement = value; }
        }

        public iBDataGridColumneType ElementType
        {
            get { return _DataGridColumneType; }
            set { _DataGridColumneType = value; }
        }
    }
}
