/*
 * Shows a variable repository in a grid where the user adds, deletes and edits entries, with a
 * type column whose choices come from a shared combo list. The constructor localizes labels,
 * builds the base type list and calls LoadData. LoadData binds the grid to a ListCollectionView
 * over the repository list and subscribes to each item's changes. On Loaded and on Refresh,
 * flow-variable repositories get their user-defined structures appended to the type list as "U_"
 * entries. Every edit, add or delete is reported through OnDataChanged, and relevant ones through
 * OnUpdateChangesList.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System;
using System.Linq;
using Microsoft.VisualStudio.Text.Editor;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Classes;
namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// Interaction logic for VariableRepositoryItemEditor.xaml
    /// </summary>
    public partial class VariableRepositoryItemEditor : GenricRepositoryControl
    {
        /// <summary>
        /// Both view sources are XAML resources looked up in LoadData and stay null until it runs.
        /// </summary>
        private System.Windows.Data.CollectionViewSource iBoltVariableViewSource;
        private System.Windows.Data.CollectionViewSource VariableTypesViewSource;
        private VariableRepositoryItemTypeComboList variableTypeCombo;
        /// <summary>
        /// While true, item_PropertyChanged drops change notifications instead of forwarding them.
        /// </summary>
        private bool preventPropChange = false;

        /// <summary>
        /// Data Provider
        /// </summary>
        public CommonDataProvider DataProvider { get; set; }

        public VariableRepositoryItemEditor(RepositoryData repoData):base(repoData)
        {
            this.InitializeComponent();
            LocalizeLabels();
            // Set repository type title
            edtTitle.Text = repositoryData.RepositoryType.ToString() + " " + iBResource.Repository;
            // The combo must exist before LoadData, which hands it to the type view source.
            variableTypeCombo = new VariableRepositoryItemTypeComboList();
            LoadData();
        }

        /// <summary>
        /// Init the VariablrCombo
        /// First remove the UDS values and then reset the values.
        /// </summary>
        /// <returns></returns>
        private VariableRepositoryItemTypeComboList InitVariableCombo()
        {
            #region Remove the UDS
            // This is a deferred query, and both Count() calls run before RemoveRange, so they
            // count the list before anything is removed.
            var items = variableTypeCombo.Where(v => v.SelectedValue_String.StartsWith("U_"));
            if (items.Count() > 0)
            {
               // This relies on the "U_" entries sitting at the end, where the loop below appends
               // them. With 5 entries whose last 2 are "U_", RemoveRange(3, 2) drops indexes 3 and
               // 4, so repeated calls don't duplicate structures.
               variableTypeCombo.RemoveRange(variableTypeCombo.Count - items.Count(), items.Count());
            }
            #endregion

            #region variableTypeCombo
            // Reads the current structures through DataProvider; each element is cast to
            // UDSRepositoryItem, so any other type throws InvalidCastException.
            ListDataProvider relatedDataProvider = new UDSListDataProvider(this.DataProvider);
            RepositoryBaseItem[] RepositoryItems = relatedDataProvider.GetList().ToArray();
           
            UDSRepositoryItem item;
            iBCombo iBCombobj;
            if (RepositoryItems.Count() > 0)
            {
                string uds_name;
                foreach (var _item in RepositoryItems)
                {
                    item = (UDSRepositoryItem)_item;
                    uds_name = item.Name;
                    // The "U_" prefix is what the removal step above matches on, while the list
                    // shows the bare name.
                    iBCombobj = new iBCombo() { SelectedValue_String = "U_" + uds_name, DisplayValue = uds_name };
                    variableTypeCombo.Add(iBCombobj);
                }
            }
            #endregion

            return variableTypeCombo;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only flow-variable repositories get structure types; others keep the base list set
            // in LoadData.
            if (repositoryData.RepositoryType == iBolt.RepositoryType.FlowVariables)
            {
                VariableTypesViewSource.Source = InitVariableCombo();
            }
        }

        private void LocalizeLabels()
        {
            this.nameColumn.Header = iBResource.Name;
            this.DescColumn.Header = iBResource.Description;
            this.GlobalLocalCombo.Header = iBResource.Type;
            this.LengthColumn.Header = iBResource.Length;
            this.ExpColumn.Header = iBResource.DefaultValue;
            this.AddBtn.Content = iBResource.AddButton;
            this.DeleteBtn.Content = iBResource.DeleteButton;
        }

        private void LoadData()
        {
   
            iBoltVariableViewSource = ((System.Windows.Data.CollectionViewSource)(this.FindResource("iBoltVariableViewSource")));
            VariableTypesViewSource = ((System.Windows.Data.CollectionViewSource)(this.FindResource("VariableTypesViewSource")));
            iBoltVariableViewSource.Source = repositoryData.BaseRepositoryList;
            // Over a list source the view is a ListCollectionView, so adds and removals made
            // through it change BaseRepositoryList itself.
            this.listView = (ListCollectionView)iBoltVariableViewSource.View;
            this.VariableRepositoryItemDG.ItemsSource = listView;
            VariableTypesViewSource.Source = variableTypeCombo;
            addNotifyChangedEvents();
        }

        public void Refresh()
        {
            // listView is null only before the first LoadData. LoadData resets the type source to
            // the base list, so structures are appended again afterwards.
            if (listView != null)
            {
                LoadData();

                //Reinit the VariableCombo
                if (repositoryData.RepositoryType == iBolt.RepositoryType.FlowVariables)
                {
                    VariableTypesViewSource.Source = InitVariableCombo();
                }
            }
        }

        private void addNotifyChangedEvents()
        {
            if (repositoryData.BaseRepositoryList != null)
            {
                if (repositoryData.BaseRepositoryList.Count > 0)
                {
                    // foreach casts each element to VariableRepositoryItem, so an item of another
                    // type throws.
                    foreach (VariableRepositoryItem item in repositoryData.BaseRepositoryList)
                    {
                        addPropertyChangeEvent(item);
                    }
                }
            }
        }

        private void addPropertyChangeEvent(VariableRepositoryItem item)
        {
            // Removing before adding keeps exactly one handler per item, since every Refresh
            // subscribes all existing items again.
            item.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
            item.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);

            //Add the Expression Property Changed Event
            if (item.DefaultValue != null)
            {
                // Edits to the default-value expression reach the same handler with the expression
                // as sender. The getDataProvider hook lets the expression fetch DataProvider on
                // demand through GetDataProvider.
                item.DefaultValue.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
                item.DefaultValue.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
                item.DefaultValue.getDataProvider -= new iBExpression.getOBJDataProvider(GetDataProvider);
                item.DefaultValue.getDataProvider += new iBExpression.getOBJDataProvider(GetDataProvider);
            }
        }

        public delegate object getMyEditorPane();
        public delegate bool isEditorPanClosing();

        private void propogate_PropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The base is told of every change; only properties that getRefreshFieldName maps to a
            // refresh field go on to OnUpdateChangesList.
            OnDataChanged(sender, e);

            #region code to Update IBFileNode Tree
            Enum OpcodeVariableRefreshFieldName = null;
            // A null PropertyName skips the lookup and so ends at the early return.
            if (e.PropertyName != null)
            {
                OpcodeVariableRefreshFieldName = iBConstants.getRefreshFieldName(e.PropertyName, repositoryData.RepositoryType);
            }
            #endregion

            if (OpcodeVariableRefreshFieldName == null)
            {
                // nothing to do... time to leave

                // we have an edit for a field that does not require the opcode variable node to update itself
                // return without doing anything
                return;
            }

            VariableRepositoryItem item = (VariableRepositoryItem)sender;

            Guid opcodeVariableGuid = new Guid(item.GUID);

            OnUpdateChangesList(item);


        }

        public void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Notifications are dropped while OnClosingCheck reports the editor closing or while
            // preventPropChange is set.
            if (OnClosingCheck() == false)
            {
                if (!preventPropChange)
                {
                    propogate_PropertyChange(sender, e);
                }
            }
        }

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            VariableRepositoryItem item = (VariableRepositoryItem)repositoryData.CreateNewItem();
            listView.AddNewItem(item);
            // CommitNew closes the add transaction, so the item is a committed member of the list
            // before it is subscribed and reported.
            listView.CommitNew();
            addPropertyChangeEvent(item);
            OnDataChanged(sender,e);

            OnUpdateChangesList(item);
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // CurrentPosition is -1 when no row is current, and then Delete does nothing.
            if (listView.CurrentPosition > -1)
            {
                //Get confirmation from the User
                iBMessageBoxResult mbResult = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteOperation);
                if (mbResult == iBMessageBoxResult.OK)
                {
                    //First Cancels the edit event
                    this.VariableRepositoryItemDG.CancelRowEdit();

                    // The item is read before removal so it can still be passed to
                    // OnUpdateChangesList.
                    VariableRepositoryItem item = (VariableRepositoryItem)listView.GetItemAt(listView.CurrentPosition);
                    listView.RemoveAt(listView.CurrentPosition);
                    OnDataChanged(sender, e);

                    OnUpdateChangesList(item);
                }
            }
        }

        private object GetDataProvider()
        {
            return DataProvider;
        }

        private void VariableRepositoryItemDG_Loaded(object sender, RoutedEventArgs e)
        {
            setButtonStatus();
        }

        private void VariableRepositoryItemDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setButtonStatus();
        }

        private void setButtonStatus()
        {
            // Delete is disabled on an empty grid and for system variables. When the current
            // position falls outside 0..Count-1, for example -1 with 3 rows, the button keeps its
            // previous state.
            if (VariableRepositoryItemDG.Items.Count == 0)
            {
                DeleteBtn.IsEnabled = false;
            }
            else if (listView.CurrentPosition > -1 && listView.CurrentPosition < listView.Count)
            {
               
                VariableRepositoryItem item = (VariableRepositoryItem)listView.GetItemAt(listView.CurrentPosition);
                if (item.IsSysVar == true)
                {
                    DeleteBtn.IsEnabled = false;
                }
                else DeleteBtn.IsEnabled = true;
            }
        }
    }
}
