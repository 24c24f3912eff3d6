/*
 * Modal window version of the result tree, opened by Find. It builds the same on-demand tree from
 * iBUtilsParse._TextSearchResults and binds the selected node's data to GridScreenView. Leaf nodes
 * get a Move To context menu. Its click climbs from the leaf to the owning step result, collecting
 * each node's data, and calls MoveTo on that step. Releasing the right button on a tree item gives
 * it focus.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Utils
{
    /// <summary>
    /// Interaction logic for iBUtilsView.xaml
    /// </summary>
    public partial class iBUtilsView : Window
    {
        /// <summary>
        /// Marker child, compared by identity in item_Expanded, that lets an unfilled item show as
        /// expandable.
        /// </summary>
        readonly object _dummyNode = null;
        public iBUtilsView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TextSearchView_Loaded);
            ToolsBrowser.MouseUp +=new MouseButtonEventHandler(ToolsBrowser_MouseUp);

        }

       

       

        void ToolsBrowser_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right && e.Source is TreeViewItem)
            {
                TreeViewItem data = e.Source as TreeViewItem;
                var _result = data.Tag;
                data.Focus();
            }
        }


        /// <summary>
        /// The menu item keeps the tree item in its Tag so mi_Click knows where to start climbing;
        /// IsChecked only shows a check mark.
        /// </summary>
        private ContextMenu getContextMenu(TreeViewItem data)
        {
            ContextMenu m = new ContextMenu();

            MenuItem mi = new MenuItem();
            mi.Header = "Move To";
            mi.IsChecked = true;
            m.Items.Add(mi);
            mi.Click += new RoutedEventHandler(mi_Click);
            mi.Tag = data;

            return m;
        }

        /// <summary>
        /// Collects the path leaf first: the clicked leaf's data, then each ancestor's iBUtilsData
        /// up to the item tagged with the iBUtilsResult, which supplies the step to move.
        /// </summary>
        void mi_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = e.Source as MenuItem;
            TreeViewItem data = mi.Tag as TreeViewItem;
            TreeViewItem Item = data;
            bool isParentRetrieved = false;
            iBUtilsResult TappedData = null;
            List<iBUtilsData> _movetoData = new List<iBUtilsData>();
            _movetoData.Add(data.Tag as iBUtilsData);
            
            while (!isParentRetrieved)
            {
                ///get Selected Item
                Item = ItemsControl.ItemsControlFromItemContainer(Item) as TreeViewItem;
                if (Item != null)
                {
                    if (Item.Tag != null)
                    {
                        if(typeof(iBUtilsResult) == Item.Tag.GetType())
                        {
                            TappedData = Item.Tag as iBUtilsResult;
                            isParentRetrieved = true;
                        }
                        else
                        {
                            _movetoData.Add(Item.Tag as iBUtilsData);
                        }
                    }
                }
            }

            TappedData.StepReference.MoveTo(TappedData.StepReference, _movetoData);
        }

        /// <summary>
        /// Reads the shared result list once at load, so only results added before the window opens
        /// appear.
        /// </summary>
        void TextSearchView_Loaded(object sender, RoutedEventArgs e)
        {
            TreeViewItem topItem = new TreeViewItem();
            topItem.Header = "Text Search Result";
            foreach (iBUtilsResult data in iBUtilsParse._TextSearchResults)
            {
                TreeViewItem item = new TreeViewItem();
                item.Header = " FlowID: "+ data.FlowID+ " - StepID: "+ data.StepID + " (" +data.StepReference.StepProperties.Name + ")";
                item.Tag = data;
                item.Items.Add(_dummyNode);
                item.Expanded += new RoutedEventHandler(item_Expanded);
                item.Selected +=new RoutedEventHandler(item_Selected);
                topItem.Items.Add(item);
            }

            ToolsBrowser.Items.Add(topItem);
        }

       

        /// <summary>
        /// Step items leave data null, clearing the grid; marking the event handled stops ancestor
        /// items from rebinding it to their own data.
        /// </summary>
        void item_Selected(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)sender;
            iBUtilsData data = null;
            if (typeof(iBUtilsResult) == item.Tag.GetType())
            {
                //result records
                var _result = item.Tag;
            }
            else
            {
                data = item.Tag as iBUtilsData;
            }

            GridScreenView.DataContext = data;
            e.Handled = true;

            string val = CtrlTextBox.Text;
        }

        void item_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)sender;
            iBUtilsResult _iResult = null;
            iBUtilsData _iData = null;
            if (typeof(iBUtilsResult) == item.Tag.GetType())
            {
                _iResult = item.Tag as iBUtilsResult;
            }
            else
            {
                _iData = item.Tag as iBUtilsData;
            }

            // Only the first expansion builds children; ancestors reached by the bubbling Expanded
            // event are already filled and skip this.
            if (item.Items.Count == 1 && item.Items[0] == _dummyNode)
            {
                item.Items.Clear();
                if (_iResult != null)
                {
                    PopulateChild(item, _iResult.TextSearchData);
                }
                else
                {
                    PopulateChild(item, _iData.TextSearchList);
                }
            }
        }

        private void PopulateChild(TreeViewItem item, List<iBUtilsData> _ListData)
        {
            
                
                // Expanding a leaf reaches foreach with a null list; the exception is caught,
                // leaving the leaf with no children.
                try
                {
                    foreach (iBUtilsData data in _ListData)
                    {
                        TreeViewItem childitem = new TreeViewItem();
                        childitem.Header = data.DataPropertyName + " - " + data.ControlName;
                        childitem.Tag = data;
                        childitem.Items.Add(_dummyNode);
                        childitem.Expanded += new RoutedEventHandler(item_Expanded);
                        // Only leaves, whose TextSearchList is null, get the Move To menu;
                        // list-entry nodes are kept only with children, so their list is never
                        // null.
                        if (data.TextSearchList == null)
                        {
                            childitem.ContextMenu = getContextMenu(childitem);
                        }
                        childitem.Selected += new RoutedEventHandler(item_Selected);
                        item.Items.Add(childitem);

                    }
                }
                catch (Exception)
                {
                }
                
        }
    }
}
