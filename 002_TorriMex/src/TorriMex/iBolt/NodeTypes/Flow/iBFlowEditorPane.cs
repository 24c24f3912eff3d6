/*
 * Hosts the WPF flow editor inside a Visual Studio document window and acts as that window's
 * document data, so the shell can ask it about dirty state, saving, file watching, toolbox items
 * and commands. The constructor loads the flow model and then builds the editor control over it.
 * Edits reported by the control reach OnEditorDataChanged, which asks source control for
 * permission before marking the pane dirty. Saving goes through the shell's query-save flow and
 * then into IPersistFileFormat.Save. Disk changes arrive through the file change service and,
 * after a one-second timer, lead to a reload prompt. Closing without saving restores step names
 * and undoes flow changes on the node.
 */
using log4net;
using TorriMex.Common;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.ToolBox;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using Constants = Microsoft.VisualStudio.VSConstants;
using EnvDTE;
using SelectionContainer = Microsoft.VisualStudio.Shell.SelectionContainer;
using System.Linq;
using TorriMex.iBolt.test;

namespace TorriMex.iBolt.NodeTypes.Flow
{
    /// <summary>
    /// This class implements a Windows Presentation Foundation Designer pane for iBolt
    /// </summary>
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(IVsTextViewEvents))]
    public sealed class iBFlowEditorPane : WindowPane, IVsPersistDocData, IVsFileChangeEvents, IVsDocDataFileChangeControl, IVsFileBackup, IVsStatusbarUser, EnvDTE.IExtensibleObject, IVsToolboxUser, IPersistFileFormat, Microsoft.VisualStudio.OLE.Interop.IPersist, Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget, IVariable, IUds
    {
        #region Fields

        /// <summary>
        /// Starts empty and is replaced by the node's Url in the constructor. Load changes it when
        /// given a different name, SaveDocData appends the extension, and Save changes it when
        /// remembering a new name. NotifyDocChanged does nothing while it is empty.
        /// </summary>
        private string fileName = string.Empty;
        /// <summary>
        /// Project node whose flow this pane edits. SetReadOnly writes its isReadOnly flag, Save
        /// and OnClose hand the actual saving and undoing to it, and its StepsChangeList drives the
        /// rollback.
        /// </summary>
        private iBFlowNode flowNode;
        /// <summary>
        /// Set by PrivateInit. GetResourceString passes this package's type GUID to the resource
        /// manager, so it must be set before any resource string is loaded.
        /// </summary>
        private Microsoft.VisualStudio.Shell.Package myPackage;
        /// <summary>
        /// Set only by OnEditorDataChanged, once edit permission has been granted. Load, InitNew
        /// and a Save with fRemember nonzero clear it. OnClose reads it to decide whether to roll
        /// back.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// True only while IPersistFileFormat.Load runs, so changes raised during loading do not
        /// mark the document dirty.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Re-entrancy guard for CanEditFile. A nested call made while the source control query is
        /// running returns false at once.
        /// </summary>
        private bool isCheckoutStatus;
        /// <summary>
        /// Delays the reload prompt by one second after a time or size change. FilesChanged creates
        /// a new timer each time it schedules a prompt while fileChangedTimerSet is false.
        /// </summary>
        private System.Windows.Forms.Timer FileChangeTrigger = new System.Windows.Forms.Timer();
        /// <summary>
        /// Started by OnGotFocus. OnSetStatusBar stops it on its first tick and then pushes the
        /// status bar info.
        /// </summary>
        private System.Windows.Forms.Timer FNFStatusbarTrigger = new System.Windows.Forms.Timer();

        // Keep track of whether we need to update our backup file
        private bool backupObsolete = true;
        /// <summary>
        /// WinForms host returned by the Window property. Its child is the WPF editor control, and
        /// both are created in PrivateInit.
        /// </summary>
        private ElementHost elementHost;

        // WPF Controls.
        private iBFlowEditor editorControl;
        /// <summary>
        /// Flow model, created and loaded in the constructor before the control that displays it.
        /// It holds a back reference to this pane, and its OrgListStepProp supplies the original
        /// step names used by RollbackRefreshDis.
        /// </summary>
        private iBFlow editorData;
        private CommonDataProvider _DataProvider;
        /// <summary>
        /// Created in the constructor from the node's project manager. Its FlowData is assigned
        /// only after PrivateInit has run, and GetDataProvider returns the same object.
        /// </summary>
        public CommonDataProvider DataProvider
        {
            get { return _DataProvider; }
            private set { _DataProvider = value; }
        }

        /// Text span array
        private ArrayList textSpanArray = new ArrayList();

        // Selection container.
        private SelectionContainer selContainer;
        // Track Selection.
        private ITrackSelection trackSel;
        /// <summary>
        /// File change service, fetched on first use by SetFileChangeNotification or
        /// SuspendFileChangeNotification. Load treats null as meaning that no watch has been set up
        /// yet.
        /// </summary>
        private IVsFileChangeEx vsFileChangeEx;
        /// <summary>
        /// True from the moment a reload prompt is scheduled until OnFileChangeEvent finishes.
        /// Further time or size changes in that window start no second timer.
        /// </summary>
        bool fileChangedTimerSet = false;
        /// <summary>
        /// Nesting counter driven by IgnoreFileChanges. While it is nonzero, FilesChanged accepts
        /// notifications and drops them. It never goes below zero.
        /// </summary>
        int ignoreFileChangeLevel;
        /// <summary>
        /// VSCOOKIE_NIL means no advise is active. SetFileChangeNotification advises only from NIL
        /// and resets the cookie to NIL after unadvising.
        /// </summary>
        uint vsFileChangeCookie;
        /// <summary>
        /// The only format index InitNew accepts. GetCurFile also reports index 0.
        /// </summary>
        private const uint fileFormat = 0;
        /// <summary>
        /// Appended by SaveDocData for silent, copy and save-as saves when the name has a different
        /// extension, and used to build the format list.
        /// </summary>
        private const string fileExtension = ".flw";
        /// <summary>
        /// Stored by GetAutomationObject and told of the deletion in Dispose.
        /// </summary>
        private IExtensibleObjectSite extensibleObjectSite;
        /// <summary>
        /// True only while OnClose rolls back changes. Other code reads it through
        /// isEditorPaneClosing.
        /// </summary>
        private bool closing = false;
        #endregion


        #region Properties

        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// Exposes isDirty, and iBEditorProperties shows it in the Properties window.
        /// </summary>
        public bool DataChanged
        {
            get { return isDirty; }
        }

        public iBFlowNode FlowNode
        {
            get { return flowNode; }
        }

        public iBFlowEditor EditorControl
        {
            get { return editorControl; }
        }

        public iBFlow EditorData
        {
            get { return editorData; }
        }

        /// <summary>
        /// Returns the same object as FlowNode, typed as Object.
        /// </summary>
        public Object MyParentNode
        {
            get { return this.flowNode; }
        }

        #region private properties

        /// <summary>
        /// Looked up on first use and cached; PrivateInit clears the cache. It stays null when the
        /// service is unavailable, so every caller checks for null.
        /// </summary>
        private ITrackSelection TrackSelection
        {
            get
            {
                if (trackSel == null)
                {
                    trackSel = (ITrackSelection)GetService(typeof(ITrackSelection));
                }
                return trackSel;
            }
        }

        #endregion

        #endregion

        #region ctor

        /// <summary>
        /// The order matters. The name and data provider come from the node first. Then editorData
        /// gets its back reference and is loaded before PrivateInit wraps it in the editor control.
        /// The node's flow data goes to the provider last.
        /// </summary>
        public iBFlowEditorPane(Microsoft.VisualStudio.Shell.Package package, iBFlowNode FlowNode)
            : base(null)
        {

            flowNode = FlowNode;
            this.fileName = FlowNode.Url;
            // The cast throws InvalidCastException when the node's project manager is not an
            // iBProjectNode.
            this.DataProvider = new CommonDataProvider((iBProjectNode)FlowNode.ProjectMgr, null, null);
            editorData = new TorriMex.iBolt.Classes.iBFlow();
            editorData.FlowEditorPane = this;

            // Loaded here so the iBFlowEditor built in PrivateInit receives an already loaded
            // model.
            editorData.Load();
            this.PrivateInit(package);
            DataProvider.FlowData = FlowNode.FlowDataObj;

        }
        #endregion

        #region Method overriding

        /// <summary>
        /// Tells the flow model about the close and unregisters the pane. When unsaved edits exist,
        /// it restores step names and asks the node to undo flow changes. The closing flag is set
        /// around those two calls so code they reach can see through isEditorPaneClosing that the
        /// pane is closing.
        /// </summary>
        protected override void OnClose()
        {
            editorData.OnFlowEditorClose();
            iBProjectNode.regiterRemove(this);
            if (isDirty)
            {
                closing = true;
                RollbackChanges();
                FlowNode.UndoFlowChanges();
                closing = false;
            }
            base.OnClose();

        }

        /// <summary>
        /// The shell places the ElementHost in the document frame. It stays null until PrivateInit
        /// has run.
        /// </summary>
        public override IWin32Window Window
        {
            get
            {
                return this.elementHost;
            }
        }

        /// <summary>
        /// Replaces the iBEditorProperties selection set up by PrivateInit with the flow node's
        /// properties, so the Properties window shows those once the window exists.
        /// </summary>
        protected override void OnCreate()
        {
            ArrayList obList = new ArrayList();
            obList.Add(flowNode.NodeProperties);
            this.SelectList(obList);
        }

        /// <summary>
        /// Disposes the editor.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes and clears the timers, drops any file change advise, releases the control
            // reference and notifies the automation site. base.Dispose runs in the finally block
            // even when one of these steps throws.
            try
            {
                // Make sure that we only do this when Dispose is called by the user and not by the
                // garbage collector (aka finalize method in C#)

                if (disposing)
                {
                    if (FileChangeTrigger != null)
                    {
                        FileChangeTrigger.Dispose();
                        FileChangeTrigger = null;
                    }
                    if (FNFStatusbarTrigger != null)
                    {
                        FNFStatusbarTrigger.Dispose();
                        FNFStatusbarTrigger = null;
                    }

                    // With fStart false the file name is not used. The call only unadvises when a
                    // cookie is held.
                    this.SetFileChangeNotification(null, false);

                    if (this.editorControl != null)
                    {
                        editorControl = null;
                    }
                    if (FileChangeTrigger != null)
                    {
                        FileChangeTrigger.Dispose();
                        FileChangeTrigger = null;
                    }

                    if (this.extensibleObjectSite != null)
                    {
                        // The site is told the automation object is gone, and the reference is
                        // dropped so this is not repeated.
                        this.extensibleObjectSite.NotifyDelete(this);
                        this.extensibleObjectSite = null;
                    }

                    GC.SuppressFinalize(this);
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region wpf events handlers

        /// <summary>
        /// Puts the item selected in the editor into the selection container.
        /// </summary>
        public void editorControl_itemSelected(Object obj)
        {
            // Wraps the single object in a list that becomes both the selectable and the selected
            // set, then publishes it at once through SelectList.
            ArrayList obList = new ArrayList();
            obList.Add(obj);
            this.SelectList(obList);
        }

        /// <summary>
        /// A fresh menu is built on every right click and attached to the editor control, so menu
        /// entries always reflect the current context strip.
        /// </summary>
        public void editorControl_mouseRightClick(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.ContextMenu cm = this.getContextMenu();
            if (cm != null)
            {
                editorControl.ContextMenu = cm;
                cm.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Builds the flow context menu from the entries returned by
        /// iBConstants.SetContextStrip("Flow"). The background is copied channel by channel from
        /// the WinForms system menu brush into a WPF color, because the two color types are
        /// distinct.
        /// </summary>
        private System.Windows.Controls.ContextMenu getContextMenu()
        {
            System.Windows.Controls.ContextMenu cm = new System.Windows.Controls.ContextMenu();
            cm.BorderThickness = new Thickness(0.5);
            System.Drawing.SolidBrush vsBack = (System.Drawing.SolidBrush)System.Drawing.SystemBrushes.Menu;
            System.Windows.Media.Color clr = new System.Windows.Media.Color();
            clr.A = vsBack.Color.A;
            clr.B = vsBack.Color.B;
            clr.G = vsBack.Color.G;
            clr.R = vsBack.Color.R;
            System.Windows.Media.Brush b = new System.Windows.Media.SolidColorBrush(clr);
            cm.Background = b;
            cm.FontSize = 10;
            List<iBMenuEntry> entries = iBConstants.SetContextStrip("Flow");

            // An entry titled "SPR" becomes a separator only once an entry titled Paste2Root has
            // been seen. Before that point it is added as an ordinary menu item with that title.
            bool flag = false;
            foreach (iBMenuEntry entry in entries)
            {
                if (entry.Title == iBResource.Paste2Root)
                    flag = true;

                if (entry.Title == "SPR" && flag != false)
                {
                    System.Windows.Controls.Separator sepMnu = new System.Windows.Controls.Separator();
                    sepMnu.Height = 12;
                    cm.Items.Add(sepMnu);
                }
                else
                {
                    System.Windows.Controls.MenuItem mnu = new System.Windows.Controls.MenuItem();
                    mnu.BeginInit();
                    mnu.Header = entry.Title;
                    mnu.ToolTip = entry.ToolTip;
                    mnu.Icon = entry.Icon;
                    // Every item routes its click to the flow model's StepContextMenuHandling. The
                    // entry's Parameters travel as CommandParameter so the handler can tell which
                    // entry was chosen.
                    mnu.Click += new RoutedEventHandler(editorData.StepContextMenuHandling);
                    mnu.CommandParameter = entry.Parameters;
                    mnu.Height = 20;
                    mnu.EndInit();
                    cm.Items.Add(mnu);
                }
            }
            return cm;
        }

        #endregion

        #region Selection handling

        /// <summary>
        /// Update the current selection.
        /// </summary>
        public void UpdateSelection()
        {
            // Pushes the current selection container to the Properties window. It has no effect
            // when the tracking service is unavailable, and the result code is ignored.
            ITrackSelection track = this.TrackSelection;

            if (track != null)
            {
                track.OnSelectChange(this.selContainer);
            }
        }

        /// <summary>
        /// Intitialize a list using an Arraylist.
        /// </summary>
        /// <param name="list">Arraylist of items to add to the selection container</param>
        public void SelectList(ArrayList list)
        {
            // Creates the container on demand with the same flags PrivateInit uses. The same list
            // becomes both selectable and selected, and it is published immediately.
            if (selContainer == null)
            {
                selContainer = new SelectionContainer(true, false);
            }

            selContainer.SelectableObjects = list;
            selContainer.SelectedObjects = list;
            UpdateSelection();
        }
        #endregion

        #region Privates Methods

        /// <summary>
        /// The first selection is an iBEditorProperties wrapper showing the file name and dirty
        /// flag. This method also builds the editor control, subscribes to its selection,
        /// right-click and data-changed events, and hosts it in the ElementHost. It then applies
        /// localized resources and registers the pane's commands.
        /// </summary>
        private void PrivateInit(Microsoft.VisualStudio.Shell.Package package)
        {
            this.myPackage = package;
            this.isLoading = false;
            this.isCheckoutStatus = false;
            this.trackSel = null;
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            ArrayList list = new ArrayList();

            iBEditorProperties eb = new iBEditorProperties(this);
            list.Add(eb);

            selContainer = new SelectionContainer(true, false);
            selContainer.SelectableObjects = list;
            selContainer.SelectedObjects = list;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iBFlowEditorPane));
            editorControl = new iBFlowEditor(editorData);
            // Selections made in the control flow back through SelectList into the Properties
            // window.
            editorControl.itemSelected += new iBFlowEditor.ItemSelect(editorControl_itemSelected);
            editorControl.FlowMouseRightClick += new iBFlowEditor.MouseEvent(editorControl_mouseRightClick);
            // Every edit in the control reaches OnEditorDataChanged, which is where the dirty
            // state and the source control check are handled.
            editorControl.OnEditorDataChanged += new DataChangedView(OnEditorDataChanged);
            elementHost = new ElementHost();
            elementHost.Child = editorControl;
            // Applies resources stored under the "editorControl" key prefix for the current UI
            // culture.
            resources.ApplyResources(editorControl, "editorControl", CultureInfo.CurrentUICulture);

            // We need to add our command set here.  This is so things like cut/copy/paste are wired up so when we're in
            // the context of this document they execute.  Otherwise, WindowPane will new up a StandardCommandSet97 intance
            // which will be in context any time we open a doc window.
            this.SetupCommands();
        }

        /// <summary>
        /// Read-locks the document in the running document table to get its cookie and raises a
        /// reloaded notification for it. The unlock happens before the notification result is
        /// checked, so a failed notification does not leave the lock in place.
        /// </summary>
        private void NotifyDocChanged()
        {
            // Make sure we have a filename
            if (this.fileName.Length == 0)
            {
                return;
            }

            IVsRunningDocumentTable rdt = (IVsRunningDocumentTable)GetService(typeof(SVsRunningDocumentTable));
            uint cookie;
            IVsHierarchy hier;
            uint itemid;
            IntPtr docData;
            int hr = rdt.FindAndLockDocument(
                (uint)_VSRDTFLAGS.RDT_ReadLock,
                this.fileName,
                out hier,
                out itemid,
                out docData,
                out cookie);
            // When the document cannot be found, this throws before any lock was taken.
            ErrorHandler.ThrowOnFailure(hr);
            hr = rdt.NotifyDocumentChanged(cookie, (uint)__VSRDTATTRIB.RDTA_DocDataReloaded);
            ErrorHandler.ThrowOnFailure(rdt.UnlockDocument((uint)(_VSRDTFLAGS.RDT_ReadLock), cookie));
            ErrorHandler.ThrowOnFailure(hr);
        }
        #region Changing Events handling

        /// <summary>
        /// Called when the selection changes
        /// Updates the status bar position and the tracked selection
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // set editor's selection mode to track white space
            this.SetStatusBarPosition();
            // Refreshes the status bar position and then republishes the selection. Unlike
            // UpdateSelection, it throws when the tracking service reports a failure.
            ITrackSelection trackSel = this.TrackSelection;
            if (trackSel != null)
            {
                ErrorHandler.ThrowOnFailure(trackSel.OnSelectChange(this.selContainer));
            }
        }
        #endregion

        #region Command Handling

        /// <summary>
        /// Registers select all, copy, undo and redo in the standard command group with this pane's
        /// command service. Copy, undo and redo get status handlers that always enable them.
        /// Nothing is registered when the service is missing.
        /// </summary>
        private void SetupCommands()
        {
            IMenuCommandService mcs = this.GetService(typeof(IMenuCommandService)) as IMenuCommandService;

            if (null != mcs)
            {
                AddCommand(mcs, Constants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.SelectAll, new EventHandler(this.onSelectAll), null);
                AddCommand(mcs, Constants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.Copy, new EventHandler(this.onCopy), new EventHandler(this.onQueryCopy));
                AddCommand(mcs, Constants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.MultiLevelUndo, new EventHandler(this.onUndo), new EventHandler(this.onQueryUndo));
                AddCommand(mcs, Constants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.MultiLevelRedo, new EventHandler(this.onRedo), new EventHandler(this.onQueryRedo));
            }
        }

        /// <summary>
        /// The status handler is attached to BeforeQueryStatus, so the enabled state is decided
        /// each time the shell queries the command rather than once here.
        /// </summary>
        private static void AddCommand(IMenuCommandService mcs, Guid menuGroup, int cmdID, EventHandler commandEvent, EventHandler queryEvent)
        {
            CommandID toolbarCmd = new CommandID(menuGroup, cmdID);
            OleMenuCommand command = new OleMenuCommand(commandEvent, toolbarCmd);
            if (queryEvent != null)
            {
                command.BeforeQueryStatus += queryEvent;
            }
            mcs.AddCommand(command);
        }

        private void onSelectAll(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enables the command only when the toolbox reports at least one data object that this
        /// pane can take.
        /// </summary>
        private void onQueryPasteNextTBXCBItem(Object sender, EventArgs e)
        {
            IVsToolboxClipboardCycler cycler = this.GetService(typeof(SVsToolbox)) as IVsToolboxClipboardCycler;
            int avail;
            ErrorHandler.ThrowOnFailure(cycler.AreDataObjectsAvailable(this, out avail));
            OleMenuCommand mc = (OleMenuCommand)sender;
            mc.Enabled = ((avail > 0) ? true : false);
        }

        /// <summary>
        /// This function handles the copy status of the context menu.
        /// </summary>
        private void onQueryCopy(Object sender, EventArgs e)
        {
            // Copy is always reported as enabled.
            OleMenuCommand command = (OleMenuCommand)sender;
            command.Enabled = true;
        }

        /// <summary>
        /// This function handles the undo status of the context menu.
        /// </summary>
        private void onQueryUndo(Object sender, EventArgs e)
        {
            // Undo is always reported as enabled.
            OleMenuCommand command = (OleMenuCommand)sender;
            command.Enabled = true;
        }

        private void onCopy(Object sender, EventArgs e)
        {
        }

        private void onUndo(Object sender, EventArgs e)
        {
        }

        private void onQueryRedo(Object sender, EventArgs e)
        {
            // Redo is always reported as enabled.
            OleMenuCommand command = (OleMenuCommand)sender;
            command.Enabled = true;
        }

        private void onRedo(Object sender, EventArgs e)
        {
        }
        #endregion

        private void OnSave(Object sender, EventArgs e)
        {
        }
        #endregion

        #region IVsPersistDocData

        /// <summary>
        /// Delegates to IPersistFileFormat.IsDirty, so both interfaces report the same flag.
        /// </summary>
        int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
        {
            return ((IPersistFileFormat)this).IsDirty(out pfDirty);
        }

        /// <summary>
        /// A plain save first asks the query-save service, so source control can check the file out
        /// or refuse. The other flags go straight to the shell. The shell writes through this
        /// object's IPersistFileFormat implementation and returns the new moniker and cancel flag
        /// through the out parameters.
        /// </summary>
        int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            pbstrMkDocumentNew = null;
            pfSaveCanceled = 0;
            int hr = VSConstants.S_OK;

            switch (dwSave)
            {
                case VSSAVEFLAGS.VSSAVE_Save:
                    {
                        // Query user so Source Control is not broken
                        IVsQueryEditQuerySave2 queryEditSave = (IVsQueryEditQuerySave2)GetService(typeof(SVsQueryEditQuerySave));
                        uint result;
                        hr = queryEditSave.QuerySaveFile(this.fileName, 0, null, out result);
                        if (ErrorHandler.Failed(hr))
                        {
                            return hr;
                        }

                        switch ((tagVSQuerySaveResult)result)
                        {
                            // The shell says not to save but to carry on, so this returns S_OK
                            // without writing.
                            case tagVSQuerySaveResult.QSR_NoSave_Continue:
                                break;
                            case tagVSQuerySaveResult.QSR_NoSave_UserCanceled:
                                // ~0 sets all bits, which the shell reads as true for canceled.
                                pfSaveCanceled = ~0;
                                break;
                            case tagVSQuerySaveResult.QSR_SaveOK:
                                // Actually do the save here
                                IVsUIShell uiService = (IVsUIShell)GetService(typeof(SVsUIShell));
                                hr = uiService.SaveDocDataToFile(dwSave, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                                if (ErrorHandler.Failed(hr))
                                {
                                    return hr;
                                }
                                break;
                            // The save is turned into Save As, so the user is asked for a new
                            // name.
                            case tagVSQuerySaveResult.QSR_ForceSaveAs:
                                IVsUIShell uiServiceSaveAs = (IVsUIShell)GetService(typeof(SVsUIShell));
                                hr = uiServiceSaveAs.SaveDocDataToFile(VSSAVEFLAGS.VSSAVE_SaveAs, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                                if (ErrorHandler.Failed(hr))
                                {
                                    return hr;
                                }
                                break;
                            default:
                                // Any other result is rejected with an exception rather than being
                                // treated as success.
                                throw new NotSupportedException("Unsupported result from QEQS");

                        }
                        break;
                    }

                case VSSAVEFLAGS.VSSAVE_SilentSave:
                case VSSAVEFLAGS.VSSAVE_SaveCopyAs:
                    // The case-insensitive comparison leaves "Main.FLW" unchanged, while
                    // "Main.xml" becomes "Main.xml.flw". The field itself is changed before the
                    // shell writes the file.
                    if (String.Compare(fileExtension, Path.GetExtension(this.fileName), true, CultureInfo.CurrentCulture) != 0)
                    {
                        this.fileName += fileExtension;
                    }
                    IVsUIShell uiShellService = (IVsUIShell)GetService(typeof(SVsUIShell));
                    hr = uiShellService.SaveDocDataToFile(dwSave, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                    if (ErrorHandler.Failed(hr))
                    {
                        return hr;
                    }
                    break;
                // Uses the same extension rule as silent and copy saves before the shell asks for
                // the new name.
                case VSSAVEFLAGS.VSSAVE_SaveAs:
                    if (String.Compare(fileExtension, Path.GetExtension(this.fileName), true, CultureInfo.CurrentCulture) != 0)
                    {
                        this.fileName += fileExtension;
                    }
                    IVsUIShell uiShellServiceSaeAs = (IVsUIShell)GetService(typeof(SVsUIShell));
                    hr = uiShellServiceSaeAs.SaveDocDataToFile(dwSave, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                    if (ErrorHandler.Failed(hr))
                    {
                        return hr;
                    }
                    break;
                default:
                    // Any unknown save flag throws.
                    throw new ArgumentException("Unsupported Save flag");
            }
            return VSConstants.S_OK;

        }

        /// <summary>
        /// Returns success without reading the file, because the flow data was already loaded in
        /// the constructor.
        /// </summary>
        int IVsPersistDocData.LoadDocData(string pszMkDocument)
        {
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Reports the flow editor factory GUID, so the shell knows which editor owns this document
        /// data.
        /// </summary>
        int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
        {
            pClassID = Guid.Empty;
            pClassID = iBGuids.guidFlowEditorFactory;
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.Close()
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Tells the shell this document data may be reloaded after an outside change.
        /// </summary>
        int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
        {
            pfReloadable = 1;
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.ReloadDocData(uint grfFlags)
        {
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            return VSConstants.S_OK;
        }
        #endregion

        #region  IVsFileChangeEvents

        /// <summary>
        /// Notification that a single file has changed on disk
        /// </summary>
        /// <returns></returns>
        int IVsFileChangeEvents.FilesChanged(uint cChanges, string[] rgpszFile, uint[] rggrfChange)
        {
            // Empty or null input is rejected with E_INVALIDARG. While changes are being ignored,
            // notifications are accepted and dropped. Only entries whose path matches fileName,
            // ignoring case, are acted on.
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "\t**** Inside FilesChanged ****"));
            if (cChanges == 0 || rgpszFile == null || rggrfChange == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            if (ignoreFileChangeLevel != 0)
            {
                return VSConstants.S_OK;
            }

            for (uint i = 0; i < cChanges; i++)
            {
                // The comparison ignores case, so a notification reported with a different casing
                // of the same path still counts.
                if (!string.IsNullOrEmpty(rgpszFile[i]) && string.Compare(rgpszFile[i], this.fileName, true, CultureInfo.CurrentCulture) == 0)
                {
                    //Check for change in attributes
                    if ((rggrfChange[i] & (uint)_VSFILECHANGEFLAGS.VSFILECHG_Attr) != 0)
                    {
                        FileAttributes fileattribs = File.GetAttributes(this.fileName);
                        // Masks the ReadOnly bit. A nonzero result means the file is read-only.
                        int attributes = (int)fileattribs & (int)FileAttributes.ReadOnly;
                        this.SetReadOnly(!(attributes == 0));
                    }
                    //Check for date/time change or file size change
                    if ((rggrfChange[i] & (((int)_VSFILECHANGEFLAGS.VSFILECHG_Time) | ((int)_VSFILECHANGEFLAGS.VSFILECHG_Size))) != 0)
                    {
                        // Only the first change in a burst starts the timer, so several quick
                        // writes lead to a single reload prompt one second later.
                        if (!fileChangedTimerSet)
                        {
                            FileChangeTrigger = new System.Windows.Forms.Timer();
                            fileChangedTimerSet = true;
                            FileChangeTrigger.Interval = 1000;
                            FileChangeTrigger.Tick += new EventHandler(this.OnFileChangeEvent);
                            FileChangeTrigger.Enabled = true;
                        }
                    }
                }
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Directory notifications are accepted and ignored.
        /// </summary>
        int IVsFileChangeEvents.DirectoryChanged(string pszDirectory)
        {
            return VSConstants.S_OK;
        }

        #endregion

        #region IVsDocDataFileChangeControl Members

        /// <summary>
        /// Allow us to pause listening to file changes
        /// </summary>
        /// <param name="fIgnore">TRUE means to pause.  FALSE means to start listening again</param>
        /// <returns></returns>
        int IVsDocDataFileChangeControl.IgnoreFileChanges(int fIgnore)
        {
            // Each pause raises the nesting level and each resume lowers it, never below zero.
            // Every resume re-reads the read-only attribute, so a change made while paused is
            // still shown.
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "\t **** Inside IgnoreFileChanges ****"));

            if (fIgnore != 0)
            {
                ignoreFileChangeLevel++;
            }
            else
            {
                if (ignoreFileChangeLevel > 0)
                {
                    ignoreFileChangeLevel--;
                }
                // File.GetAttributes throws when the file no longer exists at fileName.
                FileAttributes fileattribs = File.GetAttributes(this.fileName);
                int attributes = (int)fileattribs & (int)FileAttributes.ReadOnly;
                this.SetReadOnly(!(attributes == 0));

            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Fetches the service on demand and returns E_UNEXPECTED without it. Starting advises
        /// attribute, time and size changes with this pane as the sink, but only when no cookie is
        /// held. Stopping unadvises and resets the cookie. E_FAIL is returned when there was
        /// nothing to do, or when no cookie came back.
        /// </summary>
        private int SetFileChangeNotification(string pszFileName, bool fStart)
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "\t **** Inside SetFileChangeNotification ****"));
            int hr = VSConstants.E_FAIL;

            if (this.vsFileChangeEx == null)
            {
                this.vsFileChangeEx = (IVsFileChangeEx)this.GetService(typeof(SVsFileChangeEx));
            }
            if (this.vsFileChangeEx == null)
            {
                return VSConstants.E_UNEXPECTED;
            }

            if (fStart)
            {
                if (this.vsFileChangeCookie == VSConstants.VSCOOKIE_NIL)
                {
                    hr = this.vsFileChangeEx.AdviseFileChange(pszFileName, (uint)(_VSFILECHANGEFLAGS.VSFILECHG_Attr | _VSFILECHANGEFLAGS.VSFILECHG_Time | _VSFILECHANGEFLAGS.VSFILECHG_Size), this, out this.vsFileChangeCookie);
                    // A NIL cookie after advising means the watch was not set up, so the caller
                    // gets E_FAIL whatever AdviseFileChange returned.
                    if (this.vsFileChangeCookie == VSConstants.VSCOOKIE_NIL)
                    {
                        return VSConstants.E_FAIL;
                    }
                }
            }
            else
            {
                if (this.vsFileChangeCookie != VSConstants.VSCOOKIE_NIL)
                {
                    hr = this.vsFileChangeEx.UnadviseFileChange(this.vsFileChangeCookie);
                    this.vsFileChangeCookie = VSConstants.VSCOOKIE_NIL;
                }
            }
            return hr;
        }

        /// <summary>
        /// SuspendFileChangeNotification
        /// </summary>
        /// <param name="pszFileName"></param>
        /// <param name="fSuspend"></param>
        /// <returns></returns>
        private int SuspendFileChangeNotification(string pszFileName, int fSuspend)
        {
            // A nonzero fSuspend tells the service to ignore the notifications of the current
            // cookie. A zero fSuspend first syncs the file, so the pane's own write is absorbed
            // before watching resumes.
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "\t **** Inside SuspendFileChangeNotification ****"));
            if (this.vsFileChangeEx == null)
            {
                this.vsFileChangeEx = (IVsFileChangeEx)this.GetService(typeof(SVsFileChangeEx));
            }
            if (this.vsFileChangeEx == null)
            {
                return VSConstants.E_UNEXPECTED;
            }

            //if we are not going to ignore changes then make sure that the file is in sync
            if (fSuspend == 0)
            {
                int hr = this.vsFileChangeEx.SyncFile(pszFileName);
                // Only an exact E_FAIL from SyncFile stops the method before watching resumes.
                // Other results go on to IgnoreFile.
                if (hr == VSConstants.E_FAIL)
                {
                    return hr;
                }
            }

            return this.vsFileChangeEx.IgnoreFile(this.vsFileChangeCookie, null, fSuspend);
        }

        #endregion

        #region IVsFileBackup Members
        /// <summary>
        /// Only records that the backup is current. IsBackupFileObsolete then reports 0 until an
        /// edit, a read-only change or SetReadOnly marks it obsolete again.
        /// </summary>
        int IVsFileBackup.BackupFile(string pszBackupFileName)
        {
            try
            {
                this.backupObsolete = false;
            }
            catch (ArgumentException)
            {
                return VSConstants.E_FAIL;
            }
            catch (IOException)
            {
                return VSConstants.E_FAIL;
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Converts the flag to the 1 or 0 the shell expects.
        /// </summary>
        int IVsFileBackup.IsBackupFileObsolete(out int pbObsolete)
        {
            if (this.backupObsolete)
            {
                pbObsolete = 1;
            }
            else
            {
                pbObsolete = 0;
            }

            return VSConstants.S_OK;
        }
        #endregion

        #region IVsToolboxUser Members
        /// <summary>
        /// Accepts only data objects carrying a format named after the full name of the toolbox
        /// item type. S_FALSE tells the toolbox the item does not apply to this editor.
        /// </summary>
        public int IsSupported(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            Microsoft.VisualStudio.Shell.OleDataObject oleDO = new Microsoft.VisualStudio.Shell.OleDataObject(pDO);
            if (oleDO.GetDataPresent("TorriMex.iBolt.ToolBox.iBToolboxItemData"))
                return VSConstants.S_OK;
            else
                return VSConstants.S_FALSE;
        }

        /// <summary>
        /// Returns S_OK without taking any action for the picked item.
        /// </summary>
        public int ItemPicked(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            return VSConstants.S_OK;
        }
        #endregion

        #region HelperFunctions
        /// <summary>
        /// Stores the flag on the node and sets the frame's editor caption. The caption is a
        /// resource string when the file is read-only and empty otherwise, which clears it. The
        /// backup is marked obsolete either way.
        /// </summary>
        private void SetReadOnly(bool _isFileReadOnly)
        {
            flowNode.isReadOnly = _isFileReadOnly;
            IVsWindowFrame windowFrame = (IVsWindowFrame)this.GetService(typeof(SVsWindowFrame));
            string windowCaption = "";
            if (_isFileReadOnly)
            {
                windowCaption = this.GetResourceString("@100");
            }
            ErrorHandler.ThrowOnFailure(windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_EditorCaption, windowCaption));
            this.backupObsolete = true;
        }
        /// <summary>
        /// Disables the timer first so the prompt appears once per scheduled change. The file name
        /// is shown as the title. When no UI shell is available the result stays 0, so nothing is
        /// reloaded. Clearing fileChangedTimerSet afterwards lets the next disk change schedule a
        /// new prompt.
        /// </summary>
        private void OnFileChangeEvent(object sender, EventArgs e)
        {
            FileChangeTrigger.Enabled = false;
            // Cheat and allow them to reload
            string dialogMessage = this.GetResourceString("@101");
            IVsUIShell uiShell = (IVsUIShell)this.GetService(typeof(SVsUIShell));
            int result = 0;
            Guid messageButtonClick;
            messageButtonClick = Guid.Empty;
            if (uiShell != null)
            {
                ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(
                    0,
                    ref messageButtonClick,
                    this.fileName,
                    dialogMessage,
                    null,
                    0,
                    OLEMSGBUTTON.OLEMSGBUTTON_YESNOCANCEL,
                    OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST,
                    OLEMSGICON.OLEMSGICON_QUERY,
                    0,
                    out result));
            }

            if (result == 6)    //6 = Yes button
            {
                ErrorHandler.ThrowOnFailure(((IVsPersistDocData)this).ReloadDocData(0));
            }
            this.fileChangedTimerSet = false;
        }

        /// <summary>
        /// Loads the named string from this package's resources, keyed by the package's type GUID.
        /// It throws when the resource manager is missing or the load fails, so callers get either
        /// a string or an exception.
        /// </summary>
        internal string GetResourceString(string resourceName)
        {
            string resourceValue;
            IVsResourceManager resourceManager = (IVsResourceManager)this.GetService(typeof(SVsResourceManager));
            if (resourceManager == null)
            {
                throw new InvalidOperationException("Could not get SVsResourceManager service. Make sure the package is Sited before calling this method");
            }
            Guid packageGuid = this.myPackage.GetType().GUID;
            int hr = resourceManager.LoadResourceString(ref packageGuid, -1, resourceName, out resourceValue);
            ErrorHandler.ThrowOnFailure(hr);
            return resourceValue;
        }

        /// <summary>
        /// Asks the query-edit service about the one file. It returns true only when the call
        /// succeeds and the result is QER_EditOK. A refusal, a failed call, a missing service or a
        /// nested call all give false, and the guard flag is reset in the finally block.
        /// </summary>
        private bool CanEditFile()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "\t**** CanEditFile called ****"));
            if (this.isCheckoutStatus == true)
            {
                return false;
            }
            try
            {
                this.isCheckoutStatus = true;

                string[] files = { this.fileName };
                IVsQueryEditQuerySave2 queryEditQuerySave = (IVsQueryEditQuerySave2)this.GetService(typeof(SVsQueryEditQuerySave));

                if (queryEditQuerySave != null)
                {
                    uint result;
                    uint outFlags;
                    int hr = queryEditQuerySave.QueryEditFiles(
                        0,
                        1,
                        files, null,
                        null,
                        out result,
                        out outFlags);

                    if (ErrorHandler.Succeeded(hr) &&
                       result == (uint)tagVSQueryEditResult.QER_EditOK)
                    {
                        return true;
                    }
                }
            }
            finally
            {
                this.isCheckoutStatus = false;
            }
            return false;
        }
        /// <summary>
        /// Called when editor data is changed
        /// Marks editor as dirty
        /// </summary>
        /// <returns>True if file was not checked out as a result of call</returns>
        private bool OnEditorDataChanged()
        {
            // Only the first change after loading or saving does any work. A second edit while
            // dirty returns false without asking source control. A refused check-out returns true,
            // which tells the caller that the edit was not allowed.
            if (!this.isLoading && !this.isDirty)
            {
                bool result = CanEditFile();
                if (result == false)
                {
                    return true;
                }

                this.isDirty = true;

                // Republishes the selection so the Properties window rereads values such as
                // DataChanged, which now reports true.
                ITrackSelection trackSel = this.TrackSelection;
                if (trackSel != null)
                {
                    trackSel.OnSelectChange(this.selContainer);
                }

                this.backupObsolete = true;

            }
            return false;
        }

        /// <summary>
        /// On GotFocus Event handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">EventArgs</param>
        private void OnGotFocus(object sender, EventArgs e)
        {
            // Recreates the status bar timer if Dispose cleared it, then starts it so the status
            // bar is updated on its next tick rather than inside the focus event.
            if (this.FNFStatusbarTrigger == null)
            {
                this.FNFStatusbarTrigger = new System.Windows.Forms.Timer();
            }
            this.FileChangeTrigger.Interval = 1000;
            this.FNFStatusbarTrigger.Tick += new EventHandler(this.OnSetStatusBar);
            this.FNFStatusbarTrigger.Start();
        }

        /// <summary>
        /// On Set Status Bar mode and position
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">EventArgs</param>
        private void OnSetStatusBar(object sender, EventArgs e)
        {
            // Stops the timer before updating, so each start of the timer leads to a single
            // update.
            this.FNFStatusbarTrigger.Stop();
            ErrorHandler.ThrowOnFailure(((IVsStatusbarUser)this).SetInfo());
        }

        /// <summary>
        /// Set the status bar selection mode and the location of the cursor
        /// </summary>
        /// <returns>A Microsoft.VisualStudio.Shell.Interop.VSConstants value</returns>
        int IVsStatusbarUser.SetInfo()
        {
            // Both setters always run. The result is E_FAIL if either one returns anything other
            // than S_OK.
            int resultMode = this.SetStatusBarSelectionMode();
            int resultPosition = this.SetStatusBarPosition();

            if (resultMode != VSConstants.S_OK || resultPosition != VSConstants.S_OK)
            {
                return VSConstants.E_FAIL;
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Method perfomed whenever a keyboard event occurs on the IDE
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">KeyEventArgs</param>
        private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        /// Set the status bar selection mode to reflect the current selection mode.
        private int SetStatusBarSelectionMode()
        {
            // Returns E_FAIL when the status bar service is missing. Otherwise it passes mode 0,
            // boxed by reference, and returns the status bar's own result.
            IVsStatusbar statusbar = this.GetService(typeof(SVsStatusbar)) as IVsStatusbar;
            if (statusbar == null)
            {
                return VSConstants.E_FAIL;
            }
            object mode = 0;
            return statusbar.SetSelMode(ref mode);

        }

        /// <summary>
        /// Set the status bar's current caret position
        /// </summary>
        private int SetStatusBarPosition()
        {
            // Only checks that the status bar service exists. It returns S_OK when it does and
            // E_FAIL when it does not.
            IVsStatusbar statusbar = this.GetService(typeof(SVsStatusbar)) as IVsStatusbar;
            if (statusbar == null)
            {
                return VSConstants.E_FAIL;
            }
            return VSConstants.S_OK;
        }
        #endregion
        /// <summary>
        /// Always hands back null.
        /// </summary>
        private void GetInitialSearchString(out Object pvar)
        {
            pvar = null;
        }

        #region IExtensibleObject Members
        /// <summary>
        /// A null or empty name, or "Document" in any casing, stores the parent site so Dispose can
        /// notify it later. Any other name returns without storing it. The automation object handed
        /// back is null in every case.
        /// </summary>
        void IExtensibleObject.GetAutomationObject(string name, IExtensibleObjectSite parent, out object automationObject)
        {
            automationObject = null;
            if (!string.IsNullOrEmpty(name) && !name.Equals("Document", StringComparison.CurrentCultureIgnoreCase))
                return;
            this.extensibleObjectSite = parent;
        }
        #endregion

        #region IPersistFileFormat Members

        int IPersistFileFormat.SaveCompleted(string pszFilename)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Reports the current name with format index 0, matching the single format in
        /// GetFormatList.
        /// </summary>
        int IPersistFileFormat.GetCurFile(out string ppszFilename, out uint pnFormatIndex)
        {
            pnFormatIndex = 0;
            ppszFilename = fileName;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Only format 0 is accepted. A new document starts clean.
        /// </summary>
        int IPersistFileFormat.InitNew(uint nFormatIndex)
        {
            if (nFormatIndex != fileFormat)
            {
                return VSConstants.E_INVALIDARG;
            }

            isDirty = false;

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Forwards to the OLE IPersist implementation, so both interfaces report the same class
        /// id.
        /// </summary>
        int IPersistFileFormat.GetClassID(out Guid pClassID)
        {
            ErrorHandler.ThrowOnFailure(((Microsoft.VisualStudio.OLE.Interop.IPersist)this).GetClassID(out pClassID));
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Reports an empty class id together with E_NOTIMPL.
        /// </summary>
        int Microsoft.VisualStudio.OLE.Interop.IPersist.GetClassID(out Guid pClassID)
        {
            pClassID = Guid.Empty;
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// With ".flw" this builds "My Editor (*.flw)\n*.flw\n\n": a description, a filter, and a
        /// closing pair of separators.
        /// </summary>
        int IPersistFileFormat.GetFormatList(out string ppszFormatList)
        {
            char vbNullChar = '\n';
            string formatList = string.Format(CultureInfo.InvariantCulture, "My Editor (*{0}){1}*{0}{1}{1}", fileExtension, vbNullChar);
            ppszFormatList = formatList;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// A null name gives E_INVALIDARG. isLoading is set for the whole method and reset in the
        /// finally block, even when a failure is returned or an exception is thrown. The pane
        /// becomes read-only when either the file attribute or fReadOnly says so.
        /// </summary>
        int IPersistFileFormat.Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            if (pszFilename == null)
            {
                return VSConstants.E_INVALIDARG;
            }

            this.isLoading = true;
            int hr = VSConstants.S_OK;
            try
            {
                // Set the wait cursor
                IVsUIShell vsUIShell = (IVsUIShell)GetService(typeof(SVsUIShell));
                if (vsUIShell != null)
                {
                    // The wait cursor result is stored in hr but does not affect what the method
                    // returns.
                    hr = vsUIShell.SetWaitCursor();
                }

                isDirty = false;
                // Throws when the file does not exist. The exception propagates after the finally
                // block resets isLoading.
                FileAttributes fileattribs = File.GetAttributes(pszFilename);
                int attributes = (int)fileattribs & (int)FileAttributes.ReadOnly;
                if (attributes == 0 && fReadOnly == 0)
                {
                    SetReadOnly(false);
                }
                else
                {
                    SetReadOnly(true);
                }

                ITrackSelection trackSel = this.TrackSelection;
                if (trackSel != null)
                {
                    // A failure here is returned directly and skips the file watch setup below.
                    hr = trackSel.OnSelectChange(this.selContainer);
                    if (ErrorHandler.Failed(hr))
                    {
                        return hr;
                    }
                }

                //Track document changes if the document name has changed
                if (string.IsNullOrEmpty(fileName) || String.Compare(fileName, pszFilename, true, CultureInfo.CurrentCulture) != 0)
                {
                    this.fileName = pszFilename;
                    // Setup to monitor changes to the file
                    this.SetFileChangeNotification(pszFilename, true);
                    this.NotifyDocChanged();
                }
                else if (this.vsFileChangeEx == null)
                {
                    // The constructor already stored the name of the file first loaded, so its
                    // changes are tracked from here, as the repository editor pane does.
                    this.SetFileChangeNotification(pszFilename, true);
                }
            }
            finally
            {
                this.isLoading = false;
            }

            return VSConstants.S_OK;
        }

        int IPersistFileFormat.IsDirty(out int pfIsDirty)
        {
            // Converts the flag to the 1 or 0 the shell expects.
            if (isDirty)
            {
                pfIsDirty = 1;
            }
            else
            {
                pfIsDirty = 0;
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The write is skipped when nothing is dirty. When pszFilename is null or equal to the
        /// current name, this is a plain save: fRemember is forced on and file watching is
        /// suspended around the write, so the pane's own write does not raise the reload prompt.
        /// A new name (Save As or Save Copy As) also gets the flow written to it.
        /// The comparison here is ordinal and case-sensitive, unlike the case-insensitive checks in
        /// Load and FilesChanged.
        /// </summary>
        int IPersistFileFormat.Save(string pszFilename, int fRemember, uint nFormatIndex)
        {
            int hr = VSConstants.S_OK;
            bool isRaptorFile = false;
            // Given null or the current name, this is a plain save. A different name such as
            // "Copy.flw" keeps the caller's fRemember value, so Save Copy As leaves the pane on
            // its old name.
            if (pszFilename == null || pszFilename == fileName)
            {
                fRemember = 1;
                isRaptorFile = true;
            }

            // Watching is paused before the node writes, so the pane's own write is not reported
            // back as an outside change.
            if (isRaptorFile)
                SuspendFileChangeNotification(pszFilename, 1);

            try
            {
                if (isDirty)
                {
                    // The node performs the actual write of the flow changes.
                    FlowNode.SaveFlowChanges();
                }
                // A different target name gets the node's flow data written to that file as XML.
                if (!isRaptorFile)
                    TorriMex.iBolt.Utility.iBUtility.ToXml(FlowNode.FlowDataObj, pszFilename, false);
            }
            catch (ArgumentException)
            {
                // Only argument and IO errors become E_FAIL. Any other exception propagates after
                // the finally block has resumed watching.
                hr = VSConstants.E_FAIL;
            }
            catch (IOException)
            {
                hr = VSConstants.E_FAIL;
            }
            finally
            {
                // Watching resumes through SuspendFileChangeNotification, which first syncs the
                // file so the pane's own write is absorbed.
                if (isRaptorFile)
                    SuspendFileChangeNotification(pszFilename, 0);
            }

            // A failed write returns before the dirty flag or the file name changes.
            if (VSConstants.E_FAIL == hr)
                return hr;

            // Save name of RAPTOR file
            if (fRemember != 0)
            {
                // The old watch is removed before the new one is added, because
                // SetFileChangeNotification only advises when no cookie is held. Only then does
                // fileName move to the new name.
                if (pszFilename != null && !fileName.Equals(pszFilename) == true)
                {
                    this.SetFileChangeNotification(fileName, false);
                    this.SetFileChangeNotification(pszFilename, true);
                    fileName = pszFilename;
                }
                // A remembered save clears both the dirty flag and the read-only caption.
                isDirty = false;
                SetReadOnly(false);
            }
            ITrackSelection trackSel = this.TrackSelection;
            if (trackSel != null)
            {
                // The method's result becomes whatever the selection service returns. When no
                // tracking service exists, it is the earlier S_OK.
                hr = trackSel.OnSelectChange(this.selContainer);
            }
            // We successfully saved our backup file
            this.backupObsolete = false;

            return hr;
        }


        #endregion

        #region IOleCommandTarget Members
        /// <summary>
        /// Reports every command as handled, returning S_OK without doing anything.
        /// </summary>
        int Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            return VSConstants.S_OK;
        }
        int Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, Microsoft.VisualStudio.OLE.Interop.OLECMD[] prgCmds, IntPtr pCmdText)
        {
            // Only the first entry of prgCmds is inspected. In the standard command group, cut,
            // copy, paste, redo and undo get the enabled and supported flags added. Every other
            // command is left unchanged, and S_OK is returned in all cases.
            if (pguidCmdGroup == Constants.GUID_VSStandardCommandSet97)
            {
                switch (prgCmds[0].cmdID)
                {
                    case (uint)VSConstants.VSStd97CmdID.Cut:
                    case (uint)VSConstants.VSStd97CmdID.Copy:
                    case (uint)VSConstants.VSStd97CmdID.Paste:
                    case (uint)VSConstants.VSStd97CmdID.Redo:
                    case (uint)VSConstants.VSStd97CmdID.Undo:
                        prgCmds[0].cmdf |= (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_ENABLED | (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDF.OLECMDF_SUPPORTED;
                        return VSConstants.S_OK;
                }
            }
            return VSConstants.S_OK;

        }

        #endregion

        #region IVariable Members

        public void Variable_Change(Guid var, RepositoryType _varEnum, Enum verField, object mySelf, object myParent)
        {
        }

        public void Variable_Delete(Guid var)
        {
        }

        #endregion

        #region IUds Members

        public void UDS_Change(Guid uds, Enum udsField, object mySelf)
        {
        }

        public void UDS_Delete(Guid uds)
        {
        }

        #endregion IUds Members

        /// <summary>
        /// Records the step's properties in the node's change list at most once; the Contains check
        /// prevents duplicates. RollbackRefreshDis later walks this list to restore names.
        /// </summary>
        public void ChangesListAdd(iBStep currStep)
        {
            List<iBStepProperties> list = flowNode.StepsChangeList;
            if (!list.Contains(currStep.StepProperties))
                list.Add(currStep.StepProperties);
        }

        /// <summary>
        /// True only while OnClose is rolling back unsaved changes.
        /// </summary>
        public bool isEditorPaneClosing()
        {
            return this.closing;
        }

        /// <summary>
        /// Rollback changes when we close the flow editor pane without saving
        /// </summary>
        private void RollbackChanges()
        {
            // Rolling back consists only of restoring step names.
            RollbackRefreshDis();
        }

        /// <summary>
        /// rollback name changes
        /// </summary>
        private void RollbackRefreshDis()
        {
            // When the model has no original step list, or an empty one, every changed step gets
            // an empty name. Otherwise each step takes the name of the original with the same ID.
            // For example, changed steps with IDs 1 and 5 and an original list holding only ID 1
            // named "Start" end up named "Start" and "".
            bool addON = ((editorData.OrgListStepProp != null) &&
                                (editorData.OrgListStepProp.Count > 0)) ? false : true;

            foreach (iBStepProperties _obj in flowNode.StepsChangeList)
            {
                iBStepProperties orgstep = null;
                if (!addON)
                {
                    var query = from _QObj in editorData.OrgListStepProp
                                where _QObj.ID == _obj.ID
                                select _QObj;
                    if ((query != null) && (query.Count() > 0))
                        orgstep = query.First<iBStepProperties>();
                }

                if (addON || orgstep == null)
                    _obj.Name = String.Empty;
                else
                    _obj.Name = orgstep.Name;
            }

            // Clearing the list means a later close does not roll back the same steps again.
            flowNode.StepsChangeList.Clear();
        }

        /// <summary>
        /// Returns the same provider exposed by the DataProvider property.
        /// </summary>
        public object GetDataProvider()
        {
            return DataProvider;
        }

        /// <summary>
        /// For the FlowProperties location, a tool window is looked up through DTE by its fixed
        /// GUID and activated. Every other location is passed on to the editor control.
        /// </summary>
        public void MoveTo(test.NavigateArgs args) {
            NavigationLocation loc = args.NaviLocation;
            if ( loc == NavigationLocation.FlowProperties ) {
                EnvDTE.DTE dTE = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
                EnvDTE.Window iBwindow = dTE.Windows.Item("{EEFA5220-E298-11D0-8F78-00A0C9110057}");
                iBwindow.Activate();
            }
            else
                editorControl.MoveTo(args);
        }

        private void MoveToFlowProperties()
        {
            // Republishes the current selection to the Properties window.
            UpdateSelection();
        }



        #region Internal Classes

        /// <summary>
        /// Placed in the first selection by PrivateInit, so the Properties window shows just the
        /// file name and dirty flag. Both values are read live from the pane on every access.
        /// </summary>
        private class iBEditorProperties
        {
            iBFlowEditorPane editor;

            public iBEditorProperties(iBFlowEditorPane Editor)
            {
                editor = Editor;
            }

            public string FileName
            {
                get { return editor.FileName; }

            }

            public bool DataChanged
            {
                get { return editor.DataChanged; }
            }
        }

        #endregion Internal Classes


    }
}
