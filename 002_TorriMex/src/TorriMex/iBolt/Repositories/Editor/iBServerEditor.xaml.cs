/*
 * Edits a repository's server items: a data grid bound to a view over the repository list, plus
 * detail fields that are enabled only while the grid has rows. `LoadData` resolves two view
 * sources from the XAML resources, so it must run after `InitializeComponent`. It gives the server
 * view source the repository list and keeps its view in `listView`. The second view source stays
 * empty until `UserControl_Loaded` fills it with a resource list read from the project's resource
 * folder, which is found through the editor pane. Every item's `PropertyChanged` is forwarded to
 * `OnDataChanged`, and `iBServerTypeList` supplies display/value pairs for server types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.ComponentModel;
using TorriMex.iBolt.Utility;
using System.Windows.Controls.Primitives;
using TorriMex.iBolt.Resources;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using EnvDTE80;
using log4net;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// Interaction logic for ibservereditor.xaml
    /// </summary>
    public partial class iBServerEditor : GenricRepositoryControl
    {
        private System.Windows.Data.CollectionViewSource iBoltServerViewSource;
        /// <summary>
        /// This has no source until the control's Loaded handler runs, so anything bound to it sees
        /// no entries before then.
        /// </summary>
        private System.Windows.Data.CollectionViewSource iBoltResourcesViewSource;

        public iBServerEditor(RepositoryData repoData) : base(repoData)
        {
            InitializeComponent();
            LocalizeLabels();
            LoadData();
            iBCompDG.ItemsSource = listView;            
            // The filter is attached to the view source, not to one view, so it still applies
            // after `Refresh` rebuilds the view through `LoadData`.
            iBoltServerViewSource.Filter += new System.Windows.Data.FilterEventHandler(iBoltServerViewSource_Filter);             
            addNotifyChangedEvents();
            edtTitle.Text = repositoryData.RepositoryType.ToString() + " " + iBResource.Repository;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast throws `InvalidCastException` if the hosting pane is not an
            // `iBRepositoryEditorPane`.
            iBRepositoryEditorPane pane = (iBRepositoryEditorPane)OnGetEditorPane();

            // The project-properties repository is looked up by `RepositoryType.ProjectProperties`
            // in the project node's repository collection.
            ProjectRepositoryData projectRepo = (ProjectRepositoryData)(pane.DataProvider.ProjectNode.ProjectRepository[TorriMex.iBolt.RepositoryType.ProjectProperties]);
            var types = projectRepo.RepositoryList;
            string resourceDir = pane.DataProvider.ProjectNode.ResourceFilePath;
            // `ToList` copies the returned sequence into a list, so the view source gets a fixed
            // collection built once at load time.
            iBoltResourcesViewSource.Source = iBUtility.GetResourcesList(resourceDir,"150").ToList();
        }

        private void LocalizeLabels()
        {            
            // Each label gets the localized text followed by a colon, for example the localized ID
            // word then ":".
            IDLabel.Content = iBResource.ID + ":";
            NameLabel.Content = iBResource.Name + ":";
            DescLabel.Content = iBResource.Description + ":";
            AddBtn.Content = iBResource.AddButton;
            DeleteBtn.Content = iBResource.DeleteButton;
        }

        private void LoadData()
        {
            iBoltServerViewSource = ((System.Windows.Data.CollectionViewSource)(this.FindResource("iBoltServerViewSource")));
            iBoltResourcesViewSource = ((System.Windows.Data.CollectionViewSource)(this.FindResource("iBoltResourcesViewSource")));
            // Setting `Source` again on `Refresh` makes the view source create a fresh view, which
            // the next line captures into `listView`.
            iBoltServerViewSource.Source = repositoryData.BaseRepositoryList;
            listView = (ListCollectionView)iBoltServerViewSource.View;                        
        }

        public void Refresh()
        {
            // Before the first load `listView` is null and `Refresh` does nothing; afterwards it
            // rebuilds and rebinds the grid and hooks the items of the current list.
            if (listView != null)
            {                
                LoadData();                
                iBCompDG.ItemsSource = listView;
                addNotifyChangedEvents();
            }
        }

        private void iBoltServerViewSource_Filter(object sender, System.Windows.Data.FilterEventArgs fe)
        {

        }

        private void addNotifyChangedEvents()
        {
            // A null or empty list hooks nothing.
            if ((repositoryData.BaseRepositoryList != null) && (repositoryData.BaseRepositoryList.Count>0))
            {
                // `foreach` casts each element to `ServerRepositoryItem`; an element of another
                // type throws `InvalidCastException`.
                foreach (ServerRepositoryItem item in repositoryData.BaseRepositoryList)
                {
                    addPropertyChangeEvent(item);
                }
            }
        }
        private void addPropertyChangeEvent(ServerRepositoryItem item)
        {
            // Removing the handler before adding it keeps a single subscription per item, however
            // often `Refresh` runs.
            item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
        }

        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Edits to any server item's properties are reported as a change of this editor's
            // data.
            OnDataChanged(sender, e);
        }       
        
        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {            
            MessageBox.Show("Add Clicked");
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Delete Clicked");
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
            // The Delete button and all detail fields are enabled or disabled together, based only
            // on whether the grid has at least one row.
            if (iBCompDG.Items.Count == 0)
            {                
                DeleteBtn.IsEnabled = false;
                SetControlStatus(false);
            }
            else
            {
                DeleteBtn.IsEnabled = true;
                SetControlStatus(true);
            }
        }

        /// <summary>
        /// Toggles the seven detail controls as a group, so they cannot be edited while the grid is
        /// empty.
        /// </summary>
        private void SetControlStatus(bool enable)
        {
            iDTextBlock.IsEnabled = enable;
            nameTextBox.IsEnabled = enable;
            Type.IsEnabled = enable;
            descriptionTextBox.IsEnabled = enable;
            LocationTextBox.IsEnabled = enable;
            PlatformTextBox.IsEnabled = enable;
            ResourceName.IsEnabled = enable;
        }
    }

    /// <summary>
    /// Pairs the text shown to the user (`Display`) with the string value stored for it
    /// (`Selected`).
    /// </summary>
    public class iBServerType
    {
        private string _display;
        public string Display
        {
            get { return _display; }
            set { _display = value; }
        }
        private string _selected;
        public string Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }
        public iBServerType(string display, string selected)
        {
            this.Display = display;
            this.Selected = selected;
        }
    }

     /// <summary>
     /// The constructor fills the list with exactly two entries, each with display text and a
     /// string value.
     /// </summary>
     class iBServerTypeList : List<iBServerType>
    {
        public iBServerTypeList()
        {
            this.Add(new iBServerType("Performance", "1"));
            this.Add(new iBServerType("Peripheral", "2"));
        }
    }
}
