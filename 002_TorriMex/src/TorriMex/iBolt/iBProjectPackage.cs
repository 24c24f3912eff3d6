/*
 * Registers the extension's project system with the shell and wires up its menu commands.
 * Initialize runs once after siting, in a fixed order. It points iBConstants at a directory two
 * levels above the assembly, then runs the base package setup and starts two more solution
 * listeners. Next it registers the project factory and the three editor factories, and finally
 * adds the menu commands before initializing the common dictionaries. Each command pairs a handler
 * with a BeforeQueryStatus check. Both kinds read the shell's current selection through
 * GetSelectedHierarchy and act on the selected item's file path or node object: they add items
 * from templates, open sibling .flr files, or show tool windows for CurrentProjct.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using TorriMex.iBolt.NodeTypes.Flow;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt.NodeTypes.Mapper;
using TorriMex.iBolt.ServToolWindow;
using TorriMex.Common;
using Microsoft.VisualStudio.Project;
using TorriMex.iBolt.RcToolWindow;
using TorriMex.iBolt.test;
using Microsoft.VisualStudio.ComponentModelHost;
using TorriMex.iBolt.Repositories.Editor;
using EnvDTE;
using System.Collections.Generic;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utility;
using Microsoft.VisualStudio.Project.Automation;
using System.Reflection;
using System.ComponentModel.Design;

namespace TorriMex.iBolt
{
	/// <summary>
	/// This is the class that implements the package exposed by this assembly.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The minimum requirement for a class to be considered a valid package for Visual Studio
	/// is to implement the IVsPackage interface and register itself with the shell.
	/// This package uses the helper classes defined inside the Managed Package Framework (MPF)
	/// to do it: it derives from the Package class that provides the implementation of the 
	/// IVsPackage interface and uses the registration attributes defined in the framework to
	/// register itself and its components with the shell. These attributes tell the pkgdef creation
	/// utility what data to put into .pkgdef file.
	/// </para>
	/// </remarks>
	[ProvideObject(typeof(iBGeneralPropertyPage))]
	[ProvideObject(typeof(iBPropertyPageForm))]
	[DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\10.0Exp")]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)] // Info on this package for Help/About
	[Guid("11BDFEDA-201A-4051-82B1-73DB4760083F")]
	[ProvideMenuResource("Menus.ctmenu", 1)]
	[ProvideToolWindow(typeof(iBErrorListWindow))]
    [ProvideToolWindow(typeof(ServicesToolWindow)  , Style = VsDockStyle.Tabbed, Window = "D309F791-903F-11D0-9EFC-00A0C911004F")]
    [ProvideToolWindow(typeof(ResourceToolWindow)  , Style = VsDockStyle.Tabbed, Window = "D309F791-903F-11D0-9EFC-00A0C911004F")]

    [ProvideProjectFactory(typeof(iBProjectFactory), "Magic Projects", "iBolt Project Files (*.edp);*.edp", "edp", "edp", ".\\NullPath", LanguageVsTemplate = "Magic Projects")]

	[ProvideKeyBindingTableAttribute("77A580D3-640D-464B-B29E-114FD5B83C45", 102)]
	[ProvideKeyBindingTableAttribute("4AE43B71-0EBF-4C43-B831-C58E5978539B", 102)]
    [ProvideEditorFactoryAttribute(typeof(iBFlowEditorFactory), (short)113)]
    [ProvideEditorFactoryAttribute(typeof(iBMapperEditorFactory), (short)114)]
	[ProvideEditorExtensionAttribute(typeof(iBFlowEditorFactory), ".flw", 50, NameResourceID = 113)]
	[ProvideEditorExtensionAttribute(typeof(iBMapperEditorFactory), ".mpr", 60, NameResourceID = 114)]
	[ProvideEditorLogicalView(typeof(iBFlowEditorFactory), "{7651A701-06E5-11D1-8EBD-00A0C90F26EA}")]
	[ProvideEditorLogicalView(typeof(iBFlowEditorFactory), "{7651A702-06E5-11D1-8EBD-00A0C90F26EA}")]
	[ProvideEditorLogicalView(typeof(iBFlowEditorFactory), "{7651A703-06E5-11D1-8EBD-00A0C90F26EA}")]


	[ProvideEditorFactoryAttribute(typeof(iBRepositoryEditorFactory), (short)115)]
	[ProvideEditorExtensionAttribute(typeof(iBRepositoryEditorFactory), ".flr", 50, NameResourceID = 115)]
	[ProvideEditorLogicalView(typeof(iBRepositoryEditorFactory), "{7651A701-06E5-11D1-8EBD-00A0C90F26EA}")]
	[ProvideEditorLogicalView(typeof(iBRepositoryEditorFactory), "{7651A702-06E5-11D1-8EBD-00A0C90F26EA}")]
	[ProvideEditorLogicalView(typeof(iBRepositoryEditorFactory), "{7651A703-06E5-11D1-8EBD-00A0C90F26EA}")]
	[ProvideKeyBindingTableAttribute("75C8438F-F4F3-4924-9301-596B4DE29C32", 102)]


    [ProvideEditorFactoryAttribute(typeof(iBRepositoryEditorFactory), (short)115)]
    [ProvideEditorExtensionAttribute(typeof(iBRepositoryEditorFactory), ".bpr", 50, NameResourceID = 115)]
    [ProvideEditorLogicalView(typeof(iBRepositoryEditorFactory), "{7651A701-06E5-11D1-8EBD-00A0C90F26EA}")]
    [ProvideEditorLogicalView(typeof(iBRepositoryEditorFactory), "{7651A702-06E5-11D1-8EBD-00A0C90F26EA}")]
    [ProvideEditorLogicalView(typeof(iBRepositoryEditorFactory), "{7651A703-06E5-11D1-8EBD-00A0C90F26EA}")]
    [ProvideKeyBindingTableAttribute("77A580D3-640D-464B-B29E-114FD5B83C45", 102)]
	
	[ProvideEditorExtensionAttribute(typeof(iBRepositoryEditorFactory), ".ibr", 50, NameResourceID = 115)]
	public sealed class iBProjectPackage : ProjectPackage
	{
        // Created in Initialize and kept for the package's lifetime; the same instance is
        // registered with the shell and handed to iBGlobalFactory.
        iBProjectFactory projectFactory = null;
        // Package service
        private Microsoft.VisualStudio.OLE.Interop.IServiceProvider oleServiceProvider;


        // Filled in Initialize; each entry is registered on its own, so one that fails to register
        // does not stop the ones after it.
        private List<IVsEditorFactory> editorFactories = new List<IVsEditorFactory>();
        // Keyed by the automation window, so each window maps to at most one frame.
        private Dictionary<EnvDTE.Window, IVsWindowFrame> windowsFrames = new Dictionary<Window, IVsWindowFrame>();
        private IComponentModel m_componentModel;

        public void AddWindow(EnvDTE.Window win, IVsWindowFrame obj)
        {
            // A window that is already present keeps its first frame, and the later frame is
            // dropped without any error.
            if (!windowsFrames.ContainsKey(win))
                windowsFrames.Add(win, obj);
        }
        // Separate from the base class's SolutionListeners list; it holds only the two listeners
        // this class creates in Initialize.
        private List<SolutionListener> solutionListeners = new List<SolutionListener>();
        
        // ShowResourcesWindow and ShowServicesWindow read their file paths from this and do
        // nothing while it is null.
        public iBProjectNode CurrentProjct { get; set; }
        public static object PropertyBrowser { get; set; }
        // Kept as fields so that oleMMnuFlow_BeforeQueryStatus can read the three child commands
        // and switch the flow submenu on or off.
        OleMenuCommand oleMMnuFlow;
        OleMenuCommand oleVariables, oleErrors, oleProp;
		/// <summary>
		/// Default constructor of the package.
		/// Inside this method you can place any initialization code that does not require 
		/// any Visual Studio service because at this point the package object is created but 
		/// not sited yet inside Visual Studio environment. The place to do all the other 
		/// initialization is the Initialize method.
		/// </summary>
		public iBProjectPackage()
		{
			// Runs before the package is sited, so it uses only Trace and no shell service.
			Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
		}
        private int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            this.oleServiceProvider = psp;
            return VSConstants.S_OK;
        }
		/////////////////////////////////////////////////////////////////////////////
		// Overriden Package Implementation
		#region Package Members

		/// <summary>
		/// Initialization of the package; this method is called right after the package is sited, so this is the place
		/// where you can put all the initialization code that rely on services provided by VisualStudio.
		/// </summary>
		protected override void Initialize()
		{
            #region set directries
            // CodeBase is a file URI, so AbsolutePath keeps escaped characters; they are unescaped
            // only after the directory part is taken, which turns an escaped space back into a
            // space.
            System.Uri uri = new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            string path = Uri.UnescapeDataString(System.IO.Path.GetDirectoryName(uri.AbsolutePath));
            DirectoryInfo dirInf = new DirectoryInfo(path);
            // Two Parent steps up from the assembly folder: an assembly in <root>\bin\Debug gives
            // dirInf1 = <root>\bin and dirInf2 = <root>.
            DirectoryInfo dirInf1 = dirInf.Parent;
            DirectoryInfo dirInf2 = dirInf1.Parent;

            // If the assembly sits fewer than two levels below a drive root, dirInf2 is null and
            // this line throws before any other initialization runs.
            iBConstants.SetWorkingDirectory(dirInf2.FullName);
            #endregion

            // The base Initialize creates and initializes the four ProjectPackage listeners in its
            // own list; the two below go into this class's list and get their Init calls here.
            base.Initialize();
            #region init vs solution events
            // Set up the solution listeners
            solutionListeners.Add(new SolutionListenerForProjectOpen(this));
            solutionListeners.Add(new SolutionListenerForProjectEvents(this));

            // Initialize all solution listeners
            foreach (SolutionListener solutionListener in this.solutionListeners)
                solutionListener.Init();
            #endregion
            #region register project and editors



            // Register the iBProject project factory
            projectFactory = new iBProjectFactory(this);
            // Registering makes the shell use this factory for the project type declared in the
            // class's ProvideProjectFactory attribute.
            RegisterProjectFactory(projectFactory);


            // The toolbox set up on the next line is fetched through iBGlobalFactory.
            iBGlobalFactory.setProjService(projectFactory);
            // The mapper editors' toolbox: one item per schema kind (not kept by the toolbox, so added
            // each session).
            MapperNS.MapperDefines.CreateMapperToolBOX(iBGlobalFactory.getToolBox());
            // Register the editor factories                                               

            editorFactories.Add(new iBFlowEditorFactory(this));
            editorFactories.Add(new iBMapperEditorFactory(this));
            // Per the class attributes, the repository factory serves .flr, .bpr and .ibr files,
            // while the flow and mapper factories serve .flw and .mpr.
            editorFactories.Add(new iBRepositoryEditorFactory(this));


            foreach (IVsEditorFactory factory in editorFactories)
            {
                try
                {
                    // Wrapped per factory so that an exception shows a message box with its text
                    // and the loop moves on to the next factory.
                    RegisterEditorFactory(factory);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Registering editor " + ex.Message);
                }
            }

            #endregion

            #region General menu commands
            // The as-cast gives null when the service is missing or of another type; then no
            // command is added, but CommonTypes is still initialized below.
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (null != mcs)
            {
                #region tool window commands
                // Create the command for the tool window
                CommandID toolwndCommandID = new CommandID(
                    iBGuids.guidiBoltPackageCmdSet ,
                    iBPkgCmdIDList.cmdidErrorsWindow );
                // Plain MenuCommand with no status handler, so the error list command is always
                // available.
                MenuCommand menuToolWin = new MenuCommand(
                    new EventHandler(ShowToolWindow),
                    toolwndCommandID);
                mcs.AddCommand(menuToolWin);
                // The Resources and Services Settings windows, on the current project's settings files.
                mcs.AddCommand(new MenuCommand(new EventHandler(ShowResourcesWindow),
                    new CommandID(iBGuids.guidiBoltPackageCmdSet, iBPkgCmdIDList.cmdidResourcesWindow)));
                // Both window commands have no status check; their handlers return quietly when no
                // project is current.
                mcs.AddCommand(new MenuCommand(new EventHandler(ShowServicesWindow),
                    new CommandID(iBGuids.guidiBoltPackageCmdSet, iBPkgCmdIDList.cmdidServicesWindow)));
                #endregion

                #region Flow Editor menu tool commands (mmnuFlow)

                // Create the command for the flow commands sub menu
                CommandID flowMenuCmd = new CommandID(
                        iBGuids.guidiBoltPackageCmdSet,
                        iBPkgCmdIDList.cmdidMMnu_Flow);
                // Create the OleMenu Command for the given command ID.
                this.oleMMnuFlow = new OleMenuCommand(null, flowMenuCmd);
                // Add the OleMenu Command to the menu service.
                mcs.AddCommand(this.oleMMnuFlow);

                #region tree view commands - show node window
                // The three flow commands share ShowFlowDependent, which branches on CommandID.ID,
                // and share oleMMnuFlow_BeforeQueryStatus, which enables each one only for a
                // selected .flw file. The submenu command added just above has no handler and only
                // carries the enabled state.
                CommandID cmIDvar = new CommandID(
                    iBGuids.guidiBoltPackageCmdSet,
                    iBPkgCmdIDList.cmdidFlow_Variables);
                oleVariables = new OleMenuCommand(new EventHandler(ShowFlowDependent), cmIDvar);
                oleVariables.BeforeQueryStatus += new EventHandler(oleMMnuFlow_BeforeQueryStatus);
                mcs.AddCommand(oleVariables);

                CommandID cmIDerr = new CommandID(
                    iBGuids.guidiBoltPackageCmdSet,
                    iBPkgCmdIDList.cmdidFlow_Errors);
                oleErrors = new OleMenuCommand(new EventHandler(ShowFlowDependent), cmIDerr);
                oleErrors.BeforeQueryStatus += new EventHandler(oleMMnuFlow_BeforeQueryStatus);
                mcs.AddCommand(oleErrors);

                CommandID cmIDprop = new CommandID(
                    iBGuids.guidiBoltPackageCmdSet,
                    iBPkgCmdIDList.cmdidFlow_Properties);
                oleProp = new OleMenuCommand(new EventHandler(ShowFlowDependent), cmIDprop);
                oleProp.BeforeQueryStatus += new EventHandler(oleMMnuFlow_BeforeQueryStatus);
                mcs.AddCommand(oleProp);

                // Added disabled with no invoke handler; its status handler leaves Enabled
                // unchanged, so nothing in this class turns it on.
                CommandID cmidFLowDemarArea = new CommandID(iBGuids.guidiBoltPackageCmdSet, iBPkgCmdIDList.cmdidDemarcationArea);
                OleMenuCommand cmdDA = new OleMenuCommand(null, cmidFLowDemarArea);
                cmdDA.BeforeQueryStatus += new EventHandler(oleDemaracationArea_BeforeQueryStatus);
                cmdDA.Enabled = false;
                mcs.AddCommand(cmdDA);
                #endregion
                #endregion

                #region project tree view and flow 
                #region insert flow (tree view, all editors)
                CommandID commInsFlow = new CommandID(
                    iBGuids.guidiBoltPackageCmdSet,
                    iBPkgCmdIDList.cmdidInsert_Flow);
                OleMenuCommand oleInsFlow = new OleMenuCommand(new EventHandler(Insert_Flow), commInsFlow);
                // Enabled only when the selected item's file name ends in ".bp".
                oleInsFlow.BeforeQueryStatus += new EventHandler(oleInsertFlow_BeforeQueryStatus);
                mcs.AddCommand(oleInsFlow);
                #endregion
                #region insert business process (project node)
                // Insert_BP is enabled only when the selected item's path ends in ".edp" (the
                // project node), as checked in oleInsertBP_BeforeQueryStatus.
                CommandID commInsBP = new CommandID(
                    iBGuids.guidiBoltPackageCmdSet,
                    iBPkgCmdIDList.cmdidInsert_BusinessProcess);
                // The handler checks the node object, while the status check tests the file name.
                OleMenuCommand oleInsBP = new OleMenuCommand(new EventHandler(Insert_BP), commInsBP);
                oleInsBP.BeforeQueryStatus += new EventHandler(oleInsertBP_BeforeQueryStatus);
                mcs.AddCommand(oleInsBP);
                #endregion
                #endregion
            }
            #endregion
            //init common and repository
            CommonTypes.InitDictionaryCollections();
        }

        // Every call returns the empty string.
        public override string ProductUserContext
        {
            get { return string.Empty; }
        }
        #endregion
        #region General menu commands
        private void ShowToolWindow(object sender, EventArgs e)
        {
            // Get the instance number 0 of this tool window. This window is single instance so this instance
            // is actually the only one.
            // The last flag is set to true so that if the tool window does not exists it will be created.
            iBErrorListWindow window = (iBErrorListWindow)this.FindToolWindow(typeof(iBErrorListWindow), 0, true);
            if ((null == window) || (null == window.Frame))
            {
                throw new COMException("CanNotCreateWindow");
            }
            IVsWindowFrame f = (IVsWindowFrame)window.Frame;
            ErrorHandler.ThrowOnFailure(f.Show());
        }

        /// <summary>
        /// The View menu's commands and the project's load (iBProjectNode.Reload) open the two windows.
        /// </summary>
        internal void ShowResourcesWindow(object sender, EventArgs e)
        {
            // Nothing to show before a project is loaded.
            if (CurrentProjct == null) return;
            // Same instance 0 is reused on every call, so Init runs again each time with the
            // current project's path before the frame is shown.
            ResourceToolWindow window = (ResourceToolWindow)this.FindToolWindow(typeof(ResourceToolWindow), 0, true);
            if ((null == window) || (null == window.Frame))
            {
                throw new COMException("CanNotCreateWindow");
            }
            window.Init(CurrentProjct.ResourceFilePath);
            ErrorHandler.ThrowOnFailure(((IVsWindowFrame)window.Frame).Show());
        }

        internal void ShowServicesWindow(object sender, EventArgs e)
        {
            if (CurrentProjct == null) return;
            ServicesToolWindow window = (ServicesToolWindow)this.FindToolWindow(typeof(ServicesToolWindow), 0, true);
            if ((null == window) || (null == window.Frame))
            {
                throw new COMException("CanNotCreateWindow");
            }
            // The services window gets both the service file path and the resource file path of
            // the current project.
            window.Init(CurrentProjct.ServiceFilePath, CurrentProjct.ResourceFilePath);
            ErrorHandler.ThrowOnFailure(((IVsWindowFrame)window.Frame).Show());
        }
        #endregion
        #region Project and hierarchy menu commands

        /// <summary>
        /// Adds a new flow from the flow item template to the selected business process.
        /// </summary>
        private void Insert_Flow(object sender, System.EventArgs e)
        {
            uint itemid;
            // Null when the shell has no hierarchy selected, and then the command does nothing.
            IVsHierarchy hierarchy = GetSelectedHierarchy(out itemid);

            if (hierarchy != null)
            {
                object projItem;

                // The parent-hierarchy property of the selected item must be an iBProjectFileNode
                // whose NodeType is Bp; any other value makes the command do nothing.
                hierarchy.GetProperty(itemid, (int)__VSHPROPID.VSHPROPID_ParentHierarchy, out projItem);
                if (projItem is iBProjectFileNode)
                {
                    iBProjectFileNode node = projItem as iBProjectFileNode;
                    if (node.NodeType == iBoltNodeType.Bp)
                    {
                        ProjectNode projectNode = node.ProjectMgr;
                        VSADDRESULT[] result = new VSADDRESULT[1];
                        string[] files = null;
                        files = new string[1];
                        // The template path is built from iBConstants.iBoltRootPath, so it depends
                        // on that root having been set before the command runs.
                        files[0] = System.IO.Path.Combine(iBConstants.iBoltRootPath, "ItemTemplates\\Magic Projects\\1033\\Flow.Zip\\Flow.vstemplate");
                        // Clones one template file under the selected item with the proposed name
                        // "Flow-XX"; the outcome lands in result[0] and is not read.
                        projectNode.AddItem(itemid, VSADDITEMOPERATION.VSADDITEMOP_CLONEFILE, "Flow-XX", 1, files, IntPtr.Zero, result);
                    }
                }
            }
        }
        /// <summary>
        /// Adds a new business process from the BP item template to the selected project.
        /// </summary>
        private void Insert_BP(object sender, System.EventArgs e)
        {
            uint itemid;
            IVsHierarchy hierarchy = GetSelectedHierarchy(out itemid);

            if (hierarchy != null)
            {
                object projItem = null;

                // get the project node from the project system
                hierarchy.GetProperty(itemid, (int)iBPropID.iBPropID_NodeObject, out projItem);

                if (projItem is iBProjectNode)
                {

                    iBProjectNode pNode = projItem as iBProjectNode;
                    VSADDRESULT[] result = new VSADDRESULT[1];
                    string[] files = null;
                    files = new string[1];
                    files[0] = System.IO.Path.Combine(iBConstants.iBoltRootPath, "ItemTemplates\\Magic Projects\\1033\\BP.Zip\\BP.vstemplate");




                    // Added under the selected project item with "Business Process - " as the
                    // proposed name; the add result in result[0] is not inspected.
                    pNode.AddItem(itemid, VSADDITEMOPERATION.VSADDITEMOP_CLONEFILE, "Business Process - ", 1, files, IntPtr.Zero, result);
                }
            }
        }

        // Opens a file that lies next to the selected item. For a selected ...\BP1\Flow1.flw,
        // Variables goes to ...\BP1\Variables.flr and Errors goes to ...\BP1\Errors.flr, while
        // Properties only activates the Properties window.
        private void ShowFlowDependent(object sender, System.EventArgs e)
        {
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null) return;
            uint itemId;



            IVsHierarchy hierarchy = GetSelectedHierarchy(out itemId);
            if (hierarchy != null)
            {
                object projItem;
                string fullPath = "";
                // Reads the selected item's full path; a null value, such as when the node does
                // not answer this property, makes the command do nothing.
                hierarchy.GetProperty(itemId, (int)iBPropID.iBPropID_FileName, out projItem);
                if (projItem != null)
                {
                    fullPath = System.IO.Path.GetDirectoryName(projItem.ToString());
                    string strVal = string.Empty;

                    if (command.CommandID.ID == iBPkgCmdIDList.cmdidFlow_Variables)
                    {
                        strVal = System.IO.Path.Combine(fullPath, "Variables.flr");
                    }

                    else if (command.CommandID.ID == iBPkgCmdIDList.cmdidFlow_Errors)
                    {
                        strVal = System.IO.Path.Combine(fullPath, "Errors.flr");
                    }
                    else if (command.CommandID.ID == iBPkgCmdIDList.cmdidFlow_Properties)
                    {
                        EnvDTE.DTE dteObj = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(DTE)) as EnvDTE.DTE;
                        EnvDTE.Window win = dteObj.Windows.Item(EnvDTE.Constants.vsWindowKindProperties);
                        win.Activate();
                        // Returns before any document is opened, so the Properties command never
                        // reaches the open path below.
                        return;
                    }
                    // An ID matching none of the three commands leaves strVal empty and ends the
                    // handler here.
                    if (string.IsNullOrEmpty(strVal)) return;
                    IVsUIShellOpenDocument uiShellOpenDoc = base.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
                    // This local shadows the oleServiceProvider field; it only receives the out
                    // value of the open call.
                    Microsoft.VisualStudio.OLE.Interop.IServiceProvider oleServiceProvider = null;
                    IVsUIHierarchy uiHierarchy = null;
                    uint itemid = 0;
                    IVsWindowFrame windowFrame = null;
                    Guid logViewGuid = VSConstants.LOGVIEWID_Designer;
                    // Opens the file through the project that owns it, in the designer logical
                    // view, so the editor factory registered for .flr builds the view.
                    uiShellOpenDoc.OpenDocumentViaProject(strVal
                        , ref logViewGuid
                        , out oleServiceProvider
                        , out uiHierarchy, out itemid,
                        out windowFrame);
                    if (windowFrame != null)
                        windowFrame.Show();
                }
            }
        }

        #region enable menus
        private void oleDemaracationArea_BeforeQueryStatus(object sender, EventArgs e)
        {
            return;
        }
        private void oleInsertBP_BeforeQueryStatus(object sender, EventArgs e)
        {
            // A hard cast: a sender of another type throws here, so the null test only covers a
            // null sender.
            OleMenuCommand menuCommand = (OleMenuCommand)sender;
            if (menuCommand != null)
            {
                uint itemId;
                IVsHierarchy hierarchy = GetSelectedHierarchy(out itemId);
                if (hierarchy != null)
                {
                    object projItem;

                    // get the item path from the project system
                    hierarchy.GetProperty(itemId, (int)iBPropID.iBPropID_FileName, out projItem);
                    if ((projItem == null) || (!projItem.ToString().EndsWith(".edp")))
                    {
                        menuCommand.Enabled = false;
                        return;
                    }
                    // With no hierarchy selected, Enabled keeps whatever value it had before.
                    menuCommand.Enabled = true;
                }
            }
        }
        private void oleInsertFlow_BeforeQueryStatus(object sender, EventArgs e)
        {
            OleMenuCommand menuCommand = (OleMenuCommand)sender;
            if (menuCommand != null)
            {
                uint itemId;
                IVsHierarchy hierarchy = GetSelectedHierarchy(out itemId);
                if (hierarchy != null)
                {
                    object projItem;

                    // get the item path from the project system
                    hierarchy.GetProperty(itemId, (int)iBPropID.iBPropID_FileName, out projItem);
                    // Matches only the ".bp" ending, case-sensitively, so Insert Flow is offered
                    // just on business process items.
                    if ((projItem == null) || (!projItem.ToString().EndsWith(".bp")))
                    {
                        menuCommand.Enabled = false;
                        return;
                    }
                    menuCommand.Enabled = true;
                }
            }
        }
        private void oleMMnuFlow_BeforeQueryStatus(object sender, EventArgs e)
        {
            // Serves as the status handler of each of the three flow child commands; sender is the
            // command being queried.
            OleMenuCommand command = sender as OleMenuCommand;
            if (command == null) return;

            //check if flow selected
            IntPtr hierarchyPtr, selectionContainerPtr;
            Microsoft.VisualStudio.Shell.Interop.IVsMultiItemSelect mis;
            uint itemid;
            IVsMonitorSelection monitorSelection = (IVsMonitorSelection)GetGlobalService(typeof(SVsShellMonitorSelection));
            monitorSelection.GetCurrentSelection(out hierarchyPtr, out itemid, out mis, out selectionContainerPtr);

            // With nothing selected in a hierarchy, the handler returns before touching either the
            // command or the submenu.
            if (hierarchyPtr == IntPtr.Zero) return;
            IVsHierarchy selectedHierarchy = Marshal.GetTypedObjectForIUnknown(
                                                        hierarchyPtr,
                                                        typeof(IVsHierarchy))
                                                    as IVsHierarchy;
            if (selectedHierarchy != null)
            {
                object projItem;
                selectedHierarchy.GetProperty(itemid, (int)iBPropID.iBPropID_FileName, out projItem);
                // The child command is enabled only when the selected file name ends in ".flw"; a
                // null file name disables it.
                if (projItem != null && projItem.ToString().EndsWith(".flw"))
                    command.Enabled = true;
                else
                    command.Enabled = false;
            }
            //check flow selected
            if (!oleVariables.Visible && !oleErrors.Visible && !oleProp.Visible)
            {
                this.oleMMnuFlow.Enabled = false;
            }
            else
            {
                this.oleMMnuFlow.Enabled = true;
            }
        }
        #endregion
        // Shared selection lookup for the command handlers and for two of the status checks. It
        // returns the hierarchy of the shell's current selection together with its item ID, and it
        // ignores any multi-item selection object.
        private IVsHierarchy GetSelectedHierarchy(out uint pItemID)
        {
            IntPtr hierarchyPtr, selectionContainerPtr;
            Microsoft.VisualStudio.Shell.Interop.IVsMultiItemSelect mis;
            uint itemid;
            IVsMonitorSelection monitorSelection = (IVsMonitorSelection)GetGlobalService(typeof(SVsShellMonitorSelection));
            monitorSelection.GetCurrentSelection(out hierarchyPtr, out itemid, out mis, out selectionContainerPtr);

            if (hierarchyPtr == IntPtr.Zero)
            {
                // Callers receive item ID 0 together with a null hierarchy and treat that as
                // "nothing selected".
                pItemID = 0;
                return null;
            }

            // The as-cast yields null if the selected object does not implement IVsHierarchy,
            // while pItemID is still set from the selection.
            IVsHierarchy selectedHierarchy = Marshal.GetTypedObjectForIUnknown(
                                                        hierarchyPtr,
                                                        typeof(IVsHierarchy))
                                                    as IVsHierarchy;

            pItemID = itemid;
            return selectedHierarchy;
        }

        #endregion
	}

}
