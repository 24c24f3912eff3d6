/*
 * Shows a fixed set of eleven mail folder names as a checkable list in a dialog and writes the
 * chosen names back into one entry of an exchange trigger's configuration. The constructor reads
 * the entry at the given position and splits its comma-separated FolderList into names. When the
 * control loads, folders whose names match exactly are marked selected, and the list is bound to
 * the folderListData resource. The dialog host drives the rest through IDialogContentProvider:
 * accepting joins the selected names with commas and stores them into the same entry, while
 * cancelling leaves it untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.iBolt.ScreenBuilder;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.iBolt.Triggers
{
    /// <summary>
    /// Has no change notification, so bound views only see the values that are set before the list
    /// is bound.
    /// </summary>
    internal class FolderListData
    {
        public bool isSelected { get; set; }
        public string folderName { get; set; }
        public FolderListData() { }
        public FolderListData(bool status, string fname)
        {
            isSelected = status;
            folderName = fname;
        }
    }

    public partial class FolderList : UserControl, IDialogContentProvider
    {
        private List<DialogButtonData> buttonsData;
        private List<FolderListData> folderList;
        private System.Windows.Data.CollectionViewSource folderListData;
        private string[] selectedFolders = null;
        private iBExchangeTrigger ExchangeData;
        private int currPosition;        

        public FolderList()
        {
            InitializeComponent();
        }

        public FolderList(iBExchangeTrigger configData, int position)
        {
            ExchangeData = configData;
            currPosition = position;
            // Expects the position to index an existing entry and its FolderList to be non-null.
            // Names are not trimmed, so " Inbox" will not match "Inbox". An empty FolderList
            // splits into one empty name, which matches no folder.
            selectedFolders = ExchangeData.ExTable.ExConfigDetails[currPosition].FolderList.Split(',');
            InitializeComponent();
            buttonsData = new List<DialogButtonData>();
            buttonsData.Add(new DialogButtonData(1, DockSide.Left, "Clear All", Commands.ResetCommand));
            buttonsData.Add(new DialogButtonData(2, DockSide.Right, "OK", Commands.AcceptCommand));
            buttonsData.Add(new DialogButtonData(3, DockSide.Right, "Cancel", Commands.CancelCommand));
            createFolderList();
        }

        private void createFolderList()
        {
            folderList = new List<FolderListData>();
            // This fixed order, not the order the user clicks, decides the order of names in the
            // saved string.
            folderList.Add(new FolderListData(false, "Deleted Items"));
            folderList.Add(new FolderListData(false, "Drafts"));
            folderList.Add(new FolderListData(false, "Inbox"));
            folderList.Add(new FolderListData(false, "Journal"));
            folderList.Add(new FolderListData(false, "Junk E-mail"));
            folderList.Add(new FolderListData(false, "My_Folder_SB"));
            folderList.Add(new FolderListData(false, "Notes"));
            folderList.Add(new FolderListData(false, "Outbox"));
            folderList.Add(new FolderListData(false, "RSS Feeds"));
            folderList.Add(new FolderListData(false, "Sent Items"));
            folderList.Add(new FolderListData(false, "Sync Issues"));            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            folderListData =  (CollectionViewSource)this.FindResource("folderListData");

            // Each stored name is compared with every folder, so duplicates or unknown names do no
            // harm.
            foreach (string fName in selectedFolders)
            {
                foreach (FolderListData fList in folderList)
                {
                    if (fList.folderName == fName)
                    {
                        fList.isSelected = true;
                    }
                }
            }
            // Bound only after the selections are set, because FolderListData raises no change
            // events.
            folderListData.Source = folderList;            
        }

        private void SaveFolderList()
        {
            // Example: with Drafts and Inbox checked this builds "Drafts,Inbox," and the trim
            // below makes "Drafts,Inbox". With nothing checked it stays empty and an empty string
            // is stored.
            string folderNames = string.Empty;
            foreach (var folder in folderList)
            {
                if (folder.isSelected)
                {
                    folderNames += folder.folderName + ",";
                }
            }
            if (folderNames != string.Empty)
            {
                folderNames = folderNames.TrimEnd(new char[] { ',' });
            }
            ExchangeData.ExTable.ExConfigDetails[currPosition].FolderList = folderNames;
        }
        private void ResetControls()
        {
        }

        #region IDialogContentProvider

        public List<DialogButtonData> ButtonsData
        {
            get { return buttonsData; }
            set { }
        }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        /// <summary>
        /// Only these three commands are enabled, and each has a button in ButtonsData.
        /// </summary>
        public bool CanExecuteCommand(System.Windows.Input.ICommand cmd)
        {
            if (cmd == TorriMex.iBolt.ScreenBuilder.Commands.CancelCommand ||
                cmd == TorriMex.iBolt.ScreenBuilder.Commands.AcceptCommand ||
                cmd == TorriMex.iBolt.ScreenBuilder.Commands.ResetCommand)
                return true;
            return false;
        }

        public System.Windows.Controls.Control ContentPresenter
        {
            get { return this; }
        }

        /// <summary>
        /// No result object is passed back; the selection is written straight into the
        /// configuration entry instead.
        /// </summary>
        public object Data
        {
            get { return null; }
        }

        public CommandResult ExecuteCommand(DialogWindow d, System.Windows.Input.ICommand cmd)
        {
            // Saving happens before Accepted is returned, so the host sees the updated entry once
            // the dialog closes.
            if (cmd == Commands.AcceptCommand)
            {
                SaveFolderList();
                return CommandResult.Accepted;
            }

            // Returns without saving, so the entry keeps its earlier FolderList.
            if (cmd == Commands.CancelCommand)
                return CommandResult.Cancel;

            if (cmd == Commands.ResetCommand)
            {
                ResetControls();
                return CommandResult.Default;
            }

            return CommandResult.Default;
        }

        public System.Windows.Size PreferredSize
        {
            get { return new System.Windows.Size(390, 450); }
            set { }
        }

        public string Title
        {
            get { return "Folder List"; }
        }

        #endregion
        
    }
}
