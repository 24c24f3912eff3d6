using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt.Ext;

namespace TorriMex.iBolt.test
{
    /// <summary>
    /// Interaction logic for ErrorListControl.xaml
    /// </summary>
    public partial class ErrorListControl : UserControl
    {
        private iBErrorListWindow toolWindow;
        public ObservableCollection<iBErrorTask> errList;

        /// <summary>
        /// This constructor leaves toolWindow and errList null and the grid unbound.
        /// </summary>
        public ErrorListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="window"></param>
        public ErrorListControl(iBErrorListWindow window)
        {
            this.InitializeComponent();
            toolWindow = window;

            errList = new ObservableCollection<iBErrorTask>();
            // The grid shows adds and removes on errList at once, but assigning a new collection
            // to errList would leave the grid on the old one.
            dgErrorList.ItemsSource = errList;
        }

        /// <summary>
        /// Double click the error list entry to navigate to the source code.
        /// </summary>
        private void dgErrorList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            IInputElement element = e.MouseDevice.DirectlyOver;

            //We want to process only clicks on the rows and not the headers. 
            if (element != null && element is FrameworkElement && ((FrameworkElement)element).Parent is DataGridCell)
            {
                System.Windows.Controls.DataGrid grid = sender as System.Windows.Controls.DataGrid;
                if (grid != null && grid.SelectedItems != null)
                {
                    //Double click processing is supported for only one row selection.
                    if (grid.SelectedItems.Count == 1 && grid.SelectedItem != null)
                    {
                        // The cast throws if the grid holds anything other than iBErrorTask, which
                        // can happen if ItemsSource is replaced.
                        iBErrorTask err = (iBErrorTask)dgErrorList.SelectedItem;
                        ((IVsTaskItem)err).NavigateTo();
                    }
                }
            }
        }
    }
}
