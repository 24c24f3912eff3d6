/*
 * Lists ODS repository items in a grid bound through a CollectionViewSource whose view becomes the
 * inherited listView. Each item's PropertyChanged goes through item_PropertyChanged, which drops
 * the change while OnClosingCheck returns true and otherwise raises OnDataChanged. For properties
 * that iBConstants.getRefreshFieldName maps to a field, it also passes the item's GUID to
 * iBProjectNode.ODS_Change and records the item with OnUpdateChangesList. Add and Delete change
 * listView and report the affected item the same way, and the Delete button is enabled only while
 * the grid has rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Controls.DataGrid;
using System.Windows.Data;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Repositories.Editor
{
    public partial class iBODSEditor : GenricRepositoryControl
    {
        private List<ODSRepositoryItem> _ODSData;
        public List<ODSRepositoryItem> Data
        {
            get { return _ODSData; }
            set { _ODSData = value; }
        }

        private CollectionViewSource iBODSViewSource;

        public iBODSEditor()
        {
            
        }
        /// <summary>
        /// Existing items are subscribed here and by Refresh; items added later are subscribed in
        /// AddBtn_Click.
        /// </summary>
        public iBODSEditor(RepositoryData repoData)
            : base(repoData)
        {
            InitializeComponent();
            LocalizeLabels();
            // Must be found before LoadData, which assigns its Source.
            iBODSViewSource = (CollectionViewSource)this.FindResource("iBODSViewSource");
            LoadData();
            addNotifyChangedEvents();
            this.edtTitle.Text = (this.repositoryData.RepositoryType).ToString() + " " + iBResource.Repository;
        }

        public void Refresh()
        {
            // Skipped until LoadData has run; then it rebinds the grid to the current list and
            // resubscribes its items.
            if (listView != null)
            {
                LoadData();
                addNotifyChangedEvents();
            }
        }

        private void LocalizeLabels()
        {
            this.nameColumn.Header = iBResource.Name;
            this.DescColumn.Header = iBResource.Description;
            this.GlobalLocalCombo.Header = iBResource.Scope;
            this.AddBtn.Content = iBResource.AddButton;
            this.DeleteBtn.Content = iBResource.DeleteButton;
        }

        private void LoadData()
        {
            iBODSViewSource.Source = repositoryData.BaseRepositoryList;

            listView = (ListCollectionView)iBODSViewSource.View;

            this.iBODSDG.ItemsSource = listView;
        }
        private void addNotifyChangedEvents()
        {
            if (repositoryData.BaseRepositoryList != null && repositoryData.BaseRepositoryList.Count > 0)
            {
                foreach (RepositoryBaseItem item in repositoryData.BaseRepositoryList)
                {
                    addPropertyChangeEvent((ODSRepositoryItem)item);
                }
            }
        }

        private void addPropertyChangeEvent(ODSRepositoryItem item)
        {
            // Unsubscribing first keeps a single handler per item across repeated Refresh calls.
            item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
        }

        private void propogate_PropertyChange(object sender, PropertyChangedEventArgs e)
        {
            OnDataChanged(sender, e);

            //Not to refresh properties editor on name change
            Enum fieldName = null;
            // A null PropertyName leaves fieldName null, so such a change only raises
            // OnDataChanged.
            if (e.PropertyName != null)
                fieldName = iBConstants.getRefreshFieldName(e.PropertyName, repositoryData.RepositoryType);

            // Properties without a refresh field stop after OnDataChanged, so ODS_Change and
            // OnUpdateChangesList are not called for them.
            if (fieldName == null)
                return;

            ODSRepositoryItem item = (ODSRepositoryItem)sender;
            // item.GUID must be in a format Guid accepts, or this constructor throws.
            System.Guid itemGuid = new System.Guid(item.GUID);
            iBProjectNode.ODS_Change(itemGuid, OnGetEditorPane());
            OnUpdateChangesList(item);
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes arriving while OnClosingCheck returns true are ignored entirely,
            // OnDataChanged included.
            if (!OnClosingCheck())
            {
                propogate_PropertyChange(sender, e);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            // Subscribed before it is added so later edits in the new row reach
            // propogate_PropertyChange.
            ODSRepositoryItem odsItem = (ODSRepositoryItem)repositoryData.CreateNewItem();
            addPropertyChangeEvent(odsItem);
            listView.AddNewItem(odsItem);
            listView.CommitNew();
            this.OnDataChanged(sender, e);
            this.OnUpdateChangesList(odsItem);
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            if (listView.CurrentPosition > -1)
            {
                iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteODS);
                if (result == iBMessageBoxResult.OK)
                {
                    // Read before RemoveAt so the item can still be passed to OnUpdateChangesList
                    // after it leaves the list.
                    ODSRepositoryItem deletedODS = (ODSRepositoryItem)listView.GetItemAt(listView.CurrentPosition);
                    listView.RemoveAt(listView.CurrentPosition);
                    this.OnDataChanged(sender, e);
                    this.OnUpdateChangesList(deletedODS);
                }
            }
        }

        private void iBODSDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setButtonStatus();
        }

        private void iBODSDG_Loaded(object sender, RoutedEventArgs e)
        {
            setButtonStatus();
        }

        private void setButtonStatus()
        {
            // Checks only whether the grid has rows, not whether one is selected, and runs only on
            // grid load and selection change.
            if (this.iBODSDG.Items.Count > 0)
            {
                DeleteBtn.IsEnabled = true;
            }
            else
            {
                DeleteBtn.IsEnabled = false;
            }
        }
    }
}
