/*
 * Hosts a polling interval entry (days, hours, minutes) as the body of a dialog window driven
 * through IDialogContentProvider. The host reads ButtonsData to build Reset, OK and Cancel buttons
 * bound to shared commands, asks CanExecuteCommand whether each is enabled, and sends clicks back
 * into ExecuteCommand. Accept runs setInterval, which parses and range-checks the three text
 * boxes, and closes with OK only when every check passes. Window_Loaded copies the current Days,
 * Hours and Minutes into the boxes, so values assigned before it runs become the starting state,
 * and after OK the same properties hold the entered interval.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace TorriMex.iBolt.Triggers {
    
    
    /// <summary>
    /// PollingInterval
    /// </summary>
    public partial class PollingInterval : System.Windows.Controls.UserControl, TorriMex.Common.Forms.IDialogContentProvider, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Result of the last validation: setInterval sets it true first and each failed range
        /// check clears it.
        /// </summary>
        bool isSet = false;
        /// <summary>
        /// Button descriptions handed to the host through ButtonsData; the interface setter can
        /// replace the whole list.
        /// </summary>
        List<TorriMex.Common.Forms.DialogButtonData> buttonsData;
        public PollingInterval()
        {
            InitializeComponent();
            this.buttonsData = new List<TorriMex.Common.Forms.DialogButtonData>();
            // Ids 1 to 3 set the order, all docked left; each carries a shared command that the
            // host passes back into ExecuteCommand.
            buttonsData.Add(new TorriMex.Common.Forms.DialogButtonData(1, TorriMex.Common.Forms.DockSide.Left, "Reset", TorriMex.iBolt.ScreenBuilder.Commands.ResetCommand));
            buttonsData.Add(new TorriMex.Common.Forms.DialogButtonData(2, TorriMex.Common.Forms.DockSide.Left,"OK", TorriMex.iBolt.ScreenBuilder.Commands.AcceptCommand));
            buttonsData.Add(new TorriMex.Common.Forms.DialogButtonData(3, TorriMex.Common.Forms.DockSide.Left,"Cancel", TorriMex.iBolt.ScreenBuilder.Commands.CancelCommand));
        }
        /// <summary>
        /// Filled by setInterval as each box is parsed, so a value stays assigned even when a later
        /// range check or parse fails.
        /// </summary>
        public int Days { get; set; }
        public int Hours { get; set; }
        public int Minutes { get; set; }
        /// <summary>
        /// All three boxes are parsed before any check, then each upper bound is tested on its own
        /// so every out-of-range field gets its own message and is cleared. Example: 5, 30, 70
        /// shows two messages, clears Hours and Minutes, and returns false.
        /// </summary>
        private bool setInterval()
        {
            this.isSet = true;
            try
            {
                // Convert.ToInt32 throws FormatException on empty or non-numeric text and
                // OverflowException past Int32, both caught below.
                this.Days = Convert.ToInt32(this.txtDays.Text);
                this.Hours = Convert.ToInt32(this.txtHours.Text);
                this.Minutes = Convert.ToInt32(this.txtMinutes.Text);

                if (Days > 999)
                {
                    System.Windows.MessageBox.Show("Days should not be greater than 999", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    this.txtDays.Clear();
                    this.isSet = false;
                }
                if (Hours > 23)
                {
                    System.Windows.MessageBox.Show("Hours should not be greater than 23", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    this.txtHours.Clear();
                    this.isSet = false;
                }
                if (Minutes > 59)
                {
                    System.Windows.MessageBox.Show("Minutes should not be greater than 59", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    this.txtMinutes.Clear();
                    this.isSet = false;
                }
                return isSet;
            }
            catch (Exception ex)
            {
                // Shows the exception text and returns false, so ExecuteCommand answers NoAction
                // and the dialog stays open.
                System.Windows.MessageBox.Show(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Same reset as the Reset command in ExecuteCommand.
        /// </summary>
        private void btnReset_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ResetControls();
        }

        private void ResetControls()
        {
            this.txtDays.Text = "0";
            this.txtHours.Text = "0";
            this.txtMinutes.Text = "0";
        }

        /// <summary>
        /// Validates and shows messages but ignores the result; only ExecuteCommand closes the
        /// dialog.
        /// </summary>
        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            setInterval();
        }

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Initial values come from the properties, so they must be set before this handler runs.
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.txtDays.Text = this.Days.ToString();
            this.txtHours.Text = this.Hours.ToString();
            this.txtMinutes.Text = this.Minutes.ToString();
        }

    

        List<TorriMex.Common.Forms.DialogButtonData> TorriMex.Common.Forms.IDialogContentProvider.ButtonsData
        {
            get
            {
                return buttonsData;
            }
            set
            {
                buttonsData = value;
            }
        }


        /// <summary>
        /// Plain auto-property the host may assign.
        /// </summary>
        TorriMex.Common.Forms.CallDefaultButtonCommandDelegate TorriMex.Common.Forms.IDialogContentProvider.CallDefaultButtonCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Enables exactly the three commands listed in ButtonsData; any other command is reported
        /// as not executable.
        /// </summary>
        bool TorriMex.Common.Forms.IDialogContentProvider.CanExecuteCommand(System.Windows.Input.ICommand cmd)
        {
            if (cmd == TorriMex.iBolt.ScreenBuilder.Commands.CancelCommand ||
                cmd == TorriMex.iBolt.ScreenBuilder.Commands.AcceptCommand || cmd== TorriMex.iBolt.ScreenBuilder.Commands.ResetCommand)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The control itself is the content the dialog window shows.
        /// </summary>
        System.Windows.Controls.Control TorriMex.Common.Forms.IDialogContentProvider.ContentPresenter
        {
            get { return this; }
        }

        /// <summary>
        /// Always null; the result is read from Days, Hours and Minutes.
        /// </summary>
        object TorriMex.Common.Forms.IDialogContentProvider.Data
        {
            get { return null; }
        }

        /// <summary>
        /// Accept closes with OK only after setInterval succeeds, otherwise NoAction keeps the
        /// dialog open with the error shown; Cancel closes; Reset writes zeros and stays open.
        /// </summary>
        TorriMex.Common.Forms.CommandResult TorriMex.Common.Forms.IDialogContentProvider.ExecuteCommand(TorriMex.Common.Forms.DialogWindow d, System.Windows.Input.ICommand cmd)
        {
            if (cmd == (TorriMex.iBolt.ScreenBuilder.Commands.AcceptCommand))
            {
                bool isOk = this.setInterval();
                if (isOk)
                {
                    return TorriMex.Common.Forms.CommandResult.CloseWithOK;
                }
                else
                {
                    return TorriMex.Common.Forms.CommandResult.NoAction;
                }
            }
            else if (cmd == TorriMex.iBolt.ScreenBuilder.Commands.CancelCommand)
            {
                return TorriMex.Common.Forms.CommandResult.CloseWithCancel;
            }
            else if (cmd == TorriMex.iBolt.ScreenBuilder.Commands.ResetCommand)
            {
                ResetControls();
                return TorriMex.Common.Forms.CommandResult.NoAction;

            }
            else
            {
                return TorriMex.Common.Forms.CommandResult.NoAction;
            }
        }

        /// <summary>
        /// Fixed at 300 by 190; assigned sizes are ignored.
        /// </summary>
        System.Windows.Size TorriMex.Common.Forms.IDialogContentProvider.PreferredSize
        {
            get { return new System.Windows.Size(300, 190); }
            set { }
        }

        public string Title
        {
            get { return "Polling Interval"; }
        }

        
    }
}

#pragma warning restore 1591
