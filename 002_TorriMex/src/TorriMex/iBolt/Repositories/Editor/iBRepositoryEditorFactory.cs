using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using System.ComponentModel.Design;
using System.Security.Permissions;
using Microsoft.VisualStudio;
using System.Globalization;
using System.Diagnostics;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.NodeTypes.Flow;

using Microsoft.VisualStudio.Project;

namespace TorriMex.iBolt.Repositories.Editor
{
    /// <summary>
    /// This GUID identifies the editor factory to the shell and must stay stable once the editor is
    /// registered.
    /// </summary>
    [Guid("77A580D3-640D-464B-B29E-114FD5B83C45")]
    public sealed class iBRepositoryEditorFactory : IVsEditorFactory, IDisposable
    {
        /// <summary>
        /// Kept only to pass to each editor pane created below.
        /// </summary>
        Package editorPackage;        
        private ServiceProvider vsServiceProvider;

        public iBRepositoryEditorFactory(iBProjectPackage package)
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering {0} constructor", this.ToString()));
            this.editorPackage = package;
        }

        public void Dispose()
        {
            // The provider exists only after SetSite; Dispose before siting does nothing.
            if (vsServiceProvider != null)
            {
                vsServiceProvider.Dispose();
            }
        }

        // This method is called by the Environment (inside IVsUIShellOpenDocument::
        // OpenStandardEditor and OpenSpecificEditor) to map a LOGICAL view to a 
        // PHYSICAL view. A LOGICAL view identifies the purpose of the view that is
        // desired (e.g. a view appropriate for Debugging [LOGVIEWID_Debugging], or a 
        // view appropriate for text view manipulation [LOGVIEWID_TextView]). A 
        // PHYSICAL view identifies an actual type of view implementation that an
        // IVsEditorFactory can create. 
        //
        // NOTE: Physical views are identified by a string of your choice with the 
        // one constraint that the default/primary physical view for an editor  
        // *MUST* use a NULL string as its physical view name (*pbstrPhysicalView = NULL).
        //
        // NOTE: It is essential that the implementation of MapLogicalView properly
        // validates that the LogicalView desired is actually supported by the editor.
        // If an unsupported LogicalView is requested then E_NOTIMPL must be returned.
        //
        // NOTE: The special Logical Views supported by an Editor Factory must also 
        // be registered in the local registry hive. LOGVIEWID_Primary is implicitly 
        // supported by all editor types and does not need to be registered.
        // For example, an editor that supports a ViewCode/ViewDesigner scenario
        // might register something like the following:
        //        HKLM\Software\Microsoft\VisualStudio\9.0\Editors\
        //            {...guidEditor...}\
        //                LogicalViews\
        //                    {...LOGVIEWID_TextView...} = s ''
        //                    {...LOGVIEWID_Code...}     = s ''
        //                    {...LOGVIEWID_Debugging...}= s ''
        //                    {...LOGVIEWID_Designer...} = s 'Form'
        //
        public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
        {
            // E_NOTIMPL is the required answer for any logical view not listed below.
            int hr = VSConstants.E_NOTIMPL;
            pbstrPhysicalView = null;    // initialize out parameter

            // we support only a designer view
            if (rguidLogicalView.Equals(VSConstants.LOGVIEWID_Designer) ||
                                        rguidLogicalView.Equals(VSConstants.LOGVIEWID_Primary))
            {
                // we return NULL, which means the default "Editor" view (i.e. Designer), 
                // in this case, since this is the only view we support...
                pbstrPhysicalView = null;

                // return success
                hr = VSConstants.S_OK;
            }

            return hr;
        }

        public int Close()
        {
            // Nothing is held per editor, so closing the factory has no work to do.
            return VSConstants.S_OK;
        }

        // This method is called by the Environment (inside IVsUIShellOpenDocument::
        // OpenStandardEditor and OpenSpecificEditor) after MapLogicalView to actually
        // create the editor.
        //
        // This implementation creates one editor pane per call and returns it
        // as both the document view and the document data.
        [SecurityPermissionAttribute(SecurityAction.Demand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        public int CreateEditorInstance(
                        uint grfCreateDoc,
                        string pszMkDocument,
                        string pszPhysicalView,
                        IVsHierarchy pvHier,
                        uint itemid,
                        System.IntPtr punkDocDataExisting,
                        out System.IntPtr ppunkDocView,
                        out System.IntPtr ppunkDocData,
                        out string pbstrEditorCaption,
                        out Guid pguidCmdUI,
                        out int pgrfCDW)
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering {0} CreateEditorInstace()", this.ToString()));

            object node;

            // The hierarchy must implement IRefThis and wrap a ProjectNode; a null from either
            // cast surfaces as a NullReferenceException, not as an error code to the shell.
            IRefThis myIRefThis = pvHier as IRefThis;
            ProjectNode  pn = myIRefThis.GetObject().Node as ProjectNode ;
            // The node is looked up before the out parameters are set, so an exception here leaves
            // them unassigned for the caller.
            node = pn.NodeFromItemId(itemid)  ;
 
            // Initialize to null
            ppunkDocView = IntPtr.Zero;
            ppunkDocData = IntPtr.Zero;
            // The command UI context is set even on the error paths below, because every out
            // parameter must be assigned before returning.
            pguidCmdUI = iBGuids.guidRepositoryEditorFactory;
            pgrfCDW = 0;
            pbstrEditorCaption = null;

            // Validate inputs
            if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
            {
                // At least one of CEF_OPENFILE or CEF_SILENT must be set; a call with neither is
                // rejected before any pane is created.
                return VSConstants.E_INVALIDARG;
            }
            if (punkDocDataExisting != IntPtr.Zero)
            {
                // This pane cannot reuse document data opened by another editor, so any existing
                // doc data is refused and the shell may choose a different editor.
                return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
            }

            string extension;
            string url;
            
            // Node kinds are matched by full type name, so renaming or moving FlowRepositoryNode
            // or BpRepositoryNode sends those nodes to the general branch below, where the cast to
            // iBRepositoryNode throws instead of returning an error.
            if (node.GetType().FullName == "TorriMex.iBolt.Ext.FlowRepositoryNode")
            {
                extension = ".flr";
                url = ((FileNode)node).Url;
            }
            else if (node.GetType().FullName == "TorriMex.iBolt.Ext.BpRepositoryNode")            
            {
                extension = ".bpr";
                url = ((FileNode)node).Url;                            
            }
            else 
            {
                extension = ".ibr";
                url = ((iBRepositoryNode)node).Url;                
            }


            // The node must implement IRepositoryType; the cast throws if it does not, before any
            // HRESULT can be returned.
            iBRepositoryEditorPane docView = new iBRepositoryEditorPane(editorPackage, (IRepositoryType)node, extension, url);
            // Each call registers a new pane with the project, so opening the same item twice
            // registers two panes.
            iBProjectNode.registerDocument (docView);
            // Create the editor instance...
            ppunkDocView = Marshal.GetIUnknownForObject(docView);
            // The same pane object is handed back as both view and data, so the shell holds two
            // references to one object and the document has no separate data object.
            ppunkDocData = Marshal.GetIUnknownForObject(docView);
            // An empty caption adds nothing after the document name in the window title.
            pbstrEditorCaption = "";

            // done
            return VSConstants.S_OK;
        }

        public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            // A second SetSite replaces the provider without disposing the previous one.
            this.vsServiceProvider = new ServiceProvider(psp);
            return VSConstants.S_OK;
        }

        public object GetService(Type serviceType)
        {
            // Valid only after SetSite has run; before that the provider field is null.
            return this.vsServiceProvider.GetService(serviceType);
        }

    }
}
