/*
 * Shows the repository's right items in a data grid and lets the user add and delete them,
 * reporting every change through `OnDataChanged`. The constructor calls `InitializeComponent`
 * first, so that the XAML resource exists before it is looked up. `LoadData` then points the view
 * source at `BaseRepositoryList` and keeps its view in `listView`, which the grid displays and the
 * Add and Delete handlers change. Every item gets a `PropertyChanged` handler, so cell edits,
 * added items and confirmed deletions are all reported in the same way.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using TorriMex.iBolt.Utility;
using System.Windows.Controls.Primitives;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Build;
using log4net;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// Interaction logic for iBRightEditor.xaml
    /// </summary>
    public partial class iBRightEditor : GenricRepositoryControl
    {
        /// <summary>
        /// The view source is declared as a resource in the XAML and is resolved in the
        /// constructor; `LoadData` dereferences it, so it must be set before `LoadData` runs.
        /// </summary>
        private System.Windows.Data.CollectionViewSource iBoltRightViewSource;

        public iBRightEditor() { }

        public iBRightEditor(RepositoryData repoData):base(repoData)
        {
            InitializeComponent();
            LocalizeLabels();
            iBoltRightViewSource = (System.Windows.Data.CollectionViewSource)this.FindResource("iBoltRightViewSource");
            LoadData();
            // The grid is bound to the view rather than the raw list, so items added or removed
            // through `listView` show up in the grid.
            iBRightsDG.ItemsSource = listView;
            addNotifyChangedEvents();
            edtTitle.Text = repoData.RepositoryType.ToString() + " " + iBResource.Repository;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void LocalizeLabels()
        {
            nameColumn.Header = iBResource.Name;
            DescColumn.Header = iBResource.Description;
            AddBtn.Content = iBResource.AddButton;
            DeleteBtn.Content = iBResource.DeleteButton;
        }

        private void LoadData()
        {
            // Assigning `Source` makes the view source build a view over the list; the cast on the
            // next line throws `InvalidCastException` if that view is not a `ListCollectionView`.
            iBoltRightViewSource.Source = repositoryData.BaseRepositoryList;
            listView = (ListCollectionView)iBoltRightViewSource.View;                        
        }

        public void Refresh()
        {
            // Before the first load `listView` is null, so `Refresh` does nothing; afterwards it
            // rebuilds the view from the current list and hooks its items.
            if (listView != null)
            {                
                LoadData();                
                iBRightsDG.ItemsSource = listView;
                addNotifyChangedEvents();
            }
        }

        private void addNotifyChangedEvents()
        {
            // A null or empty list hooks nothing; items added later are hooked in `AddBtn_Click`.
            if ((repositoryData.BaseRepositoryList != null) && (repositoryData.BaseRepositoryList.Count>0))
            {
                foreach (RightRepositoryItem item in repositoryData.BaseRepositoryList)
                {
                    addPropertyChangeEvent(item);
                }
            }
        }
        private void addPropertyChangeEvent(RightRepositoryItem item)
        {
            // Removing the handler before adding it keeps exactly one subscription per item, even
            // when `Refresh` hooks items that are already hooked; removing a handler that was
            // never attached has no effect.
            item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
        }

        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnDataChanged(sender, e);
        }

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            // The new item is hooked before it is inserted, so any edit made after insertion is
            // reported.
            RightRepositoryItem item = (RightRepositoryItem)repositoryData.CreateNewItem();
            addPropertyChangeEvent(item);
            listView.AddNewItem(item);
            // `CommitNew` ends the add transaction started by `AddNewItem`; until it does, the
            // view is still in add mode.
            listView.CommitNew();
            OnDataChanged(sender, e);
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // `CurrentPosition` is -1 when the view has no current item, and in that case nothing
            // is removed or confirmed.
            if (listView.CurrentPosition > -1)
            {
                iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteOperation);
                if (result == iBMessageBoxResult.OK)
                {
                    listView.RemoveAt(listView.CurrentPosition);
                    OnDataChanged(sender, e);
                }                               
            }            
        }

        private void iBRightsDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setButtonStatus();
        }

        private void iBRightsDG_Loaded(object sender, RoutedEventArgs e)
        {
            setButtonStatus();
        }

        private void setButtonStatus()
        {
            // Only the Delete button depends on the row count; this runs when the grid loads and
            // on each selection change.
            if (iBRightsDG.Items.Count == 0)            
            {                
                DeleteBtn.IsEnabled = false;                
            }
            else
            {
                DeleteBtn.IsEnabled = true;                
            }
        }
    }
}
