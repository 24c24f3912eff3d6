/*
 * A WPF user control, hosted in a parent window, that imports resource definitions from a chosen
 * XML file into the resource settings file given to the constructor. The constructor loads the
 * target settings and the resource type definitions. Choosing a file loads the source settings
 * into a tree of checkable elements and definitions, and every check change on a definition
 * re-evaluates which buttons are enabled. OK either replaces the target with the source (mode 0)
 * or, in mode 1, resolves name clashes through a dialog, merges the checked items and saves.
 * Either path writes ResoursesData back to the original path and closes the window with
 * DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Microsoft.VisualStudio.PlatformUI;
using System.ComponentModel;
using TorriMex.iBolt.RcToolWindow;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.NodeTypes.FileManagerNode;

namespace TorriMex.iBolt.Controls

{
    /// <summary>
    /// Interaction logic for LoadResources.xaml
    /// </summary>
    public partial class LoadResources : UserControl
    {
        /// <summary>
        /// Window that hosts this control; OK and Cancel close it, and a completed save sets its
        /// DialogResult to true first.
        /// </summary>
        private Window parentWindow;
        /// <summary>
        /// Target settings read from resourceFilePath and written back by Save; in mode 0 this
        /// reference is swapped for NewResoursesData.
        /// </summary>
        private iBResourceSettings ResoursesData;
        /// <summary>
        /// Source settings from the user-picked file; null until LoadResourcesTree runs.
        /// </summary>
        private iBResourceSettings NewResoursesData;
        /// <summary>
        /// Type definitions read from resource_types.xml under iBoltRootPath, used only to build
        /// descriptions of the selected tree node.
        /// </summary>
        private readonly ResourcesTypesDefinition resourceTypeDef;
        private string resourceFilePath;

        public LoadResources(Window parentWin, string rsFilePath)
        {
            InitializeComponent();
            comboBox1.SelectedIndex = 0;
            parentWin.Title = iBResource.LoadResourcesWindowTitle;
            parentWindow = parentWin;
            ResoursesData = LoadResourcesFromXml(rsFilePath);
            ResoursesData.init();           
            resourceTypeDef = iBUtility.FromXml<ResourcesTypesDefinition>(iBConstants.iBoltRootPath + "resource_types.xml", true);
            resourceFilePath = rsFilePath;
        }

        private iBResourceSettings LoadResourcesFromXml(string filePath)
        {
            var settings = iBUtility.FromXml<iBResourceSettings>(filePath, true);
            return settings;
        }

        /// <summary>
        /// Returns the text before the last backslash, e.g. "C:\a\b.xml" gives "C:\a"; with no
        /// backslash LastIndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetFilePath(string fileName)
        {
            var result = fileName.Substring(0, fileName.LastIndexOf('\\'));
            return result;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            var openFileWindow = new System.Windows.Forms.OpenFileDialog();
            if (openFileWindow.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtFileName.Text = openFileWindow.FileName;
                btnSelectAll.IsEnabled = true;
                LoadResourcesTree(openFileWindow.FileName);
            }
        }

        /// <summary>
        /// Mode 0 gives the compact 130-high layout with the file box; any other mode gives a
        /// 480-high layout with the file box hidden and the browse button moved to column 0.
        /// </summary>
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo.SelectedIndex == 0)
            {
                Height = 130;
                txtFileName.Visibility = Visibility.Visible;
                Grid.SetColumn(button1, 1);
            }
            else
            {
                Height = 480;
                txtFileName.Visibility = Visibility.Hidden;
                Grid.SetColumn(button1, 0);
            }
                
        }

        /// <summary>
        /// The tree shows only elements with at least one definition; because Where is deferred,
        /// enumerating ItemsSource (as Select All and Clear All do) re-applies that filter.
        /// </summary>
        private void LoadResourcesTree(string filePath)
        {
            NewResoursesData = iBUtility.FromXml<iBResourceSettings>(filePath, true);
            treeView1.ItemsSource = NewResoursesData.ResourceElements.Where(element => element.ResourceDefinitionList.Count > 0);
            NewResoursesData.init();
            // Subscribes every definition of every element, including those hidden from the tree,
            // so CheckSelection sees all checks.
            foreach (var rs in NewResoursesData.ResourceElements)
            {
                foreach (var mainDef in rs.ResourceDefinitionList)
                {
                    mainDef.PropertyChanged += mainDef_PropertyChanged;
                }
            }
            treeView1.DataContext = NewResoursesData;
           
        }

        private void mainDef_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CheckSelection();            
        }

        private void txtFileName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the text disables OK, Clear All and Select All; typing text does not
            // re-enable them, which only button1_Click and CheckSelection do.
            if (txtFileName.Text == "")
            {
                btnClearall.IsEnabled = okButton.IsEnabled = btnSelectAll.IsEnabled = false;
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            parentWindow.Close();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Mode 0 replaces the whole target with the source, ignoring checkboxes; mode 1 merges
            // only checked items and leaves the window open when CheckForDuplicates returns false.
            switch (comboBox1.SelectedIndex)
            {
                case 0:
                    ResoursesData = NewResoursesData;
                    Save();
                    parentWindow.DialogResult = true;
                    parentWindow.Close();
                    break;
                case 1:
                    if (CheckForDuplicates())
                    {
                        MergeResources();
                        Save();
                        parentWindow.DialogResult = true;
                        parentWindow.Close();
                    }
                    
                    break;           
            }

            
        }

        /// <summary>
        /// Sets the flag on each top-level element shown in the tree; what that does to its
        /// definitions depends on ResourceElement.IsChecked.
        /// </summary>
        private void btnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            if(treeView1.ItemsSource!=null)
            foreach (ResourceElement rs in treeView1.ItemsSource)
            {
                rs.IsChecked = true;
            }
        }

        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            if(treeView1.ItemsSource != null)
            foreach (ResourceElement rs in treeView1.ItemsSource)
            {
                rs.IsChecked = false;
            }

        }
        /// <summary>
        /// An element is described with its own type definition, a single definition with the type
        /// definition of its parent element; both are looked up by Main_Resource_ID.
        /// </summary>
        private void TreeViewItemSelected(object sender, RoutedEventArgs e)
        {
            var tree = (TreeView)sender;
            if (tree.SelectedItem is ResourceElement)
            {
                ResourceElement rsElement = (ResourceElement)tree.SelectedItem;
                textBlock1.Text = rsElement.GetDescription(resourceTypeDef.GetRSDefElementById(rsElement.Main_Resource_ID));
            }
            else if (tree.SelectedItem is iBResourceMainDef)
            {
                var mainDef = (iBResourceMainDef)tree.SelectedItem;
                textBlock1.Text = mainDef.PropertiesListString(resourceTypeDef.GetRSDefElementById(mainDef.ParentElement.Main_Resource_ID));
            }

        }

        #region UI Methods

        /// <summary>
        /// Climbs the visual tree from the parent of item until a TreeViewItem is found, returning
        /// null once the root is passed; item itself is never tested.
        /// </summary>
        static TreeViewItem GetParentTreeViewItem(DependencyObject item)
        {
            if (item != null)
            {
                var parent = VisualTreeHelper.GetParent(item);

                var temp = parent as TreeViewItem;
                if (temp == null)
                {
                    return GetParentTreeViewItem(parent);
                }
                return temp;
            }
            return null;
        }



        #endregion
        #region Merge/Override

        /// <summary>
        /// Moves source objects into the target by reference and edits the source lists and IDs as
        /// it goes, so NewResoursesData is changed after this runs.
        /// </summary>
        private void MergeResources()
        {
            foreach (var rs in NewResoursesData.ResourceElements)
            {
                // A checked element whose ID is not in the target is copied whole, with its
                // definitions renumbered. An element the target already has goes through
                // per-definition merging.
                if (ResoursesData.GetResourceByID(rs.Main_Resource_ID) == null)
                {
                    if (!rs.IsChecked)
                    {
                        // An unchecked element missing from the target brings only its checked definitions.
                        foreach (var def in rs.ResourceDefinitionList.Where(d => !d.IsChecked).ToList())
                        {
                            rs.ResourceDefinitionList.Remove(def);
                        }
                        if (rs.ResourceDefinitionList.Count == 0)
                        {
                            continue;
                        }
                    }
                    // Each definition's Resource_Type_ID is reassigned in turn from the element's
                    // GetLastID before the element is added to the target.
                    foreach (var mainDef in rs.ResourceDefinitionList)
                    {
                        mainDef.Resource_Type_ID = rs.GetLastID().ToString();
                    }
                    ResoursesData.ResourceElements.Add(rs);
                }
                else
                {
                    foreach (var mainDef in rs.ResourceDefinitionList)
                    {
                        if (mainDef.IsChecked)
                        {
                            // An override replaces the target definition with the same
                            // Resource_Type_Name and is added only if that removal succeeded, so
                            // an override with no matching name is not added; a non-override is
                            // appended under a new ID from the target element's GetLastID.
                            if (mainDef.Override)
                            {
                                if (ResoursesData.GetResourceByID(rs.Main_Resource_ID).RemoveMainDefElement(mainDef.Resource_Type_Name))
                                {
                                    ResoursesData.GetResourceByID(rs.Main_Resource_ID).ResourceDefinitionList.Add(mainDef);
                                }
                            }
                            else
                            {

                                mainDef.Resource_Type_ID = ResoursesData.GetResourceByID(rs.Main_Resource_ID).GetLastID().ToString();
                                ResoursesData.GetResourceByID(rs.Main_Resource_ID).ResourceDefinitionList.Add(mainDef);
                            }
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Builds (element ID, type name) pairs for checked source definitions and for all target
        /// definitions, and reports their intersection. For example, a checked source "Font" under
        /// ID 5 and a target "Font" under ID 5 give one duplicate and open the dialog.
        /// </summary>
        private bool CheckForDuplicates()
        {
            var resourcesData = NewResoursesData;
            var ddd = from rs in resourcesData.ResourceElements
                      from mainDef in rs.ResourceDefinitionList
                      where mainDef.IsChecked
                      select new { rs, mainDef } into a
                      select new ResourceDuplicateItem(a.rs.Main_Resource_ID, a.mainDef.Resource_Type_Name); var duplications =

            from rs in ResoursesData.ResourceElements
            from mainDef in rs.ResourceDefinitionList
            select new ResourceDuplicateItem(rs.Main_Resource_ID, mainDef.Resource_Type_Name);
            // Intersect matches pairs through ResourceDuplicateItem's Equals and GetHashCode, and
            // the query runs again at each of Count and ToList.
            var intersected = ddd.Intersect(duplications);
            if (intersected.Count() > 0)
            {
                // Static field shared by all ResourceDuplicateItem instances, set to the target's
                // names before the dialog opens.
                ResourceDuplicateItem.takenResousesNames = ResoursesData.ResourcesNamesList;
                return ShowDuplicateWindow(intersected.ToList());
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Opens the duplicate dialog modally over the source settings and returns its result;
        /// casting a null DialogResult to bool throws InvalidOperationException.
        /// </summary>
        private bool ShowDuplicateWindow(List<ResourceDuplicateItem> duplicatedItems)
        {
            var control = new DuplicateResources(duplicatedItems, NewResoursesData);
            var window = new DialogWindow
            {
                Content = control,
                SizeToContent = SizeToContent.WidthAndHeight
            };
            window.ShowDialog();
            return (bool)window.DialogResult;
        }

        
        private void Save()
        {
            // Serializes the current ResoursesData, which after mode 0 is the source object
            // itself, over the file opened at construction.
            iBUtility.ToXml(ResoursesData, resourceFilePath, false);

        }

        #endregion

        /// <summary>
        /// Scans all source elements, hidden ones included, and stops at the first checked element
        /// or definition, enabling OK and Clear All. If nothing is checked both are disabled and
        /// Select All is enabled.
        /// </summary>
        private void CheckSelection()
        {
            bool changed = false;
            foreach (ResourceElement rs in NewResoursesData.ResourceElements)
            {
                if (rs.IsChecked)
                {
                    btnClearall.IsEnabled = true;
                    okButton.IsEnabled = true;
                    changed = true;
                    break;
                }
                foreach (iBResourceMainDef mainDef in rs.ResourceDefinitionList)
                {
                    if (mainDef.IsChecked)
                    {
                        btnClearall.IsEnabled = true;
                        okButton.IsEnabled = true;
                        changed = true;
                        break;
                    }
                }
                if (changed) break;
            }
            if (!changed)
            {
                okButton.IsEnabled = false;
                btnClearall.IsEnabled = false;
                btnSelectAll.IsEnabled = true;
            }
        }




        
    }
}
