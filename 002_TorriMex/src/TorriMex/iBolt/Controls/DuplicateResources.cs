/*
 * Shows a grid of duplicate resources so the user can choose, for each one, whether to overwrite
 * it or create it under another type. On OK, it writes those choices into a shared settings object
 * and closes the hosting dialog with a true result. Error events raised through the
 * ResourceDuplicateItem type switch the OK button on or off.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualStudio.PlatformUI;
using System.Collections.Generic;
using TorriMex.iBolt.NodeTypes.FileManagerNode;

namespace TorriMex.iBolt.Controls
{
    /// <summary>
    /// Interaction logic for DuplicateResources.xaml
    /// </summary>
    public partial class DuplicateResources : UserControl
    {
        #region [ Properties ]

        public bool HasError { get; set; }

        #endregion

        #region [ Members ]

        /// <summary>
        /// Kept from the constructor; OK writes into this same object, so the caller sees the
        /// changes.
        /// </summary>
        private TorriMex.iBolt.RcToolWindow.iBResourceSettings newSettingsData;
        #endregion

        public DuplicateResources(List<ResourceDuplicateItem> items, TorriMex.iBolt.RcToolWindow.iBResourceSettings refNewSettingsData)
        {
            InitializeComponent();
            // The handlers are attached to events on the ResourceDuplicateItem type itself, not on
            // one item.
            ResourceDuplicateItem.ErrorOccured += new EventHandler(ResourceDuplicateItem_ErrorOccured);
            ResourceDuplicateItem.ErrorDropped += new EventHandler(ResourceDuplicateItem_ErrorDropped);
            dgDuplicates.ItemsSource = items;
            this.newSettingsData = refNewSettingsData;
        }

        void ResourceDuplicateItem_ErrorDropped(object sender, EventArgs e)
        {
            this.HasError = false;
            this.btnOk.IsEnabled = true;
        }

        void ResourceDuplicateItem_ErrorOccured(object sender, EventArgs e)
        {
            this.HasError = true;
            this.btnOk.IsEnabled = false;
        }

        #region [ Controls Event Handlers ]

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The cast works because the constructor assigned a List to ItemsSource.
            foreach (ResourceDuplicateItem item in (List<ResourceDuplicateItem>)dgDuplicates.ItemsSource)
            {
                if (item.Overwrite)
                {
                    // Each item is found by its element ID and then its resource name.
                    this.newSettingsData.GetResourceByID(item.GetElementID()).GetMainDefElementByRsName(item.ResourceName).Override = item.Overwrite;
                }
                else
                {
                    // When the item is not overwritten, the chosen CreateAs type becomes the
                    // resource's type name.
                    this.newSettingsData.GetResourceByID(item.GetElementID()).GetMainDefElementByRsName(item.ResourceName).Resource_Type_Name = item.CreateAs;
                }
            }
            var window = this.Parent as Window;
            // A true DialogResult tells the code that opened the dialog that OK was chosen.
            window.DialogResult = true;
            ((Window)(this.Parent as DialogWindow)).Close();
        }

        /// <summary>
        /// Closes without setting DialogResult, so no settings are changed.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            ((Window)(this.Parent as DialogWindow)).Close();
        }

        #endregion
    }
}
