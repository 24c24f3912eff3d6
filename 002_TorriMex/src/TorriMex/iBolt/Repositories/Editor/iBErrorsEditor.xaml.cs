/*
 * Shows the error repository list in a grid that a combo box narrows by parent ID. LoadData binds
 * one CollectionViewSource to the grid through the inherited listView and a second one, over the
 * same list, to ErrorsCombo, whose filter keeps only items with ParentID "0". The combo starts at
 * INITIAL_COMBOVALUE, which selects DataGrid_Filter_ForALL; choosing any other value swaps in
 * DataGrid_Filter, which keeps the items whose parent ID equals the selection. Every item's
 * PropertyChanged is forwarded to OnDataChanged, and Add and Delete edit listView and then raise
 * the same notification.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DataGrid = TorriMex.Common.Controls.DataGrid.DataGrid;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// Interaction logic for iBErrorsEditor.xaml
    /// </summary>
    public partial class iBErrorsEditor : GenricRepositoryControl
    {
        /// <summary>
        /// Source of the grid's view; its View becomes listView, which the filters, Add and Delete
        /// all act on.
        /// </summary>
        private CollectionViewSource iBErrorsViewSource;
        /// <summary>
        /// Feeds ErrorsCombo from the same repository list, narrowed by Combo_Filter to top-level
        /// items.
        /// </summary>
        private CollectionViewSource iBErrForCombo;
        /// <summary>
        /// Combo value meaning no parent filter; Combo_SelectionChanged and DataGrid_Filter_ForALL
        /// compare against it.
        /// </summary>
        private const double INITIAL_COMBOVALUE = 9.999999999e9;

        public iBErrorsEditor()
        {
            
        }
        public iBErrorsEditor(RepositoryData repoData)
            : base(repoData)
        {
            // InitializeComponent must run first, since LocalizeLabels and LoadData set the named
            // controls it creates.
            InitializeComponent();
            LocalizeLabels();
            LoadData();
            addNotifyChangedEvents();
            this.edtTitle.Text = (this.repositoryData.RepositoryType).ToString() + " " + iBResource.Repository;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Relies on the constructor's LoadData having already found iBErrForCombo.
            iBErrForCombo.Filter += new FilterEventHandler(Combo_Filter);
        }

        private void LocalizeLabels()
        {
            this.CodeColumn.Header = iBResource.Code;
            this.DescColumn.Header = iBResource.Description;
            this.ComponentColumn.Header = iBResource.Component;
            this.lblErrCombo.Content = iBResource.Components + ":";
            this.AddBtn.Content = iBResource.AddButton;
            this.DeleteBtn.Content = iBResource.DeleteButton;
        }

        private void LoadData()
        {
            //hardcoded value to ALL 
            ErrorsCombo.SelectedValue = INITIAL_COMBOVALUE;
            iBErrorsViewSource = (CollectionViewSource)this.FindResource("iBErrorsViewSource");
            iBErrForCombo = (CollectionViewSource)this.FindResource("iBForErrCombo");
            iBErrorsViewSource.Source = repositoryData.BaseRepositoryList;
            // listView is inherited, and Refresh, AddBtn_Click, DeleteBtn_Click and
            // Combo_SelectionChanged all assume it has been set here.
            listView = (ListCollectionView)iBErrorsViewSource.View;
            //Filter to show ALL by default
            listView.Filter = DataGrid_Filter_ForALL;
            this.iBErrorsDG.ItemsSource = listView;
           iBErrForCombo.Source = repositoryData.BaseRepositoryList;
        }

        public void Refresh()
        {
            // Does nothing until LoadData has run once; after that it rebinds both sources to the
            // current list and resubscribes its items.
            if (listView != null)
            {
                LoadData();
                addNotifyChangedEvents();
            }
        }

        private void addNotifyChangedEvents()
        {
            if (repositoryData.BaseRepositoryList != null && repositoryData.BaseRepositoryList.Count > 0)
            {
                foreach (RepositoryBaseItem item in repositoryData.BaseRepositoryList)
                {
                    addPropertyChangeEvent((ErrorRepositoryItem)item);
                }
            }
        }

        private void addPropertyChangeEvent(ErrorRepositoryItem item)
        {
            // Removing before adding keeps the handler attached once, so repeated Refresh calls do
            // not raise OnDataChanged more than once per change.
            item.PropertyChanged -= item_PropertyChanged;
            item.PropertyChanged += item_PropertyChanged;
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnDataChanged(sender, e);
        }

        void Combo_Filter(object sender, FilterEventArgs fe)
        {
            var product = fe.Item as ErrorRepositoryItem;
            // A string comparison, so only a ParentID of exactly "0" is accepted; "00" or null is
            // rejected.
            if (product.ParentID == "0")
                fe.Accepted = true;
            else
                fe.Accepted = false;
        }

        private bool DataGrid_Filter(object obj)
        {
            if (obj == null)
                return false;

            ErrorRepositoryItem item = obj as ErrorRepositoryItem;
            // Converts the parent ID with IBConvertToDouble and compares it with the selection;
            // for example, ParentID "100" passes when 100 is selected. The cast requires
            // SelectedValue to hold a double.
            return ((iBUtility.IBConvertToDouble(item.ParentID)) == (double)ErrorsCombo.SelectedValue);
        }

        private bool DataGrid_Filter_ForALL(object obj)
        {
            if (obj == null)
                return false;

            ErrorRepositoryItem item = obj as ErrorRepositoryItem;
            double pID = iBUtility.IBConvertToDouble(item.ParentID);
            ErrorRepositoryItem pItem = null;
            // Keeps top-level items (parent ID converting to 0) and the items whose ID is
            // INITIAL_COMBOVALUE or 9.999999998E+009; every other item ends up rejected, either in
            // the branch below or at the final return.
            if (pID == 0 || item.ID == INITIAL_COMBOVALUE || item.ID == 9.999999998E+009)
                return true;
            else if (pID > 0)
            {
                if (pItem == null)
                    return false;
                else if (pItem.ParentID != "0")
                    return false;
                else
                    return true;
            }
            return false;
        }

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            // The new item is subscribed before it is added, so edits typed into its row are
            // reported; CommitNew closes the add that AddNewItem opened.
            ErrorRepositoryItem item = (ErrorRepositoryItem)repositoryData.CreateNewItem();
            addPropertyChangeEvent(item);
            listView.AddNewItem(item);
            listView.CommitNew();
            this.OnDataChanged(sender, e);
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // CurrentPosition is -1 when no row is current, and then nothing is asked or removed.
            if (listView.CurrentPosition > -1)
            {
                iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteError);
                if (result == iBMessageBoxResult.OK)
                {
                    listView.RemoveAt(listView.CurrentPosition);
                    this.OnDataChanged(sender, e);
                }
            }
        }

        private void Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Abandons any row being edited before the filter is replaced.
            iBErrorsDG.CancelRowEdit();
            listView.Filter = null;
            // The filter is cleared first, then set again: a null selection or INITIAL_COMBOVALUE
            // gives the all view, and any other value filters by parent ID.
            if (ErrorsCombo.SelectedValue != null && (double)ErrorsCombo.SelectedValue != INITIAL_COMBOVALUE)
            {
                listView.Filter = DataGrid_Filter;
                // Add is enabled only for group 100, and Delete only when that group has rows; for
                // other groups only Add is changed.
                if ((double)ErrorsCombo.SelectedValue == 100)
                {
                    AddBtn.IsEnabled = true;
                    if (listView.Count > 0)
                        DeleteBtn.IsEnabled = true;
                    else
                        DeleteBtn.IsEnabled = false; 
                }
                else
                    AddBtn.IsEnabled = false;
            }
            else
                listView.Filter = DataGrid_Filter_ForALL;
        }
    }
}
