using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Classes;
using TorriMex.Common;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// This class implements the WindowPane for the repository
    /// editor. It exposes the IVS interfaces. COM is specified as being used to provide remoting support.
    /// The service provider provides the IVs interfaces, which are effectively a service in VS. For example, the UIShell service 
    /// is queried to display a message to the user.
    /// </summary>
    [ComSourceInterfaces(typeof(IVsTextViewEvents))]                              
    [ComVisible(true)]
    public sealed class iBRepositoryEditorPane : WindowPane,
                                        IVsPersistDocData,
                                        IVsFileChangeEvents,
                                        IVsDocDataFileChangeControl,
                                        IVsFileBackup,
                                        IVsStatusbarUser,
                                        EnvDTE.IExtensibleObject,
                                        IVsToolboxUser,
                                        IPersistFileFormat,
                                        Microsoft.VisualStudio.OLE.Interop.IPersist
    {

        #region Constants, Fields, Properties, Constructors

        /// <summary>
        /// This is the only format index InitNew accepts and GetCurFile reports.
        /// </summary>
        private const uint MyFormat = 0;                                        // The format we support
        /// <summary>
        /// The constructor overwrites this. It is appended to file names that lack it and used in
        /// the format list.
        /// </summary>
        private string MyExtension = ".ibr";                                    // Private extension set in the constructor
        private RepositoryType repositoryEnumValue;

        private Package myPackage;                                              // A (strongly typed) reference to the package that created this pane
        private string fileName = string.Empty;                                 // The name of the file displayed in this window pane
        private bool isDirty;                                                   // True if the contents of file has been modified
        private bool loading;                                                   // True if the file is currently being loaded
        private bool closing;                                                   // True if the editor pane is currently being closed
        private bool gettingCheckoutStatus;                                     // Used to know whether the editor is getting checkout status
                                                                                // from the QueryEditQuerySave service, to avoid the editor
                                                                                // putting up ui while doing so. If this is the case, the editor
                                                                                // will not be marked its contents dirty

        private SelectionContainer selContainer;                                // selection container
        private ITrackSelection trackSel;                                       // the track seleciton object from VS
        public  CommonDataProvider DataProvider { get; set; }
        private IVsFileChangeEx vsFileChangeEx;                                 // the file change service from VS
        private System.Windows.Forms.Timer FileChangeTrigger = new System.Windows.Forms.Timer();
                                                                                // Timer used to reload the file after it changed on disk
        private System.Windows.Forms.Timer FNFStatusbarTrigger = new System.Windows.Forms.Timer();
                                                                                // Timer to update the statusbar after Editor Lost & Gained focus
        private bool fileChangedTimerSet;                                       // Determines if the timer for file change monitoring has been set
        /// <summary>
        /// FilesChanged ignores all notifications while this count is above 0.
        /// </summary>
        private int ignoreFileChangeLevel;                                      // Monitors the ignore level of the file. Ignoring a file causes
                                                                                // subsequent ignores and unignores
        private bool backupObsolete = true;
        /// <summary>
        /// A value of 0 means no active subscription. SetFileChangeNotification relies on this to
        /// avoid advising twice and to unadvise only once.
        /// </summary>
        private uint vsFileChangeCookie;                                        // Cookie used in File Change Monitoring                                        
        private EnvDTE.IExtensibleObjectSite extensibleObjectSite;              // Object to support extensibility through extender and extender provider
        ArrayList textSpanArray = new ArrayList();
        IRepositoryType iRepositoryType = null;                                 // handle to the repository type which created the iBRepositoryEditorPane
        #endregion
        #region Constructors

        /// <summary>
        /// Standard constructor for the editor.
        /// </summary>
        public iBRepositoryEditorPane(Package package, IRepositoryType iRepoType, string fileExt, string fileName)
            : base(null)
        {
            this.MyExtension = fileExt;
            this.fileName = fileName;
            this.iRepositoryType = iRepoType;
            // PrivateInit reads iRepositoryType and package, so the three assignments above must
            // come first.
            this.PrivateInit(package);

        }

        #endregion

        #region WindowPane Overridden methods

        public object myParentNode
        {
            get
            {
                return null;
            }
        }

        public RepositoryType RepositoryEnumValue
        {
            get
            {
                return repositoryEnumValue;
            }
        }

        /// <summary>
        /// A single object is wrapped in a one-item list, so it becomes both the only selectable
        /// and the only selected object.
        /// </summary>
        void  editorControl_itemSelected(object obj)
        {
            ArrayList list = new ArrayList();
            list.Add(obj);
            this.SelectList(list);            
        }


        //if package window is closed, liberate all resources given to it.
        protected override void OnClose()
        {
            // The pane is unregistered before the rollback below. regiterRemove is called with
            // this pane.
            iBProjectNode.regiterRemove(this);            
            if (this.isDirty)
            {
                // closing is true only while unsaved changes are rolled back. isEditorPaneClosing
                // reports it to code that reacts to the rollback.
                this.closing = true;
                RollbackChanges();                
                this.closing = false;
            }

            base.OnClose();
            
        }

        /// <summary>
        /// updates the selection to which this editor pane belongs.
        /// </summary>
        public void UpdateSelection()
        {
            ITrackSelection ts = this.TrackSelection;
            if (ts != null)
            {                
                ts.OnSelectChange((ISelectionContainer)this.selContainer);
            }
        }
        /// <summary>
        /// forms a selectable list of items in this selection container
        /// </summary>
        /// <param name="list">the objects that are selectable in this selection container</param>
        public void SelectList(ArrayList list)
        {
            // The container is created on first use. Selectable and selected get the same list, so
            // everything offered is also selected.
            if (this.selContainer == null)
            {
                this.selContainer = new SelectionContainer(true, false);
            }
            this.selContainer.SelectableObjects = list;
            this.selContainer.SelectedObjects = list;
            this.UpdateSelection();
        }

        protected override void OnCreate()
        {
            ArrayList list = new ArrayList();
            list.Add(this);
            // This replaces the EditorProperties selection built in PrivateInit. From here on, the
            // Properties window is given the pane itself.
            SelectList(list);
        }

        #endregion

        #region PrivateInit method

        /// <summary>
        /// Called from the constructor. This function sets up the control of the window pane
        /// </summary>
        private void PrivateInit(Package package)
        {
            // Save out reference to the package that owns this pane
            this.myPackage = package;

            // Intialize our flags
            this.loading = false;
            this.gettingCheckoutStatus = false;
            this.trackSel = null;

            // This is a static setting, so it applies to every Windows Forms control in the
            // process, not only to this pane.
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            // Create our track selection container
            ArrayList list = new ArrayList();
            EditorProperties editorProperties = new EditorProperties(this);
            list.Add(editorProperties);
            this.selContainer = new SelectionContainer(true, false);
            this.selContainer.SelectableObjects = list;
            this.selContainer.SelectedObjects = list;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(iBRepositoryEditorPane));

            // The view control must be a GenricRepositoryControl, or the cast throws. A null
            // control skips the event wiring and leaves Content null.
            GenricRepositoryControl usrControl = (GenricRepositoryControl)(this.iRepositoryType.ListDataProvider.GetViewControl());
            DataProvider = iRepositoryType.ListDataProvider.dataProvider;
            if (usrControl != null)
            {
                // DataChanged is the only path that marks this pane dirty.
                usrControl.DataChanged += new DataChangedInView(usrControl_OnDataChanged);
                usrControl.UpdateChangesList += new GenricRepositoryControl.UpdateChangesListEventHandler(usrControl_onUpdateChangesList);
                usrControl.GetEditorPane += new GenricRepositoryControl.getMyEditorPaneEventHandler(usrControl_GetEditorPane); 
            }
            // Save and RollbackChanges later cast Content back to GenricRepositoryControl, so it
            // must stay that type.
            this.Content = usrControl;            

            // Set up the commands supported by the edit pane
            this.setupCommands();
        }


        object usrControl_GetEditorPane()
        {
            return this;
        }

        private void usrControl_onUpdateChangesList(object currObj)
        {
            this.ChangesListAdd(currObj);
        }

        #endregion

        #region Public members

        /// <summary>
        /// Gets the file name this pane is currently showing
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
        }

        /// <summary>
        /// Checks to see if the data in the editor has been modified since it was last saved
        /// </summary>
        public bool DataChanged
        {
            get
            {
                return isDirty;
            }
        }

        

        #endregion
        #region Properties

        /// <summary>
        /// Gets the ITrackSelection interface for the IDE. ITrackSelection is used to track
        /// changes to the current selection and to broadcast selection changes to other simple
        /// selection consumers.
        /// The interface is obtained by calling GetService on the ServiceProvider for the 
        /// ITrackSelection interface, and is cached for future calls.
        /// </summary>
        private ITrackSelection TrackSelection
        {
            get
            {
                // Only a non-null service is cached. A null result is looked up again on the next
                // access.
                if (this.trackSel == null)
                    this.trackSel = (ITrackSelection)this.GetService(typeof(ITrackSelection));
                return this.trackSel;
            }
        }
        #endregion

        #region Overridden Dispose methods

        /// <summary>
        /// This method is used to free resources and detach from events we've hooked into
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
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

                    // Unadvising here stops the shell from calling FilesChanged on a disposed
                    // pane.
                    this.SetFileChangeNotification(null, false);

                    if (FileChangeTrigger != null)
                    {
                        FileChangeTrigger.Dispose();
                        FileChangeTrigger = null;
                    }

                    // Let go of the reference we've hold on the extensibility services
                    if (extensibleObjectSite != null)
                    {
                        // The automation site is told the object is going away, and its reference
                        // is dropped.
                        extensibleObjectSite.NotifyDelete(this);
                        extensibleObjectSite = null;
                    }

                    GC.SuppressFinalize(this);
                }
            }
            finally
            {
                // base.Dispose runs in finally, so it runs even if any of the cleanup above
                // throws.
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Notifications

        /// <summary>
        /// This method notifies whoever cares that a source file has been changed
        /// </summary>
        private void NotifyDocChanged()
        {
            // Make sure we are initialized
            if (this.fileName.Length == 0)
                return;

            // Get a reference to the RDT
            IVsRunningDocumentTable rdt = (IVsRunningDocumentTable)this.GetService(typeof(SVsRunningDocumentTable));
            Debug.Assert(rdt != null, " Could not get running document table from the services exposed by this editor pane");

            // Lock the document
            uint cookie;
            IVsHierarchy hierarchy;
            uint itemid;
            IntPtr docData;
            // A read lock is needed to obtain the document's cookie. The call throws if the file
            // is not registered in the running document table.
            int hr = rdt.FindAndLockDocument((uint)_VSRDTFLAGS.RDT_ReadLock, this.fileName, out hierarchy, out itemid, out docData, out cookie);
            ErrorHandler.ThrowOnFailure(hr);

            // Send the notification
            hr = rdt.NotifyDocumentChanged(cookie, (uint)(__VSRDTATTRIB.RDTA_MkDocument));

            // Unlock the document. Note that we explicitly ignore the return code
            // (we use the NotifyDocumentChanged return code)
            ErrorHandler.ThrowOnFailure(rdt.UnlockDocument((uint)_VSRDTFLAGS.RDT_ReadLock, cookie));

            // Now check if NotifyDocChanged failed
            ErrorHandler.ThrowOnFailure(hr);
        }
        #endregion

        #region Selection related code

        /// <summary>
        /// This event handler will update the IVsWindowFrame interface of the shell with 
        /// the proper selection container.
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">Empty event args</param>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Update the status bar
            this.SetStatusBarPosition();

            // The simple container only provides the selected objects, so just forward it to the
            // track selection service
            ITrackSelection ts = this.TrackSelection;
            if (ts != null)
            {
                // Unlike UpdateSelection, a failing result here throws.
                ErrorHandler.ThrowOnFailure(ts.OnSelectChange((ISelectionContainer)this.selContainer));
            }
        }
        #endregion

        #region Command setup

        private void setupCommands()
        {
            IMenuCommandService menuCmdSvc = this.GetService(typeof(IMenuCommandService)) as IMenuCommandService;
            if (menuCmdSvc != null)
            {
                addCommand(menuCmdSvc, VSConstants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.MultiLevelUndo,
                    new EventHandler(this.onUndo), new EventHandler(this.onQueryUndo));

                addCommand(menuCmdSvc, VSConstants.GUID_VSStandardCommandSet97, (int)VSConstants.VSStd97CmdID.MultiLevelRedo,
                    new EventHandler(this.onRedo), new EventHandler(this.onQueryRedo));
            }
        }

        /// <summary>
        /// Helper function used to wire up a command to the shell
        /// </summary>
        /// <param name="mcs">The menu command service</param>
        /// <param name="menuGroup">A GUID representing the menu group of the command</param>
        /// <param name="cmdID">The command ID of the command</param>
        /// <param name="commandEvent">An EventHandler which will be called whenever the command is invoked</param>
        /// <param name="queryEvent">An EventHandler which will be called whenever we want to query the status of the command.
        /// If null, no EventHandler will be added.</param>
        private static void addCommand(IMenuCommandService mcs, Guid menuGroup, int cmdID, EventHandler commandEvent, EventHandler queryEvent)
        {
            // Create the OleMenuCommand from the menu group, command ID, and command event
            CommandID toolwndCommandID = new CommandID(menuGroup, cmdID);
            OleMenuCommand command = new OleMenuCommand(commandEvent, toolwndCommandID);

            // Hook the queryStatus event if there is one
            if (queryEvent != null)
                command.BeforeQueryStatus += queryEvent;

            // Add the command using the IMenuCommandService interface
            mcs.AddCommand(command);
        }
        #endregion

        #region Commands 

        /// <summary>
        /// This function is called when Edit.SelectAll command is executed
        /// </summary>
        private void onSelectAll(object sender, System.EventArgs e)
        {            
        }

        /// <summary>
        /// This function is a global QueryStatus handler for the Edit.PasteNextTBXCBItem command.
        /// </summary>
        private void onQueryPasteNextTBXCBItem(object sender, System.EventArgs e)
        {
            // Get the toolbox clipboard cycler from the global service
            IVsToolboxClipboardCycler cycler = this.GetService(typeof(SVsToolbox)) as IVsToolboxClipboardCycler;
            int pfAvailable;

            // Check to see if the clipboard ring has anything in it
            ErrorHandler.ThrowOnFailure(cycler.AreDataObjectsAvailable(this, out pfAvailable));

            // The command should only be visible when there is something 
            // in the clipboard ring.
            OleMenuCommand cmd = (OleMenuCommand)sender;
            // The command is enabled only while the toolbox clipboard ring holds at least one
            // item.
            cmd.Enabled = (pfAvailable > 0);
        }

        /// <summary>
        /// This function is a global QueryStatus handler for the Edit.Undo command.
        /// </summary>
        private void onQueryUndo(object sender, System.EventArgs e)
        {
            OleMenuCommand cmd = (OleMenuCommand)sender;
            cmd.Enabled = true;
        }

        /// <summary>
        /// This function is called when Edit.Undo command is executed
        /// </summary>
        private void onUndo(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// This function is a global QueryStatus handler for the Edit.Redo command.
        /// </summary>
        private void onQueryRedo(object sender, System.EventArgs e)
        {
            OleMenuCommand cmd = (OleMenuCommand)sender;
            cmd.Enabled = true;
        }

        /// <summary>
        /// This function is called when Edit.Redo command is executed
        /// </summary>
        private void onRedo(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region IVsPersistDocData Members

        /// <summary>
        /// Accesses the dirty flag for the document, indicating whether the document has been modified
        /// since it was last made persistent by a call to Save.
        /// </summary>
        int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
        {
            // Both dirty queries read the same isDirty flag, so the shell always gets one answer.
            return ((IPersistFileFormat)this).IsDirty(out pfDirty);
        }

        /// <summary>
        /// Called by COM or when a file is saved through the shell
        /// Here to satisfy interface for IPersistFileFormat support and use by our own editor
        /// </summary>
        /// <param name="dwSave"></param>
        /// <param name="pbstrMkDocumentNew"></param>
        /// <param name="pfSaveCanceled"></param>
        /// <returns></returns>
        int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            pbstrMkDocumentNew = null;
            pfSaveCanceled = 0;
            int hr = 0;
            switch (dwSave)
            {
                case VSSAVEFLAGS.VSSAVE_Save:
                    // Request permission from the QueryEditQuerySave service if we are saving over
                    // our existing file

                    IVsQueryEditQuerySave2 queryEditQuerySave = (IVsQueryEditQuerySave2)this.GetService(typeof(SVsQueryEditQuerySave));

                    // Call QueryEditFiles
                    uint result;
                    // With flags 0, the query service may prompt or check the file out before it
                    // answers.
                    hr = queryEditQuerySave.QuerySaveFile(
                                    this.fileName, // full path to the file(s)
                                    0,         // flags
                                    null,      // file attributes
                                    out result);  // result of the checkout
                    if (ErrorHandler.Failed(hr))
                        return hr;

                    switch ((tagVSQuerySaveResult)result)
                    {
                        case tagVSQuerySaveResult.QSR_NoSave_Cancel:
                            // Don't save the file, return cancel flag
                            pfSaveCanceled = ~0;
                            break;

                        case tagVSQuerySaveResult.QSR_SaveOK:
                            // Call the shell to do the save for us
                            IVsUIShell Uishell = (IVsUIShell)this.GetService(typeof(SVsUIShell));
                            // The shell's SaveDocDataToFile calls back into
                            // IPersistFileFormat.Save on this pane, which is where the control
                            // actually writes.
                            hr = Uishell.SaveDocDataToFile(dwSave, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                            if (ErrorHandler.Failed(hr))
                                return hr;
                            break;

                        case tagVSQuerySaveResult.QSR_ForceSaveAs:
                        case tagVSQuerySaveResult.QSR_NoSave_Continue:

                            // Call the shell to do the save for us
                            IVsUIShell uiShell = (IVsUIShell)this.GetService(typeof(SVsUIShell));
                            // For QSR_ForceSaveAs and QSR_NoSave_Continue, the save is turned into
                            // Save As with the current name offered as the default.
                            hr = uiShell.SaveDocDataToFile(VSSAVEFLAGS.VSSAVE_SaveAs, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                            if (ErrorHandler.Failed(hr))
                                return hr;
                            break;

                        default:
                            // An unlisted query result throws instead of returning an HRESULT to
                            // the shell.
                            throw new NotSupportedException("Unsupported result from QEQS");
                    }
                    break;

                case VSSAVEFLAGS.VSSAVE_SaveAs:
                    iBMessageBox.ErrorMessage("SaveAs is not applicable for iBolt");
                    // Append the default extension
                    if (0 != string.Compare(this.MyExtension, Path.GetExtension(fileName), true, CultureInfo.CurrentCulture))
                        fileName += this.MyExtension;

                    // Call the shell to do the save for us
                    IVsUIShell uiShell1 = (IVsUIShell)this.GetService(typeof(SVsUIShell));
                    hr = uiShell1.SaveDocDataToFile(dwSave, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                    if (ErrorHandler.Failed(hr))
                        return hr;
                    break;

                case VSSAVEFLAGS.VSSAVE_SilentSave:
                    // When this flags i passed from Visual Studio then we are getting command from 
                    // Visual Studio to save file without asking the user for new location.

                    // Append the default extension
                    if (0 != string.Compare(this.MyExtension, Path.GetExtension(fileName), true, CultureInfo.CurrentCulture))
                        fileName += this.MyExtension;

                    // Call the shell to do the save for us
                    IVsUIShell uiShell2 = (IVsUIShell)this.GetService(typeof(SVsUIShell));
                    // SilentSave is passed to the shell as a plain Save, so the stored name is
                    // used with no prompt. The extension check just above is case-insensitive:
                    // with ".ibr", "Vars" becomes "Vars.ibr" and "Vars.IBR" stays as it is. The
                    // change is kept in fileName, not only for this call.
                    hr = uiShell2.SaveDocDataToFile(VSSAVEFLAGS.VSSAVE_Save, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                    if (ErrorHandler.Failed(hr))
                        return hr;


                    break;

                case VSSAVEFLAGS.VSSAVE_SaveCopyAs:
                    break;

                default:
                    // Any save flag not listed above throws.
                    throw new ArgumentException("Unsupported Save flag");
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Loads the file contents
        /// </summary>
        /// <param name="pszMkDocument">The full path of the file to load</param>
        /// <returns>S_OK if the function succeeds</returns>
        int IVsPersistDocData.LoadDocData(string pszMkDocument)
        {
            // The load uses mode 0 and is not read-only. Read-only state comes only from the
            // file's attributes.
            return ((IPersistFileFormat)this).Load(pszMkDocument, 0, 0);
        }

        /// <summary>
        /// Sets the initial path for untitled documents.
        /// Note that we do not support untitled documents.
        /// </summary>
        /// <param name="pszDocDataPath">The path for the document</param>
        /// <returns>S_OK</returns>
        int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Returns the Guid of our editor
        /// </summary>
        /// <param name="pClassID">The GUID</param>
        /// <returns></returns>
        int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
        {
            pClassID = Guid.Empty;
            // This is the same GUID that IPersist.GetClassID returns. Keep the two in step.
            pClassID = iBGuids.guidRepositoryEditorFactory;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Closes the document data. Nothing to release here.
        /// </summary>
        /// <returns></returns>
        int IVsPersistDocData.Close()
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Determines whether the contents of the document can be reloaded from disk
        /// </summary>
        /// <param name="pfReloadable">This value is set to 1 if the contents can be reloaded from disk</param>
        /// <returns>S_OK</returns>
        int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
        {
            // We tell the shell that we can reload
            pfReloadable = 1;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Renames the physical file of the persistence object
        /// </summary>
        /// <param name="grfAttribs">The file attributes. Ignored by our editor</param>
        /// <param name="pHierNew">A reference to the object hierarchy. Ignored by our editor</param>
        /// <param name="itemidNew">The item id of the document. Ignored by our editor</param>
        /// <param name="pszMkDocumentNew">The new document name. Ignored by our editor</param>
        /// <returns></returns>
        int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            // do nothing and pretend we succeeded
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Reloads a document
        /// </summary>
        /// <param name="grfFlags">Flags that determine options for reloading</param>
        /// <returns>S_OK if the function succeeds</returns>
        int IVsPersistDocData.ReloadDocData(uint grfFlags)
        {
            // The items are read again from the file before Load clears the dirty flag. grfFlags
            // is passed to Load as grfMode, which Load does not use. A reload with an unchanged
            // name keeps the existing file change subscription.
            ((GenricRepositoryControl)this.Content).Reload(this.fileName);
            return ((IPersistFileFormat)this).Load(this.fileName, grfFlags, 0);
        }

        /// <summary>
        /// called by the shell to register the document data object that controls a document window while the document window is open.
        /// So, there is no need to call RDT_RegisterDocData from our documentManager
        /// </summary>
        /// <param name="docCookie">The cookie under which the document in the Running Document Table (RDT) is registered</param>
        /// <param name="pHierNew">A reference to the hierarchy object</param>
        /// <param name="itemidNew">The document id</param>
        /// <returns>S_OK if function was successful</returns>
        int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            return VSConstants.S_OK;
        }

        #endregion

        int IVsFileChangeEvents.FilesChanged(uint cChanges, string[] rgpszFile, uint[] rggrfChange)
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "\t**** Inside FilesChanged ****"));
            // An empty or null batch is rejected with E_INVALIDARG.
            if (0 == cChanges || null == rgpszFile || null == rggrfChange)
                return VSConstants.E_INVALIDARG;

            // It is likely we got this event because we called AdviseFileChange.
            // If we are within an IgnoreFileChanges block, we can ignore this notification
            if (0 != this.ignoreFileChangeLevel)
                return VSConstants.S_OK;

            // Only entries matching the pane's file name, compared case-insensitively, are
            // handled. Other names in the batch are skipped.
            for (uint i = 0; i < cChanges; i++)
            {
                // Check the filename
                if (!String.IsNullOrEmpty(rgpszFile[i]) && (0 == string.Compare(rgpszFile[i], this.fileName, true, CultureInfo.CurrentCulture)))
                {
                    // If this is an attribute change, then toggle the read only status of our file
                    if (0 != (rggrfChange[i] & (uint)(_VSFILECHANGEFLAGS.VSFILECHG_Attr)))
                    {
                        // File.GetAttributes throws if the file no longer exists when the
                        // attribute notification arrives.
                        FileAttributes attrs = File.GetAttributes(this.fileName);

                        // Check if READONLY attribute is changed
                        int attrset = (int)attrs & (int)(FileAttributes.ReadOnly);

                        // Update the read only indicator
                        SetReadOnly(!(attrset == 0));
                    }

                    // If this is a file change, and we are not already doing a reload
                    if ((0 != (rggrfChange[i] & (uint)(_VSFILECHANGEFLAGS.VSFILECHG_Size | _VSFILECHANGEFLAGS.VSFILECHG_Time))) && (!this.fileChangedTimerSet))
                    {
                        // set a timer to reset the file
                        // use a timer because the FilesChanged event can fire in the midst of a save operation
                        // (especially over the network) and we don't want the reload to happen while the file is 
                        // still being saved

                        FileChangeTrigger = new System.Windows.Forms.Timer();
                        this.fileChangedTimerSet = true;
                        // After a one-second delay the user is asked once. Because
                        // fileChangedTimerSet is already true, further size or time changes within
                        // that wait do not start another prompt.
                        FileChangeTrigger.Interval = 1000;
                        FileChangeTrigger.Tick += new EventHandler(OnFileChangeEvent);
                        FileChangeTrigger.Enabled = true;
                    }
                }
            }
            return VSConstants.S_OK;
        }
        int IVsFileChangeEvents.DirectoryChanged(string pszDirectory)
        {
            return VSConstants.S_OK;
        }
        int IVsDocDataFileChangeControl.IgnoreFileChanges(int fIgnore)
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "\t **** Inside IgnoreFileChanges ****"));
            // Calls can nest. Each nonzero call adds one level, and FilesChanged drops every
            // notification while the level is above 0.
            if (0 != fIgnore)
            {
                // Note that it is possible for IgnoreFileChanges to be called reentrantly, so we keep track of
                // the level to know when to turn On.
                ++this.ignoreFileChangeLevel;
            }
            else
            {
                // We need to always unignore the file
                if (this.ignoreFileChangeLevel > 0)
                    --this.ignoreFileChangeLevel;

                // Attribute changes that arrived while ignoring were dropped. The read-only
                // indicator is re-read from disk on every unignore to catch them.
                FileAttributes attrs = File.GetAttributes(this.fileName);

                // Check if READONLY attribute is changed
                int attrset = (int)attrs & (int)(FileAttributes.ReadOnly);

                // Set the file to be read only if attributres are set
                SetReadOnly(!(attrset == 0));
            }
            return VSConstants.S_OK;
        }
        private int SetFileChangeNotification(string pszFileName, bool fStart)
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "\t **** Inside SetFileChangeNotification ****"));

            // E_FAIL is also returned when nothing is done. That happens on a start while a cookie
            // is already active, or on a stop with no active cookie. For example, a second start
            // returns E_FAIL even though the first subscription is still in place.
            int hr = VSConstants.E_FAIL;

            // Get a reference to the FileChange service if not already cached
            if (null == this.vsFileChangeEx)
                this.vsFileChangeEx = (IVsFileChangeEx)this.GetService(typeof(SVsFileChangeEx));
            if (null == this.vsFileChangeEx)
            {
                return VSConstants.E_UNEXPECTED;
            }
            if (fStart)
            {
                // Setup file change notifications.
                // This method is called multiple times throughout the document's lifetime
                // so ensure that we don't unadvise a previous file change cookies if one is 
                // currently active
                if (0 == this.vsFileChangeCookie)
                {
                    hr = this.vsFileChangeEx.AdviseFileChange(pszFileName,
                        (uint)(_VSFILECHANGEFLAGS.VSFILECHG_Time | _VSFILECHANGEFLAGS.VSFILECHG_Size | _VSFILECHANGEFLAGS.VSFILECHG_Attr),
                        this,
                        out vsFileChangeCookie);

                    // Success is judged by the cookie, not by hr. A cookie of 0 means no
                    // subscription exists.
                    if (0 == this.vsFileChangeCookie)
                    {
                        return VSConstants.E_FAIL;
                    }
                }
            }
            else
            {
                // Clear file change notifications
                if (0 != this.vsFileChangeCookie)
                {
                    hr = this.vsFileChangeEx.UnadviseFileChange(this.vsFileChangeCookie);
                    // The cookie is reset so a later start advises again.
                    this.vsFileChangeCookie = 0;
                }
            }

            return hr;
        }
        private int SuspendFileChangeNotification(string pszFileName, int fSuspend)
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "\t **** Inside SuspendFileChangeNotification ****"));
            // Get a reference to the FileChange service if not already cached
            if (null == this.vsFileChangeEx)
                this.vsFileChangeEx = (IVsFileChangeEx)this.GetService(typeof(SVsFileChangeEx));
            if (null == this.vsFileChangeEx)
            {
                return VSConstants.E_UNEXPECTED;
            }


            // Suspend/Resume the file change notifications
            // If you are about to make changes to a file, call with fSuspend = 1 to suspend notifications.
            // Make sure to call the method again with fSuspend = 0 to resume notifications after changes are made
            if ((0 == fSuspend))
            {
                // The user may have changed the file externally
                if (VSConstants.E_FAIL == this.vsFileChangeEx.SyncFile(pszFileName))
                    return VSConstants.E_FAIL;
            }

            // IgnoreFile is used to ignore multiple changes to the same file.
            return this.vsFileChangeEx.IgnoreFile(this.vsFileChangeCookie, null, fSuspend);
        }

        #region IVsFileBackup Members

        /// <summary>
        /// Ask the editor to back up the file to a temporary location
        /// </summary>
        /// <param name="pszBackupFileName"></param>
        /// <returns></returns>
        int IVsFileBackup.BackupFile(string pszBackupFileName)
        {
            try
            {
                //Set backup status
                backupObsolete = false;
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
        /// Is the backup file obselete?
        /// </summary>
        /// <param name="pbObsolete">If the value is TRUE, the file is obsolete;</param>
        /// <returns></returns>
        int IVsFileBackup.IsBackupFileObsolete(out int pbObsolete)
        {

            // The backup is obsolete at start, after any SetReadOnly call and after the first data
            // change. It is current again only after BackupFile or Save.
            if (backupObsolete)
                pbObsolete = 1;
            else
                pbObsolete = 0;
            return VSConstants.S_OK;
        }

        #endregion

        #region IVsToolboxUser

        public int IsSupported(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            return 1;
        }
        public int ItemPicked(Microsoft.VisualStudio.OLE.Interop.IDataObject pDO)
        {
            return 0; // S_OK
        }

        #endregion

        #region Helper Functions
        /// <summary>
        /// For a read only file, display a read only indicator in the window caption area.
        /// </summary>
        /// <param name="_isFileReadOnly"></param>
        private void SetReadOnly(bool _isFileReadOnly)
        {

            // Get a reference to the WindowFrame
            IVsWindowFrame windowFrame = (IVsWindowFrame)this.GetService(typeof(SVsWindowFrame));
            // Determine the caption to be displayed for a read only file
            string resourceString = "";
            // An empty caption clears the read-only indicator.
            if (_isFileReadOnly)
                resourceString = this.GetResourceString("@100");

            // Set the editor caption
            ErrorHandler.ThrowOnFailure(windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_EditorCaption, resourceString));

            //Set backup status
            backupObsolete = true;
        }

        private void OnFileChangeEvent(object sender, EventArgs e)
        {
            // The timer is disabled first, so it fires only once.
            FileChangeTrigger.Enabled = false;
            string _filechangedMessage = "Test Change";

            IVsUIShell uiShell = (IVsUIShell)this.GetService(typeof(SVsUIShell));
            int result = 0;
            Guid clsid = Guid.Empty;

            if (null != uiShell)
            {
                ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(
                           0,                   // Flags (choose one from MSGBOXEX_FLAGS)
                           ref clsid,           // Dummy variable (This is typically used for generating unique IDs)
                           this.fileName,       // Message Text
                           _filechangedMessage, // Caption
                           null,                // Help file
                           0,                   // Help context
                           OLEMSGBUTTON.OLEMSGBUTTON_YESNOCANCEL,    // Sets the buttons on the Message Box.
                           OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, // Set the default button
                           OLEMSGICON.OLEMSGICON_QUERY,        // Set the the icon on the message box.
                           0,                   // controls the visibility of this message box (set this to 0/false)
                           out result));        // result of the message box  
            }


            if (6 == result) //If Yes, reload the document
            {
                // Reloading goes through ReloadDocData, which runs Load with the current file
                // name. Any other answer, or a missing UI shell, keeps the current contents.
                ErrorHandler.ThrowOnFailure(((IVsPersistDocData)this).ReloadDocData(0));
            }

            // The flag is cleared only after the prompt is answered, so changes made while the
            // message box is open do not queue a second prompt.
            fileChangedTimerSet = false;
        }


        /// <summary>
        /// This function returns a localized string to use as file state indicators 
        /// </summary>
        /// <param name="resourceName">Name of the resource. This should correspond to the value
        /// name defined in the .ctmenu resource file</param>
        /// <returns></returns>
        internal string GetResourceString(string resourceName)
        {
            string resourceValue;
            IVsResourceManager resourceManager = (IVsResourceManager)this.GetService(typeof(SVsResourceManager));

            if (resourceManager == null)
            {
                // The resource manager is a shell service, so the pane must be sited before this
                // is called.
                throw new InvalidOperationException("Could not get SVsResourceManager service. Make sure the package is Sited before calling this method");
            }
            // The package type's GUID selects the package whose resources hold the string.
            Guid packageGuid = this.myPackage.GetType().GUID;
            int hr = resourceManager.LoadResourceString(ref packageGuid, -1, resourceName, out resourceValue);
            ErrorHandler.ThrowOnFailure(hr);
            return resourceValue;
        }

        private bool CanEditFile()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "\t**** CanEditFile called ****"));

            // This method is called when the data changes. We want to know the file 
            // is editable right away before marking it dirty.
            // If we didn't allow reentrency in this method, we would always return false for CanEditFile when reloading.
            if (this.gettingCheckoutStatus)
                return false;
            try
            {
                this.gettingCheckoutStatus = true;

                // The query service is taken from the global factory, not from this pane's service
                // provider.
                IVsQueryEditQuerySave2 queryEditQuerySave = (IVsQueryEditQuerySave2)iBGlobalFactory.getGlobalService(typeof(SVsQueryEditQuerySave));

                string[] files = { this.fileName };

                // Call QueryEditFiles
                uint result, outFlags;
                int hr = queryEditQuerySave.QueryEditFiles(
                                    0,          // Flags
                                    1,          // Number of elements in the array
                                    files,      // Files to edit
                                    null,       // Input flags (shouldn't be used)
                                    null,       // Input array of VSQEQS_FILE_ATTRIBUTE_DATA
                                    out result, // Result of the checkout
                                    out outFlags);      // Additional flags
                // Only QER_EditOK allows editing. A failed HRESULT and every other result, such as
                // a cancelled checkout, give false.
                if (ErrorHandler.Succeeded(hr) && (uint)tagVSQueryEditResult.QER_EditOK == result)
                    return true;
            }
            finally
            {
                // The guard is reset in finally, so an exception from the query service cannot
                // leave every later call returning false.
                this.gettingCheckoutStatus = false;
            }
            return false;
        }
        private void usrControl_OnDataChanged(object sender, EventArgs e)
        {
            {
                // Only the first change after a clean state does any work. Changes raised while
                // Load runs are ignored. Once the pane is dirty, later changes skip the checkout
                // query. If CanEditFile refuses, isDirty stays false, so the next change asks
                // again.
                if (!loading && !isDirty)
                {

                    // The file must be editable, through checkout or source control, before the
                    // pane is marked dirty. Otherwise the shell would track unsaved changes to a
                    // file that cannot be written.
                    if (!CanEditFile())
                        return;
                    // We should mark the file dirty              
                    isDirty = true;

                    // Notify shell for property changes
                    ITrackSelection ts = this.TrackSelection;
                    if (ts != null)
                    {
                        // The selection is refreshed so the Properties window re-reads
                        // DataChanged.
                        ts.OnSelectChange((ISelectionContainer)this.selContainer);
                    }
                    backupObsolete = true;
                }
            }
        }

        private void OnGotFocus(object sender, EventArgs e)
        {
            if (FNFStatusbarTrigger == null)
            {
                FNFStatusbarTrigger = new System.Windows.Forms.Timer();
            }
            FileChangeTrigger.Interval = 1000;
            FNFStatusbarTrigger.Tick += new EventHandler(this.OnSetStatusBar);
            FNFStatusbarTrigger.Start();            
        }
        private void OnSetStatusBar(object sender, EventArgs e)
        {
            // The timer is stopped first, so the status bar is set once per start.
            FNFStatusbarTrigger.Stop();
            ErrorHandler.ThrowOnFailure(((IVsStatusbarUser)this).SetInfo());
        }
        int IVsStatusbarUser.SetInfo()
        {
            // Register Selection mode panel
            int hr = SetStatusBarSelectionMode();
            // Register Cursor position pannel
            int hr2 = SetStatusBarPosition();

            // return the error from either one of the calls     
            if ((hr != 0) || (hr2 != 0))
                return VSConstants.E_FAIL;
            else
                return VSConstants.S_OK;
        }

        private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }


        #endregion
        #region StatusBar Handling
        private int SetStatusBarSelectionMode()
        {
            IVsStatusbar sb = this.GetService(typeof(SVsStatusbar)) as IVsStatusbar;
            if (sb == null)
                return VSConstants.E_FAIL;

            object mode = 0;
            return sb.SetSelMode(ref mode);
        }

        private int SetStatusBarPosition()
        {

            IVsStatusbar sb = this.GetService(typeof(SVsStatusbar)) as IVsStatusbar;

            if (sb == null)
                return VSConstants.E_FAIL;

            return VSConstants.S_OK;
        }
        #endregion
        #region providing extensibility services

        private void GetInitialSearchString(out object pvar)
        {
            pvar = null;
        }

        void EnvDTE.IExtensibleObject.GetAutomationObject(string Name, EnvDTE.IExtensibleObjectSite pParent, out object ppDisp)
        {
            // Initialize output parameter
            ppDisp = null;

            // We currently only support treatment of the Editor of the document as an extensible object
            if (!string.IsNullOrEmpty(Name) && !Name.Equals("Document", StringComparison.CurrentCultureIgnoreCase))
                return;

            // Save away the extensibility services
            extensibleObjectSite = pParent;

        }
        #endregion

        #region IPersistFileFormat Members
        /// <summary>
        /// Has nothing to do
        /// </summary>
        /// <param name="pszFilename"></param>
        /// <returns></returns>
        int IPersistFileFormat.SaveCompleted(string pszFilename)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Gets the current opened file
        /// </summary>
        /// <param name="ppszFilename"></param>
        /// <param name="pnFormatIndex"></param>
        /// <returns></returns>
        int IPersistFileFormat.GetCurFile(out string ppszFilename, out uint pnFormatIndex)
        {
            pnFormatIndex = 0;
            ppszFilename = this.fileName;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Everytime a new document is open
        /// </summary>
        /// <param name="nFormatIndex"></param>
        /// <returns></returns>
        int IPersistFileFormat.InitNew(uint nFormatIndex)
        {
            // Only format index 0 is accepted, which matches the index GetCurFile reports.
            if (nFormatIndex != MyFormat)
            {
                return VSConstants.E_INVALIDARG;
            }

            // A new document starts clean.
            this.isDirty = false;            

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Returns the classid of this editor
        /// </summary>
        /// <param name="pClassID"></param>
        /// <returns></returns>
        int IPersistFileFormat.GetClassID(out Guid pClassID)
        {
            // This delegates to IPersist, so both interfaces return the same class ID.
            ErrorHandler.ThrowOnFailure(((Microsoft.VisualStudio.OLE.Interop.IPersist)this).GetClassID(out pClassID));
            return VSConstants.S_OK;
        }
        int Microsoft.VisualStudio.OLE.Interop.IPersist.GetClassID(out Guid pClassID)
        {
            pClassID = iBGuids.guidRepositoryEditorFactory;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Returns a list of filters for open and save dialogs.
        /// Which is displayed as the "File of types" item.
        /// </summary>
        /// <param name="ppszFormatList"></param>
        /// <returns></returns>
        int IPersistFileFormat.GetFormatList(out string ppszFormatList)
        {
            char nullChar = (char)'\n';
            // With ".ibr" as the extension, this gives "My Editor (*.ibr)\n*.ibr\n\n".
            string format = string.Format(CultureInfo.InvariantCulture, "My Editor (*{0}){1}*{0}{1}{1}", this.MyExtension, nullChar);
            ppszFormatList = format;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Opens the file specified and loads it in the current editor
        /// </summary>
        /// <param name="pszFilename">File name to load</param>
        /// <param name="grfMode">Open Mode</param>
        /// <param name="fReadOnly">Read only flag</param> 
        /// <returns></returns>
        int IPersistFileFormat.Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            // A null name is rejected before loading is set.
            if (pszFilename == null)
            {
                return VSConstants.E_INVALIDARG;
            }

            int hr = VSConstants.S_OK;

            // While loading is true, DataChanged events from the control are ignored and cannot
            // mark the pane dirty. It is cleared in finally, so an early return or an exception
            // cannot leave it set.
            this.loading = true;

            try
            {
                // Set wait cursor
                IVsUIShell uiShell = (IVsUIShell)this.GetService(typeof(SVsUIShell));
                if (null != uiShell)
                    hr = uiShell.SetWaitCursor();

                // Load does not read repository content itself. It clears the dirty flag,
                // refreshes the read-only indicator and the selection, and sets up file change
                // notifications.
                this.isDirty = false;

                // Do the following only if file exists
                FileAttributes attrs;
                bool fileIsOnDisk;
                // The repository type must also be a FileNode. The as-cast gives null otherwise,
                // and the call throws.
                if ((this.iRepositoryType as Microsoft.VisualStudio.Project.FileNode).IsFileOnDisk(pszFilename))
                    fileIsOnDisk = true;
                else
                    fileIsOnDisk = false;

                int attrset;
                // A file that is not on disk is treated as writable. The pane is read-only if the
                // ReadOnly attribute is set or fReadOnly is nonzero.
                if (fileIsOnDisk)
                {
                    attrs = File.GetAttributes(pszFilename);
                    attrset = (int)attrs & (int)(FileAttributes.ReadOnly);
                }
                else
                    attrset = 0;

                // Check if READONLY attribute is not set or if file is NOT read-only
                if ((0 == attrset) && (0 == fReadOnly))
                    SetReadOnly(false);
                else
                    SetReadOnly(true);

                // Update the selection.
                ITrackSelection ts = this.TrackSelection;
                if (ts != null)
                {
                    hr = ts.OnSelectChange((ISelectionContainer)this.selContainer);
                    // Returning here skips the file name and notification setup. The finally block
                    // still clears loading.
                    if (ErrorHandler.Failed(hr))
                        return hr;
                }

                // Store the new filename
                if (string.IsNullOrEmpty(this.fileName) || (0 != string.Compare(this.fileName, pszFilename, true, CultureInfo.CurrentCulture)))
                {
                    // fileName must be stored before NotifyDocChanged, which looks the document up
                    // in the running document table by this.fileName.
                    this.fileName = pszFilename;

                    // Since we are associating the file to this editor we need to set up filechange notifications
                    SetFileChangeNotification(pszFilename, true);

                    // Notify the shell that the doc was changed
                    NotifyDocChanged();
                }
                else if (null == this.vsFileChangeEx)
                {
                    // Resetup file change notifications. Note that after an "Open With"
                    // we will also need to call AdviseFileChange since we are passing
                    // through here and the file name has not changed.
                    SetFileChangeNotification(this.fileName, true);
                }
            }
            finally
            {
                // Clear the boolean
                this.loading = false;
            }
            // S_OK is returned even when SetWaitCursor failed, because its hr is not checked.
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Used to determine if the file has changed since the last save
        /// </summary>
        /// <param name="pfIsDirty"></param>
        /// <returns></returns>
        int IPersistFileFormat.IsDirty(out int pfIsDirty)
        {
            pfIsDirty = (isDirty) ? 1 : 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Saves the current opened file, possibly under a different name
        /// </summary>
        /// <param name="pszFilename"></param>
        /// <param name="fRemember"></param>
        /// <param name="nFormatIndex"></param>
        /// <returns></returns>
        int IPersistFileFormat.Save(string pszFilename, int fRemember, uint nFormatIndex)
        {
            int hr = VSConstants.S_OK;

            // Reentrency guard
            bool isSameFile = false;

            // if pszFilename is null or equals the current file name
            // then use the file name already set in the 
            // this.fileName member
            if ((null == pszFilename) || (this.fileName == pszFilename))
            {
                fRemember = 1;
                isSameFile = true;
            }

            // If we are saving over the same file, we should suspend file change notifications
            if (isSameFile)
            {
                // The pane's own write must not come back through FilesChanged as an external
                // change. That would start the reload timer and prompt the user about their own
                // save.
                SuspendFileChangeNotification(pszFilename, 1);
            }

            try
            {
                GenricRepositoryControl repoCntrl;
                // The control writes only when the pane is dirty. A save of a clean pane writes
                // nothing but still runs the bookkeeping below.
                if (isDirty)
                {
                    repoCntrl = (GenricRepositoryControl)this.Content;
                    repoCntrl.Save();
                }
                // The control writes the repository's own file; a new name gets a copy of the data.
                if (!isSameFile)
                    ((GenricRepositoryControl)this.Content).SaveCopy(pszFilename);
            }
            catch (System.ArgumentException)
            {
                // Only ArgumentException and IOException become a failing HRESULT. Any other
                // exception leaves this method after the finally block has resumed notifications.
                hr = VSConstants.E_FAIL;
            }
            catch (IOException)
            {
                hr = VSConstants.E_FAIL;
            }
            finally
            {
                if (isSameFile)
                {
                    // Notifications are resumed in finally, so they come back even when the
                    // control's Save throws something other than the two exceptions caught above.
                    SuspendFileChangeNotification(pszFilename, 0);
                }
            }

            // Stop if the save failed
            if (VSConstants.E_FAIL == hr)
            {
                return hr;
            }

            // Now that we have successfully saved clear the dirty state
            if (fRemember != 0)
            {


                // If the file name changed, update storage and notify the shell

                if ((null != pszFilename) && (!this.fileName.Equals(pszFilename)))
                {
                    // Unregister the old filename from FileChangeEvents and register the new one
                    SetFileChangeNotification(this.fileName, false);
                    SetFileChangeNotification(pszFilename, true);
                    // fileName is updated only after the subscriptions move, because the unadvise
                    // above is called with the old name.
                    this.fileName = pszFilename;
                }

                // clear dirty flag
                this.isDirty = false;

                // clear the read only indicator
                SetReadOnly(false);
            }
            // Update the selection.
            ITrackSelection ts = this.TrackSelection;
            if (ts != null)
            {
                // hr now holds the selection update's result, not the save result.
                hr = ts.OnSelectChange((ISelectionContainer)this.selContainer);
            }

            // This comes after SetReadOnly, which marks the backup obsolete, so a completed save
            // always ends with the backup reported as current.
            backupObsolete = false;

            return hr;
        }

        #endregion

        #region RollBack controller



        private void RollbackChanges()
        {
            // Content must be the GenricRepositoryControl set in PrivateInit, otherwise the cast
            // throws.
            GenricRepositoryControl mrRepo = (GenricRepositoryControl)this.Content;
            mrRepo.RollBack();            
        }

        private void RollbackRefreshDis(object _changesList, object _originalList)
        {
            bool newObj = _originalList == null ? true : false;
            switch (this.repositoryEnumValue)
            {
                case RepositoryType.ContextVariable:
                case RepositoryType.GlobalVariable:
                case RepositoryType.FlowVariables:
                    foreach (VariableRepositoryItem _obj in (List<VariableRepositoryItem>)_changesList)
                    {
                        VariableRepositoryItem _origItem = null;
                        if (!newObj)
                        {
                            if (((List<VariableRepositoryItem>)_originalList).Count > 0)
                            { 
                                var _originalItem = ((List<VariableRepositoryItem>)_originalList).Where(_QObj => _QObj.GUID == _obj.GUID);
                                if (_originalItem != null && _originalItem.Count() > 0)
                                    _origItem = _originalItem.First();
                            }
                        }
                        if (newObj || _origItem == null)
                        {
                            _obj.Name = string.Empty;
                        }
                        else
                        {
                            _obj.Name = _origItem.Name;
                            _obj.DataType = _origItem.DataType;
                            _obj.UDSTypeGUID = _origItem.UDSTypeGUID;
                            _obj.DefaultValue = _origItem.DefaultValue;                        

                            _obj.Description = _origItem.Description;
                            _obj.IsDeleted = _origItem.IsDeleted;
                        }
                    }
                        ((List<VariableRepositoryItem>)_changesList).Clear();
                    break;
                case RepositoryType.ODS:
                    foreach (ODSRepositoryItem _obj in (List<ODSRepositoryItem>)_changesList)
                    {
                        ODSRepositoryItem _origItem = null;
                        if (!newObj)
                        {
                            if (((List<ODSRepositoryItem>)_originalList).Count > 0)
                            {
                                var _originalItem = ((List<ODSRepositoryItem>)_originalList).Where(_QObj => _QObj.GUID == _obj.GUID);
                                if (_originalItem != null && _originalItem.Count() > 0)
                                    _origItem = _originalItem.First();
                            }
                        }
                        if (newObj || _origItem == null)
                        {
                            _obj.Name = string.Empty;
                        }
                        else
                        {
                            _obj.Name = _origItem.Name;
                            _obj.Description = _origItem.Description;
                            _obj.GlobalLocal = _origItem.GlobalLocal;
                        }
                    }
                        ((List<ODSRepositoryItem>)_changesList).Clear();
                    break;
                case RepositoryType.PSS:
                    foreach (PSSRepositoryItem _obj in (List<PSSRepositoryItem>)_changesList)
                    {
                        PSSRepositoryItem _origItem = null;
                        if (!newObj)
                        {
                            if (((List<PSSRepositoryItem>)_originalList).Count > 0)
                            {
                                var _originalItem = ((List<PSSRepositoryItem>)_originalList).Where(_QObj => _QObj.GUID == _obj.GUID);
                                if (_originalItem != null && _originalItem.Count() > 0)
                                    _origItem = _originalItem.First();
                            };
                        }
                        if (newObj || _origItem == null)
                        {
                            _obj.Name = string.Empty;
                        }
                        else
                        {
                            _obj.Name = _origItem.Name;
                            _obj.Description = _origItem.Description;
                        }
                    }
                        ((List<PSSRepositoryItem>)_changesList).Clear();
                    break;
                case RepositoryType.Converter:
                    foreach (ConverterRepositoryItem _obj in (List<ConverterRepositoryItem>)_changesList)
                    {
                        ConverterRepositoryItem _origItem = null;
                        if (!newObj)
                        {
                            if (((List<ConverterRepositoryItem>)_originalList).Count > 0)
                            {
                                var _originalItem = ((List<ConverterRepositoryItem>)_originalList).Where(_QObj => _QObj.GUID == _obj.GUID);
                                if (_originalItem != null && _originalItem.Count() > 0)
                                    _origItem = _originalItem.First();
                            }
                        }
                        if (newObj || _origItem == null)
                        {
                            _obj.Name = string.Empty;
                        }
                        else
                        {
                            _obj.Name = _origItem.Name;
                            _obj.Description = _origItem.Description;
                            _obj.Delimiter = _origItem.Delimiter;
                            _obj.FilePath = _origItem.FilePath;
                            _obj.IsDynamic = _origItem.IsDynamic;
                        }
                    }
                        ((List<ConverterRepositoryItem>)_changesList).Clear();
                        break;
                case RepositoryType.XMLDataType:
                    foreach (XMLDataTypesRepositoryItem _obj in (List<XMLDataTypesRepositoryItem>)_changesList)
                    {
                        XMLDataTypesRepositoryItem _origItem = null;
                        if (!newObj)
                        {
                            if (((List<XMLDataTypesRepositoryItem>)_originalList).Count > 0)
                            {
                                var _originalItem = ((List<XMLDataTypesRepositoryItem>)_originalList).Where(_QObj => _QObj.GUID == _obj.GUID);
                                if (_originalItem != null && _originalItem.Count() > 0)
                                    _origItem = _originalItem.First();
                            }
                        }
                        if (newObj || _origItem == null)
                        {
                            _obj.Name = string.Empty;
                        }
                        else
                        {
                            _obj.Name = _origItem.Name;
                            _obj.IBXMLType = _origItem.IBXMLType;
                        }
                    }
                        ((List<XMLDataTypesRepositoryItem>)_changesList).Clear();

                        break;
                case RepositoryType.UDS:
                    foreach (UDSRepositoryItem _obj in (List<UDSRepositoryItem>)_changesList)
                    {
                        UDSRepositoryItem _origItem = null;
                        if (!newObj)
                        {
                            if (((List<UDSRepositoryItem>)_originalList).Count > 0)
                            {
                                var _originalItem = ((List<UDSRepositoryItem>)_originalList).Where(_QObj => _QObj.GUID == _obj.GUID);
                                if (_originalItem != null && _originalItem.Count() > 0)
                                    _origItem = _originalItem.First();
                            }
                        }
                        if (newObj || _origItem == null)
                        {
                            _obj.Name = string.Empty;
                            foreach (UDSRepositoryField _uds in _obj.UDSFieldList)
                            {
                                _uds.Name = string.Empty;
                            }
                        }
                        else
                        {
                            _obj.Name = _origItem.Name;
                            _obj.Description = _origItem.Description;
                        }
                    }
                        ((List<UDSRepositoryItem>)_changesList).Clear();
                        break;
                default:
                    break;
            };
        }

        public void ChangesListAdd(object currObj)
        {
        }
        #endregion
        /// <summary>
        /// This is true only while OnClose is rolling back unsaved changes.
        /// </summary>
        public bool isEditorPaneClosing()
        {
            return this.closing;
        }

        #region EditorProperties Class

        /// <summary>
        /// This class provides selection properties to the shell for the
        /// Properties Explorer. When an instance of this class is part of the selection lst
        /// the Properties Manager will query this class for the properties it should display
        /// </summary>
        private class EditorProperties
        {
            /// <summary>
            /// The properties read the editor live, so they always show its current file name and
            /// dirty state.
            /// </summary>
            private iBRepositoryEditorPane editor;

            /// <summary>
            /// Constructor for the class sets the field values
            /// </summary>
            /// <param name="Editor"></param>
            public EditorProperties(iBRepositoryEditorPane Editor)
            {
                this.editor = Editor;
            }


            public string FileName
            {
                get
                {
                    return this.editor.FileName;
                }
            }

            public bool DataChanged
            {
                get
                {
                    return this.editor.DataChanged;
                }
            }




        }

        #endregion

    }
}
