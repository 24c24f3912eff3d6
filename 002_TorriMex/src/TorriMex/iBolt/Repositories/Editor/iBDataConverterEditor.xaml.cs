/*
 * Edits a repository of ConverterRepositoryItem entries in a data grid, using the same view and
 * add/delete flow as the other repository editors. LoadData binds BaseRepositoryList through a
 * CollectionViewSource to the grid and listView, and hooks each item's PropertyChanged. Edits are
 * ignored while OnClosingCheck returns true; otherwise each edit calls OnDataChanged. When
 * iBConstants.getRefreshFieldName maps the changed property for this repository type, the edit
 * also calls iBProjectNode.CNV_Change with the item's GUID and the editor pane, then
 * OnUpdateChangesList. The file button stores a chosen .txt path on the current item, and
 * unloading warns when the file path box is empty.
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
    /// This is the data converter editor wpf control which is a subclass of GenericRepositoryControl.    
    /// </summary>
    public partial class iBDataConverterEditor : GenricRepositoryControl
    {
        /// <summary>
        /// Found in the XAML resources by LoadData; its View is the ListCollectionView shared by
        /// the grid and listView.
        /// </summary>
        CollectionViewSource iBDataConverterViewSource;

        /// <summary>
        /// Constructor for the iBDataConverterEditor
        /// </summary>
        /// <param name="repoData"></param>
        public iBDataConverterEditor(RepositoryData repoData)
            : base(repoData)
        {
            // Must come first, because the labels, title box and view source resource are all
            // created by the XAML.
            InitializeComponent();
            LocalizeLabels();
            edtTitle.Text = repositoryData.RepositoryType.ToString() + " " + iBResource.Repository;
            LoadData();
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
            // Each caption is the localized text plus a colon; the buttons get theirs without one.
            IDLabel.Content = iBResource.ID + ":";
            NameLabel.Content = iBResource.Name + ":";
            DescLabel.Content = iBResource.Description + ":";
            DynamicTableLabel.Content = iBResource.DynamicTable + ":";
            FileNameLabel.Content = iBResource.FileName + ":";
            DelimiterLabel.Content = iBResource.Delimiter + ":";
            
            AddBtn.Content = iBResource.AddButton;
            DeleteBtn.Content = iBResource.DeleteButton;
        }

        /// <summary>
        /// This method loads the data to the respective controls
        /// </summary>
        private void LoadData()
        {
            // FindResource throws if the XAML lacks a resource with this key.
            iBDataConverterViewSource = (CollectionViewSource)this.FindResource("iBDataConverterViewSource");

            iBDataConverterViewSource.Source = repositoryData.BaseRepositoryList;

            // The cast needs a ListCollectionView, the view WPF builds for IList sources, which
            // the add and delete handlers use.
            listView = (ListCollectionView)iBDataConverterViewSource.View;
            iBDataConverterDG.ItemsSource = listView;
            // Hooking happens inside LoadData, so both the constructor and Refresh subscribe every
            // current item.
            addNotifyChangedEvents();
        }
        public void Refresh()
        {
            // Before the first LoadData sets listView, Refresh does nothing.
            if (listView != null)
            {
                LoadData();
            }
        }
        /// <summary>
        /// Private method which is used to associate property change events based on
        /// entities. Then this is used for Dirty Handling
        /// </summary>
        private void addNotifyChangedEvents()
        {
            // A null or empty list is skipped; every entry is cast, so an entry of another type
            // throws InvalidCastException.
            if (repositoryData.BaseRepositoryList != null && repositoryData.BaseRepositoryList.Count > 0)
            {
                foreach (RepositoryBaseItem item in repositoryData.BaseRepositoryList)
                {
                    addPropertyChangeEvent((ConverterRepositoryItem)item);
                }
            }
        }

        /// <summary>
        /// Private method which one type of entity item(in this case its ConverterRepositoryItem)
        /// Repeated code is found out here.
        /// </summary>
        /// <param name="item"></param>
        private void addPropertyChangeEvent(ConverterRepositoryItem item)
        {
            // Removing first keeps one subscription per item, however often LoadData or Refresh
            // rehooks it.
            item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
        }
        private void propogate_PropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Every accepted change is reported first, even when no refresh field applies.
            OnDataChanged(sender, e);
            Enum refreshField = null;
            // A null PropertyName, which INotifyPropertyChanged uses for "all properties", skips
            // the lookup and ends the handler after OnDataChanged.
            if (e.PropertyName != null)
                refreshField = iBConstants.getRefreshFieldName(e.PropertyName, repositoryData.RepositoryType);
            if (refreshField == null)
                return;

            ConverterRepositoryItem item = (ConverterRepositoryItem)sender;
            // new Guid throws FormatException if the item's GUID string is not in a recognized
            // GUID format.
            Guid cnvId = new Guid(item.GUID);
            // Only changes that map to a refresh field reach CNV_Change, which receives the
            // converter's id and the editor pane; only then is the item added to the changes list.
            iBProjectNode.CNV_Change(cnvId, OnGetEditorPane());
            OnUpdateChangesList(item);
        }
        /// <summary>
        /// Property change event for the given item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // While OnClosingCheck returns true, a change is dropped entirely, without even
            // OnDataChanged.
            if (!OnClosingCheck())
            {
                propogate_PropertyChange(sender, e);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Set filter for file extension and default file extension 
            dlg.DefaultExt = ".txt";
            dlg.Filter = "Text Files (*.txt)|*.txt";

            // A cancelled dialog returns false, and the current item keeps its FilePath.
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                String filename = dlg.FileName;
                // The full chosen path is stored; it is not shortened to a file name.
                ((ConverterRepositoryItem)listView.CurrentItem).FilePath = filename;
                
            }
        }

        private string GetFilePath(string filename)
        {
            string toReturn = null;
            string shortPath = System.IO.Path.GetDirectoryName(filename);            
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
            // Hooked before insertion, so edits to the new converter follow the same path as
            // existing ones.
            ConverterRepositoryItem item = (ConverterRepositoryItem)repositoryData.CreateNewItem();
            addPropertyChangeEvent(item);
            listView.AddNewItem(item);
            // Completes the add started by AddNewItem, so the item stays in the underlying list
            // and the view leaves its adding state.
            listView.CommitNew();
            OnDataChanged(sender, e);
            OnUpdateChangesList(item);
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // With no current item (position -1) or on Cancel, nothing is removed.
            if (listView.CurrentPosition > -1)
            {
                iBMessageBoxResult confirmResult = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteDataConverter);
                if (confirmResult == iBMessageBoxResult.OK)
                {
                    // Read before removal, because afterwards the position refers to another item
                    // or none.
                    ConverterRepositoryItem item = (ConverterRepositoryItem)listView.GetItemAt(listView.CurrentPosition);
                    listView.RemoveAt(listView.CurrentPosition);
                    OnDataChanged(sender, e);
                    OnUpdateChangesList(item);
                }
            }
        }

        private void iBDataConverterDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setButtonStatus();
        }

        private void iBDataConverterDG_Loaded(object sender, RoutedEventArgs e)
        {
            setButtonStatus();
        }

        private void setButtonStatus()
        {
            // The delete button, the detail fields and the file button stay disabled while the
            // grid has no rows; this runs on grid load and on each selection change.
            if (iBDataConverterDG.Items.Count > 0)
            {
                DeleteBtn.IsEnabled = true;
                nameTextBox.IsEnabled = true;
                descriptionTextBox.IsEnabled = true;
                DynamicTableCheckBox.IsEnabled = true;
                btnFileDlg.IsEnabled = true;
                DelimeterTextBox.IsEnabled = true;
            }
            else
            {
                DeleteBtn.IsEnabled = false;
                nameTextBox.IsEnabled = false;
                descriptionTextBox.IsEnabled = false;
                DynamicTableCheckBox.IsEnabled = false;
                btnFileDlg.IsEnabled = false;
                DelimeterTextBox.IsEnabled = false;
            }

        }

        private void GenricRepositoryControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // This check only warns, so unloading goes ahead either way; the message names the
            // converter from nameTextBox.
            if (FilePathTextBox.Text == "")
                System.Windows.MessageBox.Show("File name for Data Converter name '" + nameTextBox.Text + "' is missing", "Warning",
                           System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);

        }
    }
}
