/*
 * Lists a repository's user items in one data grid through a CollectionViewSource and lets the
 * user add and delete rows. Each item's PropertyChanged event calls the base OnDataChanged, as do
 * adding and a confirmed delete, so any edit marks the editor as changed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Resources;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// Interaction logic for iBUserEditor.xaml
    /// </summary>
    public partial class iBUserEditor : GenricRepositoryControl
    {
        #region Members

        /// <summary>
        /// Looked up once in the constructor; LoadData points it at the repository list and takes
        /// listView from its view.
        /// </summary>
        CollectionViewSource iBUserEditorViewSource;

        #endregion

        #region Ctor
        /// <summary>
        /// Neither calls InitializeComponent nor loads data, so the grid, buttons and view are left
        /// unset.
        /// </summary>
        public iBUserEditor()
        {
        }

        /// <summary>
        /// FindResource must run before LoadData, which uses the view source, and the grid is bound
        /// only once listView exists.
        /// </summary>
        public iBUserEditor(RepositoryData repoData)
            : base(repoData)
        {
            InitializeComponent();

            edtTitle.Text = repositoryData.RepositoryType + " " + iBResource.Repository;
            LocalizeLabels();
            iBUserEditorViewSource = (CollectionViewSource)this.FindResource("iBUserEditorViewSource");
            LoadData();

            iBUserDG.ItemsSource = listView;

            addNotifyChangedEvents();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region private methods

        private void LocalizeLabels()
        {
            UserIDColumn.Header = iBResource.UserID;
            UserNameColumn.Header = iBResource.UserName;
            RemarksColumn.Header = iBResource.Remarks;
            RightsColumn.Header = iBResource.Rights;

            AddBtn.Content = iBResource.AddButton;
            DeleteBtn.Content = iBResource.DeleteButton;

        }


        private void LoadData()
        {
            iBUserEditorViewSource.Source = repositoryData.BaseRepositoryList;
            listView = (ListCollectionView)iBUserEditorViewSource.View;
        }

        /// <summary>
        /// Acts only after construction has produced listView. It rebinds the grid and subscribes
        /// every item again; the remove-then-add in addPropertyChangeEvent keeps one handler per
        /// item.
        /// </summary>
        public void Refresh()
        {
            if (listView != null)
            {
                LoadData();
                iBUserDG.ItemsSource = listView;
                addNotifyChangedEvents();
            }
        }

        private void addNotifyChangedEvents()
        {
            if (repositoryData.BaseRepositoryList != null)
            {
                if (repositoryData.BaseRepositoryList.Count > 0)
                {

                    // The foreach cast requires every entry to be a UserRepositoryItem.
                    foreach (UserRepositoryItem repoItem in repositoryData.BaseRepositoryList)
                    {
                        addPropertyChangeEvent(repoItem);
                    }
                }
            }
        }

        private void addPropertyChangeEvent(UserRepositoryItem item)
        {
            item.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
            item.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
        }

        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnDataChanged(sender, e);

        }
        #endregion

        #region action methods

        /// <summary>
        /// The new item is subscribed before it is added so its edits are tracked; CommitNew
        /// completes the add begun by AddNewItem.
        /// </summary>
        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            UserRepositoryItem newRecord = (UserRepositoryItem)repositoryData.CreateNewItem();
            addPropertyChangeEvent(newRecord);
            listView.AddNewItem(newRecord);
            listView.CommitNew();
            base.OnDataChanged(sender, e);
        }

        /// <summary>
        /// Removes the current row only after the user confirms. With no current row (position -1),
        /// nothing happens.
        /// </summary>
        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            if (listView.CurrentPosition > -1)
            {
                iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteUser);

                if (result == iBMessageBoxResult.OK)
                {
                    listView.RemoveAt(listView.CurrentPosition);
                    base.OnDataChanged(sender, e);
                }
            }
        }

        #endregion

        #region Datagrid events

        private void iBUserDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setButtonStatus();
        }

        private void iBUserDG_Loaded(object sender, RoutedEventArgs e)
        {
            setButtonStatus();
        }

        /// <summary>
        /// Delete is enabled only while the grid has rows.
        /// </summary>
        private void setButtonStatus()
        {
            if (iBUserDG.Items.Count == 0)
                DeleteBtn.IsEnabled = false;
            else
                DeleteBtn.IsEnabled = true;
        }

        #endregion

    }
}
