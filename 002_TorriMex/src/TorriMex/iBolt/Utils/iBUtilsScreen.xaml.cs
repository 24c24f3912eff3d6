/*
 * Shows search results as a tree that fills in on demand, inside a UserControl. On load it adds
 * one item per iBUtilsResult under a single root item. Each item starts with a marker child, and
 * expanding it replaces the marker with items for its child nodes that use the same handlers.
 * Selecting an item shows its iBUtilsData in GridScreenView. Double-clicking climbs from the item
 * to its step result and asks that step to move to the collected path.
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
    /// Interaction logic for iBUtilsScreen.xaml
    /// </summary>
    public partial class iBUtilsScreen : UserControl
    {
        /// <summary>
        /// Marker child that makes an unfilled item show as expandable; item_Expanded recognizes it
        /// by identity and replaces it.
        /// </summary>
        readonly object _dummyNode = null;
        public iBUtilsScreen()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TextSearchView_Loaded);
            ToolsBrowser.MouseDoubleClick += new MouseButtonEventHandler(ToolsBrowser_MouseDoubleClick);
        }



        /// <summary>
        /// The root item has no Tag and no handlers; every item below it carries an iBUtilsResult
        /// or an iBUtilsData, which the handlers rely on.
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
        /// e.Source may be a MenuItem tagged with a TreeViewItem; otherwise the selected tree
        /// item is used. Without either, nothing happens.
        /// </summary>
        void ToolsBrowser_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
           
            MenuItem mi = e.Source as MenuItem;
            TreeViewItem data = (mi != null ? mi.Tag : ToolsBrowser.SelectedItem) as TreeViewItem;
            if (data == null)
            {
                return;
            }
            TreeViewItem Item = data;
            
            bool isParentRetrieved = false;
            iBUtilsResult TappedData = null;
            List<iBUtilsData> _movetoData = new List<iBUtilsData>();
            // Double-clicking a step item adds null here, since its Tag is an iBUtilsResult, and
            // the climb then passes the untagged root and stops without moving.
            _movetoData.Add(data.Tag as iBUtilsData);
            
            // Climbs from the clicked node to its step result, collecting the path from leaf to
            // root. If no ancestor holds an iBUtilsResult, Item becomes null and nothing is done.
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
                else
                {
                    return;
                }
            }

            // The path reaches MoveTo leaf first, ending with the top-level node under the step.
            TappedData.StepReference.MoveTo(TappedData.StepReference, _movetoData);
            
        }

       

        /// <summary>
        /// Step items leave data null, which clears the grid; only iBUtilsData items fill it.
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
            // Selected bubbles up through ancestor items, whose handlers would otherwise rebind
            // the grid to their own data.
            e.Handled = true;
        }

        /// <summary>
        /// Expanded also bubbles to ancestors; they are already filled, so the marker check makes
        /// their runs do nothing.
        /// </summary>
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

            // Children are built only on the first expansion, while the marker is the single
            // child.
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
            
                
                // A leaf has a null list, so foreach throws; the exception is swallowed, and the
                // leaf is left empty once its marker has been cleared.
                try
                {
                    foreach (iBUtilsData data in _ListData)
                    {
                        TreeViewItem childitem = new TreeViewItem();
                        childitem.Header = data.DataPropertyName + " - " + data.ControlName;
                        childitem.Tag = data;
                        childitem.Items.Add(_dummyNode);
                        childitem.Expanded += new RoutedEventHandler(item_Expanded);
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
