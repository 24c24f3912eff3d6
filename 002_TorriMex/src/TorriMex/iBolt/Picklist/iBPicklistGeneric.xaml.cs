/*
 * WPF user control that lists repository items in a read-only grid inside a modal DialogWindow and
 * records which item was picked. SetData must be called before the control loads, because the load
 * handler builds grid columns from the header list and binds the grid to the data list.
 * ShowPickList builds Select and Cancel buttons, opens the dialog and returns its result. The
 * Select command copies the grid's current item into SelectedObject and sets btnPressed, so
 * callers read the outcome from those two properties; Data always returns null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TorriMex.iBolt;
using System.Windows.Interop;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Interfaces;
using System.Windows.Threading;
using TorriMex.iBolt.Repositories;
using TorriMex.Common.Forms;
using TorriMex.iBolt.ScreenBuilder;

namespace TorriMex.iBolt.Picklist
{
    /// <summary>
    /// Interaction logic for iBPicklistGeneric.xaml
    /// </summary>
    public partial class iBPicklistGeneric : UserControl, IiBPickListProperties, IDialogContentProvider
    {
        #region UI element event handlers
        /// <summary>
        /// Adds one text column per header definition, each bound through its BindingPath,
        /// auto-sized and read-only, then applies any preset SelectedObject as the grid's selected
        /// item.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (PickListColumnDefinition s in this.headerString)
            {
                DataGridTextColumn column = new DataGridTextColumn();
                column.Binding = new Binding(s.BindingPath);
                column.Header = s.Header;
                column.Width = DataGridLength.Auto;
                column.IsReadOnly = true;
                dg.Columns.Add(column);
            }
            dg.MouseDoubleClick += dg_MouseDoubleClick;
            dg.ItemsSource = this.picklistData;
            if (this.selectedObject != null)
                dg.SelectedItem = this.selectedObject;

        }
        /// <summary>
        /// A double-click acts as Select and then closes the dialog; it relies on ShowPickList
        /// having already created myDialogWindow.
        /// </summary>
        void dg_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ExecuteCommand(myDialogWindow, Commands.AcceptCommand);
            myDialogWindow.Close();

        }
        #endregion


        #region private member variables

        private List<RepositoryBaseItem> picklistData;
        private List<PickListColumnDefinition> headerString;
        private object selectedObject = null;
        /// <summary>
        /// Holds default(ButtonPressed) until a Select or Cancel command runs.
        /// </summary>
        ButtonPressed btnpress;     
        public ResourceDictionary resDir = new ResourceDictionary();
        private string screenTitle = null;

        #endregion
        public iBPicklistGeneric()
        {
            InitializeComponent();         
            // Stretches the first column over the remaining width; the grid must have at least one
            // column when this runs.
            this.Loaded +=
                new RoutedEventHandler(delegate(object s, RoutedEventArgs e)
                {
                    this.dg.Columns[0].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                });
        }
        public void SetData(List<RepositoryBaseItem> PickListData, List<PickListColumnDefinition> HeaderList, string title)
        {
            picklistData = PickListData;
            this.headerString = HeaderList;
            screenTitle = title;
        }


        #region IiBPickListProperties Memebers

        #region IDialogContentProvider Members
        public Control ContentPresenter
        {
            get { return this; }
        }

        public List<DialogButtonData> buttonsData = null;

        public List<DialogButtonData> ButtonsData
        {
            get { return this.buttonsData; }
            set { this.buttonsData = value; }
        }

        public Size PreferredSize { get; set; }

        public string Title
        {
            get { return screenTitle; }
        }

        public object Data
        {
            get { return null; }
        }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand{get;set;}

        DialogWindow myDialogWindow = null;
        #endregion

        public object SelectedObject
        {
            get
            {
                return selectedObject;
            }
            set
            {
                selectedObject = value;
            }
        }

        public event RoutedEventHandler OnButtonClick;

        public bool? ShowPickList()
        {
            // The button list is rebuilt on every call, replacing any list set through
            // ButtonsData.
            buttonsData = new List<DialogButtonData>();
            buttonsData.Add(new DialogButtonData(1, DockSide.Right, "Select", Commands.AcceptCommand));
            buttonsData.Add(new DialogButtonData(2, DockSide.Right, "Cancel", Commands.CancelCommand));

            // The dialog is given the handle of a newly created Window that is never shown.
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(new Window());
            myDialogWindow = new DialogWindow(this, windowInteropHelper.Handle, false);

            myDialogWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            myDialogWindow.SizeToContent = SizeToContent.WidthAndHeight;

            var dialogResult = myDialogWindow.ShowDialog();
            return dialogResult;
        }
        #endregion

        public ButtonPressed btnPressed
        {
            get { return btnpress; }
        }


        public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            // Select records the choice and returns CommandCanceled, Cancel returns
            // CommandFinished, and any other command is reported as not handled.
            if (cmd == TorriMex.iBolt.ScreenBuilder.Commands.AcceptCommand)
            {
                SelectButton_Click();
                return CommandResult.CommandCanceled;
            }
            else if (cmd == TorriMex.iBolt.ScreenBuilder.Commands.CancelCommand)
            {
                btnpress = ButtonPressed.Cancel;
                return CommandResult.CommandFinished;
            }
            return CommandResult.CommandNotHandled;

        }

        /// <summary>
        /// Every command is always enabled, including Select with no row selected, in which case
        /// SelectedObject becomes null.
        /// </summary>
        public bool CanExecuteCommand(ICommand cmd)
        {
            return true;
        }

      


        private void SelectButton_Click()
        {
            this.SelectedObject = dg.SelectedItem;
            btnpress = ButtonPressed.Select;
        }

        /// <summary>
        /// Raises OnButtonClick if anyone has subscribed, then records Cancel.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnButtonClick != null)
                OnButtonClick(sender, e);
            btnpress = ButtonPressed.Cancel;
        }
    }
}
