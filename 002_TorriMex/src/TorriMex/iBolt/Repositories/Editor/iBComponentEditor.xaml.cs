/*
 * Shows one repository's items in a data grid and lets the user add, delete and edit
 * IFCDefinitionRepositoryItem entries. The constructor builds the XAML and fills the captions from
 * iBResource. LoadData then wraps the repository's BaseRepositoryList in a CollectionViewSource,
 * whose ListCollectionView feeds the grid and the base class's shared listView. Last, each item's
 * PropertyChanged is hooked so that any edit reaches OnDataChanged. Add and delete both go through
 * listView and then call OnDataChanged and OnUpdateChangesList with the affected item. The delete
 * button and the detail fields are enabled only while the grid has rows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Utility;
using System.ComponentModel;
using System.Windows.Forms;
using TorriMex.Common.Controls.DataGrid;
using EnvDTE;
using TorriMex.iBolt.Repositories;
using System.IO;
using Microsoft.Build.Evaluation;
using Microsoft.Win32;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// This is the component editor wpf control which is a subclass of GenericRepositoryControl.    
    /// </summary>
    public partial class iBComponentEditor : GenricRepositoryControl
    {
        /// <summary>
        /// Looked up from the XAML resources in LoadData; its View is the same ListCollectionView
        /// that the grid and listView use.
        /// </summary>
        CollectionViewSource iBoltComponentViewSource;

        /// <summary>
        /// Constructor for the iBComponentEditor
        /// </summary>
        /// <param name="repoData"></param>
        public iBComponentEditor(RepositoryData repoData):base(repoData)
        {
            // Must run first, so that the named controls and the view source resource exist before
            // the captions are set and FindResource is called.
            InitializeComponent();
            LocalizeLabels();
            LoadData();
            edtTitle.Text = repositoryData.RepositoryType.ToString() + " " + iBResource.Repository;
            // Hooks every item already in the list, so later edits to any row mark the editor as
            // changed.
            addNotifyChangedEvents();
        }
                
        /// <summary>
        /// Loaded event override for the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// This method localizes labels of the editor
        /// </summary>
        private void LocalizeLabels()
        {
            // Each caption is the localized text with a colon appended; the two buttons take their
            // text without one.
            IDLabel.Content = iBResource.ID + ":";
            NameLabel.Content = iBResource.Name + ":";
            DescLabel.Content = iBResource.Description + ":";
            IconFileLabel.Content = iBResource.IconFile + ":";
            SyncAbilityLabel.Content = iBResource.SynchronizationAbility + ":";
            TwoPhaseLabel.Content = iBResource.TwoPhaseProcessing + ":";
            GroupsLabel.Content = iBResource.Groups + ":";           
            DefaultInterfaceLabel.Content = iBResource.DefaultInterface + ":";
            ResTypeLabel.Content = iBResource.ResourceType + ":";
            AddBtn.Content = iBResource.AddButton;
            DeleteBtn.Content = iBResource.DeleteButton;
        }

        /// <summary>
        /// This method loads the data to the respective controls
        /// </summary>
        private void LoadData()
        {
            // FindResource throws if the key is absent, so the XAML must declare a
            // CollectionViewSource under this exact key.
            iBoltComponentViewSource = (CollectionViewSource)this.FindResource("iBoltComponentViewSource");

            // The view is built over this same list, so adds and removals made through listView
            // change BaseRepositoryList itself.
            iBoltComponentViewSource.Source = repositoryData.BaseRepositoryList;

            // The cast needs a ListCollectionView, which WPF creates for IList sources;
            // AddNewItem, CommitNew and RemoveAt in the button handlers depend on it.
            listView = (ListCollectionView)iBoltComponentViewSource.View;
            iBCompDG.ItemsSource = listView;
        }
        public void Refresh()
        {
            // Does nothing until LoadData has set listView once; after that it rebinds to the
            // current list and rehooks every item, including ones added since construction.
            if (listView != null)
            {
                LoadData();
                addNotifyChangedEvents();
            }
        }
        /// <summary>
        /// When attached to the view source's Filter event, only items whose ID is above 100 are
        /// shown: ID 101 is accepted, while ID 100 is hidden.
        /// </summary>
        private void iBoltComponentViewSource_Filter(object sender, FilterEventArgs fe)
        {
            IFCDefinitionRepositoryItem item = fe.Item as IFCDefinitionRepositoryItem;
            if (item.ID > 100)
            {
                fe.Accepted = true;
                return;
            }
            fe.Accepted = false;
        }
        /// <summary>
        /// Private method which is used to associate property change events based on
        /// entities. Then this is used for Dirty Handling
        /// </summary>
        private void addNotifyChangedEvents()
        {
            // With a null or empty list there is nothing to hook; every entry is cast, so an entry
            // of any other type throws InvalidCastException.
            if (repositoryData.BaseRepositoryList != null && repositoryData.BaseRepositoryList.Count > 0)
            {
                foreach (RepositoryBaseItem item in repositoryData.BaseRepositoryList)
                {
                    addPropertyChangeEvent((IFCDefinitionRepositoryItem)item);
                }
            }
        }

        /// <summary>
        /// Private method which one type of entity item(in this case its IFCDefinitionRepositoryItem)
        /// Repeated code is found out here.
        /// </summary>
        /// <param name="item"></param>
        private void addPropertyChangeEvent(IFCDefinitionRepositoryItem item)
        {
            // Removing before adding leaves one subscription per item, so repeated Refresh calls
            // never make one edit raise OnDataChanged twice; removing a handler that was never
            // added has no effect.
            item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
        }

        /// <summary>
        /// Property change event for the given item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes on every property change, whichever property it is.
            OnDataChanged(sender, e);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Set filter for file extension and default file extension 
            dlg.DefaultExt = ".bmp;.jpg;.gif";
            dlg.Filter = "iBolt Image Files (*.bmp,*.jpg,*.gif)|*.bmp;*.jpg;*.gif";

            // When the dialog is cancelled or closed, ShowDialog returns false, and the icon text
            // box keeps its value.
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                String filename = dlg.FileName;
                // Stores the path in the form that GetFilePath returns.
                iconFileTextBox.Text = GetFilePath(filename);
                
            }
        }

        private string GetFilePath(string filename)
        {
            string toReturn = null;
            string shortPath = System.IO.Path.GetDirectoryName(filename);            
            // The directory comparison ignores case. If GetDirectoryName of iBoltIconsPath gives
            // C:\Icons, then picking C:\Icons\a.bmp stores "a.bmp", while D:\x\a.bmp is stored
            // whole.
            int val = string.Compare(shortPath, System.IO.Path.GetDirectoryName(iBConstants.iBoltIconsPath), true);
            if (val == 0)
            {
                toReturn = System.IO.Path.GetFileName(filename);
            }
            else
            {
                toReturn = filename;
            }
            return toReturn;
        }
        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            // The new item is hooked before it is added, so edits to the new row are reported like
            // those to existing rows.
            IFCDefinitionRepositoryItem item = (IFCDefinitionRepositoryItem)repositoryData.CreateNewItem();
            addPropertyChangeEvent(item);
            listView.AddNewItem(item);
            // Ends the add transaction started by AddNewItem; without it the view stays in its
            // adding state.
            listView.CommitNew();
            OnDataChanged(sender, e);
            OnUpdateChangesList(item);
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // A CurrentPosition of -1 means there is no current item, and the click does nothing;
            // Cancel also leaves the list untouched.
            if (listView.CurrentPosition > -1)
            {
                iBMessageBoxResult confirmResult = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteOperation);
                if (confirmResult == iBMessageBoxResult.OK)
                {
                    // The item is read before RemoveAt, because after removal the same position
                    // holds another item or none.
                    IFCDefinitionRepositoryItem item = (IFCDefinitionRepositoryItem)listView.GetItemAt(listView.CurrentPosition);
                    listView.RemoveAt(listView.CurrentPosition);
                    OnDataChanged(sender, e);
                    OnUpdateChangesList(item);
                }
            }
        }

        private void iBCompDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setButtonStatus();
        }

        private void iBCompDG_Loaded(object sender, RoutedEventArgs e)
        {
            setButtonStatus();
        }

        private void setButtonStatus()
        {
            // Items.Count counts the rows the grid shows through the view. It runs on grid load
            // and on every selection change.
            if (iBCompDG.Items.Count > 0)
            {
                DeleteBtn.IsEnabled = true;
                nameTextBox.IsEnabled = true;
                descriptionTextBox.IsEnabled = true;
                btnIconFile.IsEnabled = true;
                SyncAbility.IsEnabled = true;
                DefaultInterfaceCombo.IsEnabled = true;
            }
            else
            {
                DeleteBtn.IsEnabled = false;
                nameTextBox.IsEnabled = false;
                descriptionTextBox.IsEnabled = false;
                btnIconFile.IsEnabled = false;
                SyncAbility.IsEnabled = false;
                DefaultInterfaceCombo.IsEnabled = false;
            }

        }
    }
}
