/*
 * A WPF user control that forwards its button's click and its combo box's selection change to
 * subscribers as two public events, passing on the original sender and event args.
 */
namespace TorriMex.iBolt.Triggers
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Interaction logic for ComboButton.xaml
    /// </summary>
    public partial class ComboButton : UserControl
    {
        /// <summary>
        /// Static, so one view is shared by every ComboButton instance.
        /// </summary>
        public static ListCollectionView MasterView;
        public event EventHandler ButtonClick;
        public event EventHandler ComboSelectionChanged;

        public ComboButton()
        {
            this.InitializeComponent();
        }

        private void BtnFolderList_Click(object sender, RoutedEventArgs e)
        {
            // With no subscribers the event is null, and invoking it would throw.
            if (this.ButtonClick != null)
            {
                this.ButtonClick(sender, e);
            }
        }

        private void cmbMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ComboSelectionChanged != null)
            {
                this.ComboSelectionChanged(sender, e);
            }
        }
    }
}
