/*
 * Shows the XML data-type repository in a grid where the user adds, deletes and edits data-type
 * entries with attribute and format columns. The constructor localizes labels and builds a
 * ListCollectionView over the repository list through LoadData. It then binds the grid to that
 * view and subscribes to each item's PropertyChanged, and Refresh repeats these steps. Each edit
 * is reported through OnDataChanged. Edits to fields that getRefreshFieldName maps also call
 * iBProjectNode.XMLDataType_Change with the item's GUID, then OnUpdateChangesList.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Resources;
using System.Windows.Controls.Primitives;
using Microsoft.VisualStudio.Text.Editor;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// Interaction logic for iBXMLDataTypeEditor.xaml
    /// </summary>
    public partial class iBXMLDataTypesEditor : GenricRepositoryControl
    {
        System.Windows.Data.CollectionViewSource iBXMLDataTypesViewSource;

        public iBXMLDataTypesEditor(RepositoryData repoData)
            : base(repoData)
        {
            this.InitializeComponent();
            LocalizeLabels();
            // LoadData must run before the grid binding below, since it creates listView.
            LoadData();

            // Data Bind
            this.iBXMLTypeDG.ItemsSource = this.listView;
            addNotifyChangedEvents();
            //Sets repository title
            this.edtTitle.Text = repositoryData.RepositoryType.ToString() + " " + iBResource.Repository; 
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void LocalizeLabels()
        {
            this.DataTypeColumn.Header = iBResource.DataType;
            this.XMLDataTypeAttributeCombo.Header = iBResource.Attribute;
            this.FormatColumn.Header = iBResource.Format;
            this.AddBtn.Content = iBResource.AddButton;
            this.DeleteBtn.Content = iBResource.DeleteButton;
        }

        private void LoadData()
        {
            iBXMLDataTypesViewSource = ((System.Windows.Data.CollectionViewSource)(this.FindResource("iBXMLDataTypesViewSource")));
            iBXMLDataTypesViewSource.Source = repositoryData.BaseRepositoryList;
            // LoadData only rebuilds the view, so callers rebind ItemsSource themselves, as the
            // constructor and Refresh do.
            this.listView = (ListCollectionView)iBXMLDataTypesViewSource.View;
        }

        public void Refresh()
        {
            if (listView != null)
            {
                LoadData();
                this.iBXMLTypeDG.ItemsSource = this.listView;
                // Rebinding is needed because LoadData replaces listView. Resubscribing adds no
                // second handler, since addPropertyChangeEvent removes before adding.
                addNotifyChangedEvents();
            }
        }

        private void addNotifyChangedEvents()
        {
            if (repositoryData.BaseRepositoryList != null)
            {
                if (repositoryData.BaseRepositoryList.Count > 0)
                {
                    foreach (RepositoryBaseItem item in repositoryData.BaseRepositoryList)
                    {
                        // Each element is cast to XMLDataTypesRepositoryItem, so another item type
                        // throws InvalidCastException.
                        addPropertyChangeEvent((XMLDataTypesRepositoryItem)item);
                    }
                }
            }

        }

        private void addPropertyChangeEvent(XMLDataTypesRepositoryItem item)
        {
            // Removing first keeps one handler per item across repeated Refresh calls.
            item.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
            item.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(item_PropertyChanged);
        }

        private void propogate_PropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

            // OnDataChanged runs for every change, before the refresh-field check decides whether
            // anything more happens.
            OnDataChanged(sender, e);

            #region code to Update IBFileNode Tree
            Enum XMLDataTypeOpcodeRefreshFieldName = null;

            // A null PropertyName skips the lookup and leads to the early return.
            if (e.PropertyName != null)
            {
                XMLDataTypeOpcodeRefreshFieldName = iBConstants.getRefreshFieldName(e.PropertyName, repositoryData.RepositoryType);
            }
            #endregion


            if (XMLDataTypeOpcodeRefreshFieldName == null)
            {
                // nothing to do... time to leave
                // we have an edit for a field that does not require the opcode variable node to update itself
                // return without doing anything
                return;
            }

            XMLDataTypesRepositoryItem item = (XMLDataTypesRepositoryItem)sender;

            // The GUID identifies the changed data type for the project-node update below.
            Guid XMLDataTypeOpcode = new Guid(item.GUID);

            // HERE WE CALL THE UPDATER
            iBProjectNode.XMLDataType_Change(XMLDataTypeOpcode,this.OnGetEditorPane());

            OnUpdateChangesList(item);

        }


        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes are ignored while OnClosingCheck reports the editor closing.
            if (OnClosingCheck() == false)
            {
                propogate_PropertyChange(sender, e);
            }
        }

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            //Create new XML DataType Item
            XMLDataTypesRepositoryItem item = (XMLDataTypesRepositoryItem)repositoryData.CreateNewItem();
            addPropertyChangeEvent(item);
            listView.AddNewItem(item);
            // CommitNew closes the add transaction so the new item stays in the list as a
            // committed row.
            listView.CommitNew();
  
            OnDataChanged(sender,e);
            OnUpdateChangesList(item);
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no row is current, which is position -1.
            if (listView.CurrentPosition > -1)
            {
                //Get confirmation from the User
                iBMessageBoxResult mbResult = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteDefaultDataFormat);
                if (mbResult == iBMessageBoxResult.OK)
                {
                    // The item is read before removal so it can be passed to OnUpdateChangesList.
                    XMLDataTypesRepositoryItem item = (XMLDataTypesRepositoryItem)listView.GetItemAt(listView.CurrentPosition);
                    listView.RemoveAt(listView.CurrentPosition);
                    OnDataChanged(sender, e);
                    OnUpdateChangesList(item);
                }
            }
        }

        private void iBXMLTypeDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setButtonStatus();
        }

        private void iBXMLTypeDG_Loaded(object sender, RoutedEventArgs e)
        {
            setButtonStatus();
        }

        private void setButtonStatus()
        {
            // Delete is enabled whenever the grid has rows, whatever is selected. DeleteBtn_Click
            // itself ignores a click with no current row.
            if (iBXMLTypeDG.Items.Count == 0)
            {
                DeleteBtn.IsEnabled = false;
            }
            else DeleteBtn.IsEnabled = true; ;
        }
    }
}
