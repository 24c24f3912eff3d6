/*
 * Edits a repository of UDS records in two linked data grids: the upper grid lists the UDS items
 * and the lower grid shows the fields of whichever UDS is current. Both grids are fed by
 * CollectionViewSource resources from the XAML. A CurrentChanged handler on the UDS view rebinds
 * the field view each time the current UDS moves. PropertyChanged handlers on every UDS and field
 * send edits to the base change tracking, and changes whose property name maps to a refresh field
 * are also passed to iBProjectNode.UDS_Change. UDSFieldsView also serves as a flag: null means the
 * current UDS has no usable field view, and the add and delete handlers branch on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections;
using System.ComponentModel;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Resources;

using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// Interaction logic for iBUDSEditor.xaml
    /// </summary>
    public partial class iBUDSEditor : GenricRepositoryControl
    {
        #region Members

        public delegate object getMyEditorPane();
        public event getMyEditorPane getEditorPane;
        /// <summary>
        /// Both view sources are looked up in LoadData. UDSFieldsView is replaced when UDSView's
        /// current item changes or when a field list is first bound in BtnUDSFldAdd_Click.
        /// </summary>
        CollectionViewSource UDSViewSource;
        CollectionViewSource UDSFieldsViewSource;
        ListCollectionView UDSView;
        ListCollectionView UDSFieldsView;

        /// <summary>
        /// Handed out through GetDataProvider to each field's default-value expression and read
        /// when the expression asks for it, so it may be set after construction.
        /// </summary>
        public CommonDataProvider DataProvider { get; set; }

        #endregion

        #region Ctor

        public iBUDSEditor(RepositoryData repoData)
            : base(repoData)
        {
            InitializeComponent();
            this.DataContext = this;
            edtTitle.Text = repositoryData.RepositoryType + " " + iBResource.Repository;
            LocalizeLabels();
            LoadData();
        }

        /// <summary>
        /// Enables the UDS-level buttons once the view sources exist. The grid Loaded and
        /// SelectionChanged handlers later set these states again from row counts.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (UDSViewSource != null)
            {
                BtnDelete.IsEnabled = true;
                BtnUDSFldAdd.IsEnabled = true;

                if (UDSFieldsViewSource != null)
                    BtnUDSFldDel.IsEnabled = true;
               
            }
            else
            {
                BtnDelete.IsEnabled = false;
                BtnUDSFldAdd.IsEnabled = false;
                BtnUDSFldDel.IsEnabled = false;
            }
        }

        #endregion

        #region private methods

        private void LocalizeLabels()
        {
            nameColumn.Header = iBResource.Name;
            descriptionColumn.Header = iBResource.Description;

            fldname.Header = iBResource.Name;
            fldtype.Header = iBResource.Type;
            fldlength.Header = iBResource.Length;
            fldindex.Header = iBResource.Index;
            ExpColumn.Header = iBResource.DefaultValue;

            BtnAdd.Content = iBResource.AddButton;
            BtnDelete.Content = iBResource.DeleteButton;

            BtnUDSFldAdd.Content = iBResource.AddButton;
            BtnUDSFldDel.Content = iBResource.DeleteButton;
        }


        /// <summary>
        /// FindResource throws if either resource is missing from the XAML. Assigning Source makes
        /// the view source build a view over the list, and the cast expects the ListCollectionView
        /// that WPF creates for an IList source.
        /// </summary>
        private void LoadData()
        {
            UDSViewSource = (CollectionViewSource)this.FindResource("UDSView");

            UDSFieldsViewSource = (CollectionViewSource)this.FindResource("UDSFieldsView");

            UDSViewSource.Source = repositoryData.BaseRepositoryList;

            UDSView = (ListCollectionView)UDSViewSource.View;

            UDSFieldsView = (ListCollectionView)UDSFieldsViewSource.View;

            iBUDSDG.ItemsSource = UDSView;

            if (repositoryData.BaseRepositoryList != null)
            {
                // Wired only when there is a list. This handler is what binds the fields grid, so
                // without it the lower grid is never filled.
                UDSView.CurrentChanged += new EventHandler(iBoltUDSView_CurrentChanged);

                UDSFieldsView = (ListCollectionView)UDSFieldsViewSource.View;

            }

            addNotifyChangedEvents();

        }

        /// <summary>
        /// Points the fields grid at the newly current UDS's UDSFieldList. When that list is null
        /// the view source has no view, so UDSFieldsView becomes null and field delete is disabled.
        /// When no UDS is current (position -1), nothing is rebound and the grid keeps the previous
        /// fields.
        /// </summary>
        void iBoltUDSView_CurrentChanged(object sender, EventArgs e)
        {
            UDSRepositoryItem currentUDS = null;

            if (UDSView.CurrentPosition > -1)
            {
                currentUDS = (UDSRepositoryItem)UDSView.GetItemAt(UDSView.CurrentPosition);
            }
            if (currentUDS != null)
            {
                if (currentUDS != null)
                {
                    UDSFieldsViewSource.Source = currentUDS.UDSFieldList;
                    UDSFieldsView = (ListCollectionView)UDSFieldsViewSource.View;
                    iBUDSFieldsDG.ItemsSource = UDSFieldsView;
                   
                }

                if (UDSFieldsView != null)
                    BtnUDSFldDel.IsEnabled = true;
                else
                    BtnUDSFldDel.IsEnabled = false;
            }
        }

        /// <summary>
        /// Runs only after the first LoadData has created UDSView. It rebinds to
        /// repositoryData.BaseRepositoryList, so a replaced list is picked up.
        /// </summary>
        public void Refresh()
        {
            if (UDSView != null)
            {
                LoadData();
            }
        }

        private void addNotifyChangedEvents()
        {
            if (repositoryData.BaseRepositoryList != null)
            {
                if (repositoryData.BaseRepositoryList.Count > 0)
                {

                    // The foreach cast requires every list entry to be a UDSRepositoryItem; any
                    // other entry throws InvalidCastException.
                    foreach (UDSRepositoryItem repoItem in repositoryData.BaseRepositoryList)
                    {

                        addPropertyChangeEvent(repoItem);
                    }
                }
            }
        }

        /// <summary>
        /// Removing the handler before adding it keeps one subscription even when this runs again
        /// for the same item, as it does through Refresh. Removing a handler that was never added
        /// does nothing.
        /// </summary>
        private void addPropertyChangeEvent(UDSRepositoryItem item)
        {
            item.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
            item.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);

            if (item != null)
                addFieldPropertyChangeEvent(item);

        }

        /// <summary>
        /// A UDS with a null UDSFieldList is skipped. Each field gets the shared change handler and
        /// the provider callback, both with the same remove-then-add pattern.
        /// </summary>
        private void addFieldPropertyChangeEvent(UDSRepositoryItem item)
        {
            if (item.UDSFieldList != null)
            {
                foreach (UDSRepositoryField field in item.UDSFieldList)
                {
                    field.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
                    field.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);

                    field.DefaultValue.getDataProvider -= new iBExpression.getOBJDataProvider(GetDataProvider);
                    field.DefaultValue.getDataProvider += new iBExpression.getOBJDataProvider(GetDataProvider);

                }
            }

        }

        private System.Object GetDataProvider()
        {
            return (System.Object)this.DataProvider;
        }

        /// <summary>
        /// Every change first marks the editor as changed. Only property names that
        /// iBConstants.getRefreshFieldName maps to a refresh field for this repository type go on
        /// to UDS_Change and the change list. sender must be the UDS item; its GUID string is
        /// parsed, and new Guid throws FormatException on a malformed string.
        /// </summary>
        void propogate_PropertyChange(object sender, PropertyChangedEventArgs e)
        {
            base.OnDataChanged(sender, e);

            System.Enum refreshfieldName = null;

            if (e.PropertyName != null)
            {
                refreshfieldName = iBConstants.getRefreshFieldName(e.PropertyName, repositoryData.RepositoryType);
            }
            if (refreshfieldName == null)
                return;

            UDSRepositoryItem previousItem = (UDSRepositoryItem)sender;
            Guid iBoltRepoGuid = new Guid(previousItem.GUID);

            iBProjectNode.UDS_Change(iBoltRepoGuid, refreshfieldName, OnGetEditorPane());

            base.OnUpdateChangesList(previousItem);
        }

        /// <summary>
        /// Changes are ignored while OnClosingCheck reports true. A field's change is reported as a
        /// change of the UDS at UDSView's current position, which relies on the fields grid showing
        /// only the current UDS's fields.
        /// </summary>
        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (OnClosingCheck() == true) { return; }
            if (sender.GetType().FullName == "TorriMex.iBolt.Repositories.UDSRepositoryField")
                sender = UDSView.GetItemAt(UDSView.CurrentPosition);

            propogate_PropertyChange(sender, e);
        }
        #endregion

        #region action methods

        /// <summary>
        /// A new UDS is allowed only when the list is empty or the current UDS has a field view;
        /// otherwise an error names the current UDS. Example: deleting a UDS's last field leaves
        /// UDSFieldsView null, so Add shows the error instead of adding.
        /// </summary>
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            BtnUDSFldDel.IsEnabled = false;
            bool returnValue = CheckUDSField();
            if (UDSView.Count == 0 || returnValue == true)
            {
                UDSRepositoryItem newRecord = (UDSRepositoryItem)repositoryData.CreateNewItem();

                if (UDSView.Count == 0 || UDSFieldsView != null)
                {
                    // The item is subscribed before insertion so its edits are tracked from the
                    // start. CommitNew ends the add begun by AddNewItem so the record stays in the
                    // list.
                    addPropertyChangeEvent(newRecord);
                    UDSView.AddNewItem(newRecord);
                    UDSView.CommitNew();
                    BtnDelete.IsEnabled = true;
                    BtnUDSFldAdd.IsEnabled = true;
                    
                    base.OnDataChanged(sender, e);
                    base.OnUpdateChangesList(newRecord);
                }
            }
            else
            {
                UDSRepositoryItem currUDS = (UDSRepositoryItem)UDSView.CurrentItem;
                if (currUDS != null)
                {
                    string tempStr = currUDS.Name;
                    iBMessageBox.ErrorMessage("UDS named ''" + tempStr + "'' has no fields.");
                }
            }
        }

        private bool CheckUDSField()
        {
            bool retValue = false;
            if (UDSFieldsView != null)
                retValue = true;
            return retValue;

        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (UDSView.CurrentPosition > -1)
            {
                iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteUDS);

                if (result == iBMessageBoxResult.OK)
                {
                    // Captured before removal so the deleted UDS can still be passed to the change
                    // list.
                    UDSRepositoryItem previousItem = (UDSRepositoryItem)UDSView.GetItemAt(UDSView.CurrentPosition);

                    // The fields are cleared while they are still the deleted UDS's: RemoveAt
                    // makes another UDS current and points UDSFieldsView at its fields.
                    if (UDSFieldsView != null)
                    {
                        // Removes from the end so the remaining indices stay valid; with three
                        // fields it removes positions 2, 1, then 0.
                        for (int i = UDSFieldsView.Count; i > 0; i--)
                        {
                            UDSFieldsView.RemoveAt(i - 1);
                        }
                    }

                    UDSView.RemoveAt(UDSView.CurrentPosition);
                    if (UDSView == null)
                        BtnUDSFldAdd.IsEnabled = false;

                    base.OnDataChanged(sender, e);
                    base.OnUpdateChangesList(previousItem);
                }
            }
        }

        /// <summary>
        /// Expects a current UDS; setButtonStatus disables this button when the UDS grid is empty.
        /// Without a field view, the field goes straight into the UDSFieldList (created if null),
        /// and the view source is then pointed at that list to get a fresh view. With a field view,
        /// the field is added and committed through the view. In both cases the new field gets the
        /// change handler and provider callback, and the change is recorded against the UDS.
        /// </summary>
        private void BtnUDSFldAdd_Click(object sender, RoutedEventArgs e)
        {
            BtnUDSFldDel.IsEnabled = true;
            UDSRepositoryItem currentUDS = (UDSRepositoryItem)UDSView.CurrentItem;

            UDSRepositoryField newField = null;

            if (UDSFieldsView == null)
            {
                if (currentUDS.UDSFieldList == null)
                {
                    currentUDS.UDSFieldList = new List<UDSRepositoryField>();
                }

                newField = ((UDSRespositoryData)repositoryData).CreateDefaultField(currentUDS);

                currentUDS.UDSFieldList.Add(newField);

                UDSFieldsViewSource.Source = currentUDS.UDSFieldList;

                UDSFieldsView = (ListCollectionView)UDSFieldsViewSource.View;
                iBUDSFieldsDG.ItemsSource = UDSFieldsView;

                newField.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
                newField.DefaultValue.getDataProvider += new iBExpression.getOBJDataProvider(GetDataProvider);
            }
            else
            {
                newField =  ((UDSRespositoryData)repositoryData).CreateDefaultField(currentUDS);
                UDSFieldsView.AddNewItem(newField);
                UDSFieldsView.CommitNew();
                iBUDSFieldsDG.ItemsSource = UDSFieldsView;

                newField.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
                newField.DefaultValue.getDataProvider += new iBExpression.getOBJDataProvider(GetDataProvider);
            }

            base.OnDataChanged(sender, e);
            base.OnUpdateChangesList(currentUDS);
        }

        /// <summary>
        /// Deletes the current field after confirmation and records the change against its UDS. If
        /// no field is current afterwards, for example after removing the only field, UDSFieldsView
        /// is cleared to null, which blocks adding another UDS until a field is added again.
        /// </summary>
        private void BtnUDSFldDel_Click(object sender, RoutedEventArgs e)
        {
            if (UDSFieldsView.CurrentPosition > -1)
            {
                iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel("Confirm delete field.");

                if (result == iBMessageBoxResult.OK)
                {
                    UDSRepositoryItem previousItem = (UDSRepositoryItem)UDSView.GetItemAt(UDSView.CurrentPosition);

                    UDSFieldsView.RemoveAt(UDSFieldsView.CurrentPosition);

                    base.OnDataChanged(sender, e);                    
                    base.OnUpdateChangesList(previousItem);
                }
            }
            if (UDSFieldsView.CurrentPosition < 0)
            {
                BtnUDSFldDel.IsEnabled = false;
                UDSFieldsView = null;
            }
        }

        #endregion

        #region Datagrid events

        private void iBUDSDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setButtonStatus();
        }

        private void iBUDSDG_Loaded(object sender, RoutedEventArgs e)
        {
            setButtonStatus();
        }

        private void iBUDSFieldsDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setFldBtnStatus();
        }

        private void iBUDSFieldsDG_Loaded(object sender, RoutedEventArgs e)
        {
            setFldBtnStatus();
        }

        /// <summary>
        /// Sets the UDS-level buttons from the row count. With rows, it enables delete and field
        /// add but leaves field delete to setFldBtnStatus.
        /// </summary>
        private void setButtonStatus()
        {
            if (iBUDSDG.Items.Count == 0)
            {
                BtnDelete.IsEnabled = false;
                BtnUDSFldAdd.IsEnabled = false;
                BtnUDSFldDel.IsEnabled = false;
            }
            else
            {
                BtnDelete.IsEnabled = true;
                BtnUDSFldAdd.IsEnabled = true;
            }
        }
        private void setFldBtnStatus()
        {
            if (iBUDSFieldsDG.Items.Count == 0)
            {
                BtnUDSFldDel.IsEnabled = false;
            }
            else
            {
                BtnUDSFldDel.IsEnabled = true;
            }
        }


        #endregion

        #region Go directly to item

        /// <summary>
        /// Makes the UDS whose ID equals args.UniqueID current. That fires
        /// iBoltUDSView_CurrentChanged, which rebinds UDSFieldsView to that UDS's fields before the
        /// field lookup uses it. args is expected to be test.ExtNavigateArgs. With a field ID, that
        /// field is made current; with a control ID as well, the fields grid scrolls to its fourth
        /// column and starts editing. First throws InvalidOperationException when no ID matches,
        /// and the catch rethrows it unchanged.
        /// </summary>
        public override void MoveToItem(test.NavigateArgs args)
        {
            if (iBUDSDG.Items.Count > 0)
            {
                try
                {
                    // The query is deferred, so each First() call runs it over the list again.
                    IEnumerable<RepositoryBaseItem> appItems = from AppItem in repositoryData.BaseRepositoryList
                                                               where (AppItem as UDSRepositoryItem).ID.Equals((int)args.UniqueID)
                                                               select AppItem;

                    int udsIndex = UDSView.IndexOf(appItems.First() as UDSRepositoryItem);

                    UDSView.MoveCurrentToPosition(udsIndex);
                    if ((( args as test.ExtNavigateArgs).ParamUniqeID) != null)
                    {
                        UDSRepositoryItem uds = (UDSRepositoryItem)appItems.First<RepositoryBaseItem>();

                        IEnumerable<UDSRepositoryField> udsFlds = from udsField in uds.UDSFieldList
                                                                  where udsField.ID == (int)(args as test.ExtNavigateArgs).ParamUniqeID
                                                                  select udsField;

                        int udsFldIndex = UDSFieldsView.IndexOf(udsFlds.First());

                        UDSFieldsView.MoveCurrentToPosition(udsFldIndex);


                        if ((args as test.ExtNavigateArgs).ParamCtrlID != null)
                        {
                            iBUDSFieldsDG.ScrollIntoView(udsFlds.First(), iBUDSFieldsDG.Columns[3]);
                            iBUDSFieldsDG.Focus();
                            iBUDSFieldsDG.BeginEdit();

                        }
                        InvalidateVisual();
                    }
                }
                catch (Exception) { throw; }

            }
        }


        #endregion

    }
}
