/*
 * Hosts a custom error list as a Visual Studio tool window: a WPF ErrorListControl sits inside an
 * ElementHost and is fed through AddError, with toolbar commands to filter to errors only and to
 * clear the list. OnToolWindowCreated creates the iBErrorProvider, and AddError calls it to show
 * the window, so AddError relies on that having run first. Each added task has its Navigate event
 * wired to task_Navigate, which opens the task's document through the shell and, depending on the
 * NavigationLocation, asks the repository or flow editor to move to the item. The filter state
 * lives only in errorOleCommand.Checked, which QueryStatus and FilterErrors both read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using System.ComponentModel.Design;
using TorriMex.iBolt.Ext;
using TorriMex.iBolt.NodeTypes.Flow;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt.Repositories.Editor;
using TorriMex.iBolt.Repositories;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Microsoft.VisualStudio.OLE.Interop;

namespace TorriMex.iBolt.test
{
    /// <summary>
    /// iBErrorProvider.Show passes the same GUID to IUIService.ShowToolWindow, so the two must stay
    /// equal for that call to open this window.
    /// </summary>
    [Guid("6CDCD641-6559-4CDB-870C-E77AD95D25FF")]
    public class iBErrorListWindow : ToolWindowPane, IOleCommandTarget
    {
        /// <summary>
        /// Identifiers within the iBGuids.guidiBoltPackageCmdSet group; Exec, QueryStatus and
        /// ErrorFilter_Click compare incoming command IDs against them.
        /// </summary>
        private const int ErrorListToolbarId = 265;
        private const int cmdErrorFilter = 8198;
        private const int cmdClearErrorList = 8199;

        ErrorListControl errorListCtrl;
        iBErrorProvider errorProvider;
        ElementHost elementHost;
        /// <summary>
        /// Created in Initialize only when the menu command service is available; its Checked flag
        /// records whether the list is filtered to errors.
        /// </summary>
        OleMenuCommand errorOleCommand;

        public iBErrorProvider ErrorProvider
        {
            get { return errorProvider; }
        }

        /// <summary>
        /// The control is built here, before Initialize, so Window already has content to return;
        /// the control receives this window as its constructor argument.
        /// </summary>
        public iBErrorListWindow()
            : base(null)
        {
            Caption = "iBolt Error List";
            ToolBar = new CommandID(iBGuids.guidiBoltPackageCmdSet, ErrorListToolbarId);
            elementHost = new ElementHost();
            elementHost.Child = new ErrorListControl(this);
        }

        /// <summary>
        /// Registers the filter command with the menu command service so that clicks routed through
        /// it reach ErrorFilter_Click. If the service is unavailable, no command is registered.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            var commandService = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;


            if (commandService != null)
            {
                var errFilterCmdId = new CommandID(iBGuids.guidiBoltPackageCmdSet, cmdErrorFilter);
                errorOleCommand = new OleMenuCommand(ErrorFilter_Click, errFilterCmdId);
                commandService.AddCommand(errorOleCommand);
            }
        }



        /// <summary>
        /// Returning the ElementHost lets the WinForms-based pane host the WPF control.
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get { return elementHost; }
        }

        /// <summary>
        /// Appends the task to the control's collection, subscribes navigation, then asks the
        /// provider to show the tool window. Adding the same task object twice subscribes
        /// task_Navigate twice.
        /// </summary>
        public void AddError(iBErrorTask task)
        {
            (elementHost.Child as ErrorListControl).errList.Add(task);
            task.Navigate += new EventHandler(task_Navigate);
            errorProvider.Show();
        }

        /// <summary>
        /// Opens task.Document in its designer view via the project, shows the frame, then reads
        /// the frame's document data to reach the editor pane. When Document is null or empty
        /// nothing happens; None and any value not listed fall to default and do nothing.
        /// </summary>
        void task_Navigate(object sender, EventArgs e)
        {
            var task = sender as iBErrorTask;
            var openDocISVC = GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider;
            IVsUIHierarchy hierarchy;
            uint itemID;
            IVsWindowFrame windowFrame;
            object windowPane;
            // Requests the designer logical view; it is passed by ref because
            // OpenDocumentViaProject takes it that way.
            Guid logicalView = VSConstants.LOGVIEWID_Designer;
            switch (task.NavigationArgs.NaviLocation)
            {
                case NavigationLocation.Variables:
                case NavigationLocation.Application:
                case NavigationLocation.Component:
                case NavigationLocation.Server:
                case NavigationLocation.ODS:
                case NavigationLocation.PSS:
                case NavigationLocation.Rights:
                case NavigationLocation.Users:
                case NavigationLocation.DataConverter:
                case NavigationLocation.UDS:
                case NavigationLocation.UDSFields:
                    // Repository targets: the doc data is cast to iBRepositoryEditorPane, and its
                    // content control moves to the item described by the navigation args. A doc
                    // data of any other type makes the cast throw.
                    if (!String.IsNullOrEmpty(task.Document))
                    {

                        openDocISVC.OpenDocumentViaProject(task.Document, ref logicalView,
                        out serviceProvider, out hierarchy, out itemID, out windowFrame);
                        windowFrame.Show();
                        // ThrowOnFailure turns a failing HRESULT from GetProperty into an
                        // exception before the cast runs.
                        ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out windowPane));
                        var repositoryEditor = (iBRepositoryEditorPane)windowPane;
                        (repositoryEditor.Content as GenricRepositoryControl).MoveToItem(task.NavigationArgs);
                    }

                    break;
                case NavigationLocation.FlowProperties:
                case NavigationLocation.StepProperties:
                case NavigationLocation.StepService:
                case NavigationLocation.DAMMethod:
                case NavigationLocation.DAMMethodParam:
                    // Flow targets: the doc data is cast to iBFlowEditorPane, which moves to the
                    // flow or step named in the args.
                    if (!String.IsNullOrEmpty(task.Document))
                    {

                        openDocISVC.OpenDocumentViaProject(task.Document, ref logicalView,
                        out serviceProvider, out hierarchy, out itemID, out windowFrame);
                        windowFrame.Show();
                        ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out windowPane));
                        var flowEditor = (iBFlowEditorPane)windowPane;
                        flowEditor.MoveTo(task.NavigationArgs);
                    }
                    break;
                case NavigationLocation.MapperManagment:
                case NavigationLocation.MapperSchemaProperties:
                case NavigationLocation.MapperSchemaPropertiesLine:
                case NavigationLocation.MapperMapping:
                case NavigationLocation.MapperNodeGeneral:
                case NavigationLocation.MapperNodeDescription:
                case NavigationLocation.MapperNodeUpdate:
                case NavigationLocation.ProjectProperties:
                case NavigationLocation.EnvVariables:
                case NavigationLocation.ServerSettings:
                case NavigationLocation.BPProperties:
                case NavigationLocation.BPObjectFocus:
                case NavigationLocation.BPElements:
                case NavigationLocation.BPActivityFlow:
                case NavigationLocation.TopologyTextArea:
                case NavigationLocation.TopologyProperties:
                case NavigationLocation.TopologyObjectFocus:
                case NavigationLocation.FlowTextArea:
                case NavigationLocation.FlowObjectFocus:
                case NavigationLocation.FlowErrors:
                case NavigationLocation.ResourceTree:
                case NavigationLocation.ResourceParams:
                case NavigationLocation.ServiceTree:
                case NavigationLocation.ServiceParams:
                case NavigationLocation.FlowDataService:
                case NavigationLocation.DataConvertorService:
                case NavigationLocation.InvokeFlowArgs:
                case NavigationLocation.StepCondition:
                case NavigationLocation.WebService:
                case NavigationLocation.TriggerProperties:
                case NavigationLocation.TriggerConfiguration:
                case NavigationLocation.FlowRootCondition:
                    // These targets only open and show the document and read its doc data; no
                    // editor is told to move.
                    if (!String.IsNullOrEmpty(task.Document))
                    {

                        openDocISVC.OpenDocumentViaProject(task.Document, ref logicalView,
                        out serviceProvider, out hierarchy, out itemID, out windowFrame);
                        windowFrame.Show();
                        ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out windowPane));
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Empties the control's collection; any exception propagates unchanged.
        /// </summary>
        public void ClearErrors()
        {
            try
            {
                (elementHost.Child as ErrorListControl).errList.Clear();
            }
            catch (Exception)
            {

                throw;
            }

        }


        /// <summary>
        /// Creates the provider once, giving it a display name and this window's GUID; later calls
        /// keep the existing provider.
        /// </summary>
        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            if (errorProvider == null)
            {
                errorProvider = new iBErrorProvider(this);
                errorProvider.ProviderName = "iBolt Errors";
                errorProvider.ProviderGuid = typeof(iBErrorListWindow).GUID;
            }
        }

        /// <summary>
        /// Handles commands sent directly to the pane: the filter command flips Checked and
        /// reapplies the filter, and the clear command empties the list. Other IDs in the package
        /// group report not supported, and any other group reports unknown group.
        /// </summary>
        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (pguidCmdGroup == iBGuids.guidiBoltPackageCmdSet)
            {
                switch ((int)nCmdID)
                {
                    case cmdErrorFilter:
                        errorOleCommand.Checked = !errorOleCommand.Checked;
                        FilterErrors();
                        return VSConstants.S_OK;
                    case cmdClearErrorList:
                        ClearErrors();
                        return VSConstants.S_OK;
                    default:
                        return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
        }

        /// <summary>
        /// Only the first entry of prgCmds is inspected. Both known commands are reported as
        /// supported and enabled, and anything else, including commands from other groups, reports
        /// not supported.
        /// </summary>
        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (pguidCmdGroup == iBGuids.guidiBoltPackageCmdSet)
            {
                switch ((int)prgCmds[0].cmdID)
                {
                    case cmdErrorFilter:
                    case cmdClearErrorList:
                        // The filter button shows pressed while only errors are listed.
                        prgCmds[0].cmdf = (uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED);
                        if (prgCmds[0].cmdID == cmdErrorFilter && errorOleCommand.Checked)
                            prgCmds[0].cmdf |= (uint)OLECMDF.OLECMDF_LATCHED;
                        return VSConstants.S_OK;
                }
            }
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
        }

        /// <summary>
        /// Reached through the menu command service. It checks the sender's group and ID before
        /// toggling, then does the same work as the filter branch of Exec.
        /// </summary>
        private void ErrorFilter_Click(object sender, EventArgs e)
        {
            var cmd = sender as OleMenuCommand;
            if (cmd == null)
                return;
            if (cmd.CommandID.Guid != iBGuids.guidiBoltPackageCmdSet)
                return;

            if (cmd.CommandID.ID == cmdErrorFilter)
            {
                errorOleCommand.Checked = !errorOleCommand.Checked;
                FilterErrors();
            }

        }

        /// <summary>
        /// While the error filter is on the list shows only errors, else every task (warnings too).
        /// </summary>
        private void FilterErrors()
        {
            // Setting Filter on the collection's default view changes what every binding to that
            // view shows, and a null predicate shows all items. The cast to iBErrorTask means the
            // collection must hold only such tasks while the filter is on.
            System.Windows.Data.CollectionViewSource.GetDefaultView((elementHost.Child as ErrorListControl).errList).Filter =
                errorOleCommand.Checked ? item => ((iBErrorTask)item).ErrorCategory == TaskErrorCategory.Error : (Predicate<object>)null;
        }
    }
}
