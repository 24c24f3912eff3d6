/*
 * Edits application repository entries in a WPF grid with detail fields. The constructor localizes
 * the labels, binds the grid to a list view over the repository's item list, and hooks each item's
 * PropertyChanged so that every field edit is reported through OnDataChanged. The Add and Delete
 * buttons change the list through that same view and report the change as well. The icon browser
 * keeps only the bare file name when the chosen image lies in the icon folder. MoveToItem selects
 * an item by its ID and can then focus a named control.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Utility;
using System.ComponentModel;
using Microsoft.Win32;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.iBolt.test;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// Interaction logic for iBApplicationEditor.xaml
    /// </summary>
    public partial class iBApplicationEditor : GenricRepositoryControl
    {
        private CollectionViewSource iBoltApplicationViewSource;
        /// <summary>
        /// Set by LoadData and shared by the grid and the Add, Delete and MoveToItem handlers;
        /// Refresh treats null as not yet loaded.
        /// </summary>
        private ListCollectionView _listview;
        
        public iBApplicationEditor(RepositoryData repoData)
            : base(repoData)
        {
            InitializeComponent();

            LocalizeLabels();

            // FindResource throws if the XAML has no resource by this key, and this must run
            // before LoadData assigns its Source.
            iBoltApplicationViewSource = ((CollectionViewSource)(this.FindResource("iBoltApplicationViewSource")));
            LoadData();

            // Hooks only the items present now; items added later are hooked in AddBtn_Click.
            addNotifyChangedEvents();
            edtTitle.Text = repoData.RepositoryType.ToString() + " " + iBResource.Repository; 
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        

        private void LocalizeLabels()
        {
            IDLabel.Content = iBResource.ID + ":";
            NameLabel.Content = iBResource.Name + ":";
            DescLabel.Content = iBResource.Description + ":";
            LocationLabel.Content = iBResource.Location + ":";
            IconFileLabel.Content = iBResource.IconFile + ":";
            AddBtn.Content = iBResource.AddButton;
            DeleteBtn.Content = iBResource.DeleteButton;
        }
        
        private void LoadData()
        {
            iBoltApplicationViewSource.Source = repositoryData.BaseRepositoryList;
            // The cast relies on WPF creating a ListCollectionView for a source that implements
            // IList.
            _listview = (ListCollectionView)iBoltApplicationViewSource.View;
            iBAppDG.ItemsSource = _listview;
        }

        public void Refresh()
        {
            if (_listview != null)
            {
                LoadData();
                addNotifyChangedEvents();
            }
        }

        private void addNotifyChangedEvents()
        {
            
            // A null or empty list subscribes nothing.
            if (repositoryData.BaseRepositoryList != null && repositoryData.BaseRepositoryList.Count > 0)
            {
                foreach (RepositoryBaseItem item in repositoryData.BaseRepositoryList)
                {
                    // The cast throws if the list holds any item that is not an
                    // ApplicationRepositoryItem.
                    addPropertyChangeEvent((ApplicationRepositoryItem)item);
                }
            }
        }

        private void addPropertyChangeEvent(ApplicationRepositoryItem item)
        {
            // Detaching first keeps at most one subscription per item, so repeated calls from
            // Refresh don't report one edit several times.
            item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
        }
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnDataChanged(sender, e);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.DefaultExt = ".bmp;.jpg;.gif";
            openFileDlg.Filter = "iBolt Image Files (*.bmp,*.jpg,*.gif)|*.bmp;*.jpg;*.gif";

            bool? result = openFileDlg.ShowDialog();
            if (result == true)
            {
                string filename = openFileDlg.FileName;
                iconFileTextBox.Text = GetFilePath(filename);
            }
        }

        private string GetFilePath(string filename)
        {
            string ibpath = null;

            string iconpath = System.IO.Path.GetDirectoryName(filename);
            // Compares folders case-insensitively. If the folder of iBoltIconsPath is C:\Icons,
            // picking C:\Icons\app.bmp stores "app.bmp", while D:\Pics\app.bmp is stored in full.
            int diff = String.Compare(iconpath, System.IO.Path.GetDirectoryName(iBConstants.iBoltIconsPath),true);
            if (diff == 0)
            {
                ibpath = System.IO.Path.GetFileName(filename);
            }
            else
            {
                ibpath = filename;
            }
            return ibpath;
            
        }
        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            ApplicationRepositoryItem newItem = (ApplicationRepositoryItem)repositoryData.CreateNewItem();
            // The handler is attached before the item enters the view, so edits made right after
            // insertion are reported.
            addPropertyChangeEvent(newItem);
            _listview.AddNewItem(newItem);
            // Committing ends the pending add and leaves the item in BaseRepositoryList.
            _listview.CommitNew();

            OnDataChanged(sender, e);

            nameTextBox.Focus();
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // CurrentPosition is -1 when no row is current, and then no confirmation is shown.
            if(_listview.CurrentPosition > -1)
            {

                iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteApplication);
                if (result.Equals(iBMessageBoxResult.OK))
                {
                    // Removing through the view also removes the item from BaseRepositoryList.
                    _listview.RemoveAt(_listview.CurrentPosition);
                    OnDataChanged(sender, e);
                }
            }
        }

        private void iBAppDG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setButtonStatus();
        }
        private void iBAppDG_Loaded(object sender, RoutedEventArgs e)
        {
            setButtonStatus();
        }
        private void setButtonStatus()
        {
            // Enabling depends only on whether the grid has rows, not on which row is selected.
            if (iBAppDG.Items.Count > 0)
            {
                DeleteBtn.IsEnabled = true;
                nameTextBox.IsEnabled = true;
                descriptionTextBox.IsEnabled = true;
                locationTextBox.IsEnabled = true;
                btnIconFile.IsEnabled = true;
            }
            else
            {
                DeleteBtn.IsEnabled = false;
                nameTextBox.IsEnabled = false;
                descriptionTextBox.IsEnabled = false;
                locationTextBox.IsEnabled = false;
                btnIconFile.IsEnabled = false;
            }
        }


        public override void MoveToItem(NavigateArgs args)
        {
            if (iBAppDG.Items.Count > 0)
            {
                // Matches on ID. First throws InvalidOperationException when no item has
                // args.UniqueID.
                IEnumerable<RepositoryBaseItem> repoAppItems
                                                   = from AppItem in repositoryData.BaseRepositoryList
                                                     where (AppItem as ApplicationRepositoryItem).ID.Equals(args.UniqueID)
                                                     select AppItem;
                // IndexOf gives the position in the view's order, which is the index
                // MoveCurrentToPosition expects.
                int index = _listview.IndexOf(repoAppItems.First() as ApplicationRepositoryItem);
                _listview.MoveCurrentToPosition(index);

                if (!string.IsNullOrEmpty(args.CtrlID))
                {
                    try
                    {
                        // FindName returns null for an unknown name, and Focus then throws. The
                        // cast throws if the element is not a FrameworkElement. Either exception
                        // reaches the caller.
                        FrameworkElement ctrl = (FrameworkElement)this.FindName(args.CtrlID);
                        ctrl.Focus();
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }

        }
    }
}
