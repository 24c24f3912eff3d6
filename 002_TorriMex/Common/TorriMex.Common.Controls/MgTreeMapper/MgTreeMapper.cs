/*
 * Lays out a source tree, a connection list and a destination tree in three columns, and points
 * them at the manager's three collections whenever MapperManager changes. Drags begin only in the
 * source tree. A mouse press records the position and the item under the pointer. The first move
 * past the system drag distance starts a Link drag, if CanDrag allows it. Drops on either tree,
 * and Delete in any of the three views, end in a manager method. Each Can… result first goes
 * through Allowed, which may ask the user or warn through a message box. The control does not edit
 * the collections itself; what it shows changes when the manager changes them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using TorriMex.Common.Controls.MgTreeMapper.Models;

namespace TorriMex.Common.Controls.MgTreeMapper
{
    /// <summary>
    /// Shows the source schemas, the connections and the destination schemas of a mapper side by
    /// side. Dragging a source item onto a destination item connects them (with Ctrl held, all
    /// their sub-items); dropping anything else on a tree adds a schema there; Delete removes the
    /// selected connection, or the selected schema, or the connections of the selected field.
    /// Every action is first put to MapperManager.
    /// </summary>
    public class MgTreeMapper : UserControl
    {
        /// <summary>
        /// A private data format. Data carrying it is a dragged source item; a drop with any other
        /// data is treated as a schema to add.
        /// </summary>
        private const string ItemFormat = "TorriMex.Common.Controls.MgTreeMapper.Item";

        /// <summary>
        /// The change callback repoints all three views at the new manager, or clears them when it
        /// is null.
        /// </summary>
        public static readonly DependencyProperty MapperManagerProperty = DependencyProperty.Register(
            "MapperManager", typeof(IMgMapperManager), typeof(MgTreeMapper),
            new PropertyMetadata(null, (d, e) => ((MgTreeMapper)d).OnMapperManagerChanged()));

        private TreeView sourceTree = new TreeView();
        private TreeView destinationTree = new TreeView();
        private ListBox connectionList = new ListBox();
        /// <summary>
        /// dragStart and dragItem are set on mouse press and used by the first move that passes the
        /// drag threshold.
        /// </summary>
        private Point dragStart;
        private IMgMapperItem dragItem;

        public MgTreeMapper()
        {
            Grid grid = new Grid();
            // A default ColumnDefinition is one star wide, so the three views share the width
            // equally. The source tree stays in column 0.
            for (int i = 0; i < 3; i++)
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetColumn(connectionList, 1);
            Grid.SetColumn(destinationTree, 2);
            grid.Children.Add(sourceTree);
            grid.Children.Add(connectionList);
            grid.Children.Add(destinationTree);

            HierarchicalDataTemplate itemTemplate = new HierarchicalDataTemplate();
            // A PropertyPath built from the interface's PropertyInfo reads IMgMapperItem.Children
            // even when a class implements it explicitly. Null Children give a leaf.
            itemTemplate.ItemsSource = new Binding { Path = new PropertyPath("(0)", typeof(IMgMapperItem).GetProperty("Children")) };
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            // A Binding with no path shows the item itself, so the tree text is the item converted
            // to a string.
            text.SetBinding(TextBlock.TextProperty, new Binding());
            itemTemplate.VisualTree = text;
            sourceTree.ItemTemplate = itemTemplate;
            destinationTree.ItemTemplate = itemTemplate;

            DataTemplate connectionTemplate = new DataTemplate();
            FrameworkElementFactory line = new FrameworkElementFactory(typeof(TextBlock));
            // Each connection shows as its source and destination texts joined by an arrow.
            MultiBinding lineText = new MultiBinding { StringFormat = "{0} -> {1}" };
            lineText.Bindings.Add(new Binding { Path = new PropertyPath("(0)", typeof(IMgMapperConnection).GetProperty("Source")) });
            lineText.Bindings.Add(new Binding { Path = new PropertyPath("(0)", typeof(IMgMapperConnection).GetProperty("Destination")) });
            line.SetBinding(TextBlock.TextProperty, lineText);
            connectionTemplate.VisualTree = line;
            connectionList.ItemTemplate = connectionTemplate;

            // Both trees accept drops and the Delete key. Only the source tree gets the mouse
            // handlers below, so a drag cannot start in the destination tree.
            foreach (TreeView tree in new TreeView[] { sourceTree, destinationTree })
            {
                tree.AllowDrop = true;
                tree.DragOver += Tree_DragOver;
                tree.Drop += Tree_Drop;
                tree.KeyDown += Tree_KeyDown;
            }
            sourceTree.PreviewMouseLeftButtonDown += SourceTree_PreviewMouseLeftButtonDown;
            sourceTree.PreviewMouseMove += SourceTree_PreviewMouseMove;
            connectionList.KeyDown += ConnectionList_KeyDown;

            Content = grid;
        }

        public IMgMapperManager MapperManager
        {
            get { return (IMgMapperManager)GetValue(MapperManagerProperty); }
            set { SetValue(MapperManagerProperty, value); }
        }

        private void OnMapperManagerChanged()
        {
            IMgMapperManager manager = MapperManager;
            sourceTree.ItemsSource = manager == null ? null : manager.SourceSchemaCollection;
            destinationTree.ItemsSource = manager == null ? null : manager.DestinationSchemaCollection;
            connectionList.ItemsSource = manager == null ? null : manager.Connections;
        }

        private void SourceTree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dragStart = e.GetPosition(sourceTree);
            // Pressing outside any tree item leaves dragItem null, so the following moves start no
            // drag.
            dragItem = ItemAt(e.OriginalSource);
        }

        private void SourceTree_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || dragItem == null || MapperManager == null)
                return;
            Vector moved = e.GetPosition(sourceTree) - dragStart;
            // The move is ignored only while both axes stay under the system minimum. For example,
            // with a minimum of 4 on each axis, a move of (5, 1) starts a drag.
            if (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            IMgMapperItem item = dragItem;
            // Cleared before the drag so one press starts at most one drag, even if CanDrag
            // refuses.
            dragItem = null;
            if (Allowed(MapperManager.CanDrag(item)))
                DragDrop.DoDragDrop(sourceTree, new DataObject(ItemFormat, item), DragDropEffects.Link);
        }

        private void Tree_DragOver(object sender, DragEventArgs e)
        {
            // A dragged item may link only on the destination tree and only over an item. Other
            // data shows Copy whenever a manager is set; CanAddSchema is asked only on drop.
            if (e.Data.GetDataPresent(ItemFormat))
                e.Effects = sender == destinationTree && ItemAt(e.OriginalSource) != null ? DragDropEffects.Link : DragDropEffects.None;
            else
                e.Effects = MapperManager != null ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
        }

        private void Tree_Drop(object sender, DragEventArgs e)
        {
            IMgMapperManager manager = MapperManager;
            if (manager == null)
                return;
            // Marked handled before the checks, so the event stops here even when the drop does
            // nothing.
            e.Handled = true;
            if (e.Data.GetDataPresent(ItemFormat))
            {
                IMgMapperItem source = (IMgMapperItem)e.Data.GetData(ItemFormat);
                IMgMapperItem destination = ItemAt(e.OriginalSource);
                // Dropping an item on the source tree, or on empty space in the destination tree,
                // does nothing.
                if (sender != destinationTree || destination == null)
                    return;
                // With Ctrl held, ConnectAll runs without asking CanConnect; a plain drop asks
                // CanConnect first.
                if ((e.KeyStates & DragDropKeyStates.ControlKey) != 0)
                    manager.ConnectAll(source, destination);
                else if (Allowed(manager.CanConnect(source, destination)))
                    manager.Connect(source, destination);
                return;
            }
            MgMapperTreeLocation location = sender == sourceTree ? MgMapperTreeLocation.source : MgMapperTreeLocation.traget;
            // The first format the data lists decides what is passed. With no formats the element
            // is null, and CanAddSchema still decides.
            object element = e.Data.GetFormats().Length > 0 ? e.Data.GetData(e.Data.GetFormats()[0]) : null;
            if (Allowed(manager.CanAddSchema(location, element)))
            {
                ItemsControl tree = (ItemsControl)sender;
                // Items holds only the top-level schemas, so passing their count adds the new
                // schema at the end of the tree.
                manager.AddSchema(location, element, tree.Items.Count);
            }
        }

        private void Tree_KeyDown(object sender, KeyEventArgs e)
        {
            TreeView tree = (TreeView)sender;
            IMgMapperItem item = tree.SelectedItem as IMgMapperItem;
            if (e.Key != Key.Delete || item == null || MapperManager == null)
                return;
            e.Handled = true;
            // Only a top-level item is a schema and is deleted as one. For a nested field, every
            // connection GetConnections returns for it is removed, with no Can… check.
            if (tree.Items.Contains(item))
                MapperManager.DeleteSchema(tree == sourceTree ? MgMapperTreeLocation.source : MgMapperTreeLocation.traget, item);
            else
                MapperManager.DeleteConnections(MapperManager.GetConnections(item));
        }

        private void ConnectionList_KeyDown(object sender, KeyEventArgs e)
        {
            IMgMapperConnection connection = connectionList.SelectedItem as IMgMapperConnection;
            if (e.Key != Key.Delete || connection == null || MapperManager == null)
                return;
            e.Handled = true;
            if (Allowed(MapperManager.CanDeleteConnection(connection)))
                MapperManager.DeleteConnection(connection);
        }

        /// <summary>
        /// None allows; Answer asks the user; Error refuses, showing its description when it has one.
        /// </summary>
        private static bool Allowed(IMgMapperActionResult result)
        {
            // A null result counts as allowed. Answer with an empty description asks "Continue?".
            // Any other result refuses, and shows a warning only when it has a description.
            if (result == null || result.Result == MgMapperActionResultType.None)
                return true;
            if (result.Result == MgMapperActionResultType.Answer)
                return MessageBox.Show(string.IsNullOrEmpty(result.Description) ? "Continue?" : result.Description,
                    "Mapper", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
            if (!string.IsNullOrEmpty(result.Description))
                MessageBox.Show(result.Description, "Mapper", MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
        }

        /// <summary>
        /// The mapper item of the tree item that holds the given element, or null.
        /// </summary>
        private static IMgMapperItem ItemAt(object element)
        {
            DependencyObject current = element as DependencyObject;
            // Climbs from the event source to its TreeViewItem. It uses the visual parent for a
            // Visual and the logical parent otherwise, as for a Run inside text.
            while (current != null && !(current is TreeViewItem))
                current = current is Visual ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current);
            TreeViewItem treeItem = current as TreeViewItem;
            // A tree item's DataContext is its bound data item; data that is not an IMgMapperItem
            // gives null.
            return treeItem == null ? null : treeItem.DataContext as IMgMapperItem;
        }
    }
}
