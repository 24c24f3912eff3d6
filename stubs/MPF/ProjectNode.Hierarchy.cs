// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// The project as the shell sees it: an IVsUIHierarchy whose item ids are those of its
    /// nodes, and the IVsProject through which the shell finds and opens its documents.
    /// Properties and commands for an item go to that node.
    /// </summary>
    public abstract partial class ProjectNode : IVsUIHierarchy, IVsProject
    {
        private const int CommandNotSupported = OleConstants.OLECMDERR_E_NOTSUPPORTED;

        private readonly Dictionary<uint, IVsHierarchyEvents> eventSinks = new Dictionary<uint, IVsHierarchyEvents>();
        private readonly Dictionary<int, object> shellProperties = new Dictionary<int, object>();
        private uint nextCookie = 1;

        #region notifications

        internal void OnItemAdded(HierarchyNode parent, HierarchyNode child)
        {
            if (eventSinks.Count == 0)
                return;
            HierarchyNode previous = null;
            for (HierarchyNode n = parent.FirstChild; n != null && n != child; n = n.NextSibling)
                previous = n;
            uint previousId = previous == null ? VSConstants.VSITEMID_NIL : previous.ID;
            foreach (IVsHierarchyEvents sink in eventSinks.Values.ToArray())
                sink.OnItemAdded(parent.ID, previousId, child.ID);
        }

        internal void OnItemDeleted(HierarchyNode node)
        {
            foreach (IVsHierarchyEvents sink in eventSinks.Values.ToArray())
                sink.OnItemDeleted(node.ID);
        }

        public void OnPropertyChanged(HierarchyNode node, int propid)
        {
            foreach (IVsHierarchyEvents sink in eventSinks.Values.ToArray())
                sink.OnPropertyChanged(node.ID, propid, 0);
        }

        #endregion

        #region IVsHierarchy

        public int SetSite(IOleServiceProvider psp)
        {
            OleSite = psp;
            Site = psp == null ? null : new ServiceProvider(psp);
            return VSConstants.S_OK;
        }

        public int GetSite(out IOleServiceProvider ppSP)
        {
            ppSP = OleSite;
            return VSConstants.S_OK;
        }

        public int QueryClose(out int pfCanClose)
        {
            pfCanClose = 1;
            return VSConstants.S_OK;
        }

        public virtual int Close()
        {
            IsClosed = true;
            eventSinks.Clear();
            if (imageHandler != null)
                imageHandler.Close();
            return VSConstants.S_OK;
        }

        public int GetGuidProperty(uint itemid, int propid, out Guid pguid)
        {
            pguid = Guid.Empty;
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null)
                return VSConstants.E_INVALIDARG;
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_TypeGuid:
                    pguid = node.ItemTypeGuid;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_ProjectIDGuid:
                    if (node != this)
                        break;
                    pguid = ProjectIDGuid;
                    return VSConstants.S_OK;
            }
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        public int SetGuidProperty(uint itemid, int propid, ref Guid rguid)
        {
            if (itemid != VSConstants.VSITEMID_ROOT || propid != (int)__VSHPROPID.VSHPROPID_ProjectIDGuid)
                return VSConstants.DISP_E_MEMBERNOTFOUND;
            ProjectIDGuid = rguid;
            return VSConstants.S_OK;
        }

        public int GetProperty(uint itemid, int propid, out object pvar)
        {
            pvar = null;
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null)
                return VSConstants.E_INVALIDARG;
            pvar = node.GetProperty(propid);
            return pvar == null ? VSConstants.DISP_E_MEMBERNOTFOUND : VSConstants.S_OK;
        }

        public int SetProperty(uint itemid, int propid, object var)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null)
                return VSConstants.E_INVALIDARG;
            return node.SetProperty(propid, var);
        }

        public int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested)
        {
            ppHierarchyNested = IntPtr.Zero;
            pitemidNested = VSConstants.VSITEMID_NIL;
            return VSConstants.E_FAIL;
        }

        public int GetCanonicalName(uint itemid, out string pbstrName)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            pbstrName = node == null ? null : node.GetMkDocument();
            return node == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
        }

        public int ParseCanonicalName(string pszName, out uint pitemid)
        {
            pitemid = VSConstants.VSITEMID_NIL;
            if (string.IsNullOrEmpty(pszName))
                return VSConstants.E_INVALIDARG;
            if (string.Equals(GetMkDocument(), pszName, StringComparison.OrdinalIgnoreCase))
            {
                pitemid = VSConstants.VSITEMID_ROOT;
                return VSConstants.S_OK;
            }
            foreach (HierarchyNode node in itemIds.Values)
            {
                if (string.Equals(node.GetMkDocument(), pszName, StringComparison.OrdinalIgnoreCase))
                {
                    pitemid = node.ID;
                    return VSConstants.S_OK;
                }
            }
            return VSConstants.E_FAIL;
        }

        public int AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie)
        {
            pdwCookie = nextCookie++;
            eventSinks[pdwCookie] = pEventSink;
            return VSConstants.S_OK;
        }

        public int UnadviseHierarchyEvents(uint dwCookie)
        {
            eventSinks.Remove(dwCookie);
            return VSConstants.S_OK;
        }

        public int Unused0() { return VSConstants.E_NOTIMPL; }
        public int Unused1() { return VSConstants.E_NOTIMPL; }
        public int Unused2() { return VSConstants.E_NOTIMPL; }
        public int Unused3() { return VSConstants.E_NOTIMPL; }
        public int Unused4() { return VSConstants.E_NOTIMPL; }

        #endregion

        #region IVsUIHierarchy

        public int QueryStatusCommand(uint itemid, ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null || IsClosed)
                return CommandNotSupported;
            for (int i = 0; i < cCmds; i++)
            {
                QueryStatusResult result = QueryStatusResult.NOTSUPPORTED;
                int hr = node.QueryStatus(pguidCmdGroup, prgCmds[i].cmdID, pCmdText, ref result);
                if (hr != VSConstants.S_OK)
                    return hr;
                prgCmds[i].cmdf = (uint)result;
            }
            return VSConstants.S_OK;
        }

        public int ExecCommand(uint itemid, ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null || IsClosed)
                return CommandNotSupported;
            return node.Exec(pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
        }

        #endregion

        #region IVsProject

        /// <summary>
        /// Whether the document is the project file or one of its items: the shell opens a
        /// document (OpenDocumentViaProject) in the project that answers found.
        /// </summary>
        public int IsDocumentInProject(string pszMkDocument, out int pfFound, VSDOCUMENTPRIORITY[] pdwPriority, out uint pitemid)
        {
            pfFound = ErrorHandler.Succeeded(ParseCanonicalName(pszMkDocument, out pitemid)) ? 1 : 0;
            if (pdwPriority != null && pdwPriority.Length > 0)
                pdwPriority[0] = pfFound == 1 ? VSDOCUMENTPRIORITY.DP_Standard : VSDOCUMENTPRIORITY.DP_Unsupported;
            return VSConstants.S_OK;
        }

        public int GetMkDocument(uint itemid, out string pbstrMkDocument)
        {
            return GetCanonicalName(itemid, out pbstrMkDocument);
        }

        /// <summary>
        /// Opens the item's document through its node's document manager; the shell shows the
        /// window.
        /// </summary>
        public int OpenItem(uint itemid, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out IVsWindowFrame ppWindowFrame)
        {
            ppWindowFrame = null;
            HierarchyNode node = NodeFromItemId(itemid);
            DocumentManager manager = node == null || IsClosed ? null : node.GetDocumentManager();
            if (manager == null)
                return VSConstants.E_FAIL;
            return manager.Open(false, false, ref rguidLogicalView, punkDocDataExisting, out ppWindowFrame, WindowFrameShowAction.DontShow);
        }

        /// <summary>
        /// The items offer no services of their own, so the shell uses its own.
        /// </summary>
        public int GetItemContext(uint itemid, out IOleServiceProvider ppSP)
        {
            ppSP = null;
            return VSConstants.S_OK;
        }

        public int GenerateUniqueItemName(uint itemidLoc, string pszExt, string pszSuggestedRoot, out string pbstrItemName)
        {
            // This stub makes no name and returns E_NOTIMPL. The framework's ProjectNode instead
            // builds a name from the suggested root and the extension, adding a number until no
            // existing item or file has that name.
            pbstrItemName = null;
            return VSConstants.E_NOTIMPL;
        }

        #endregion
    }
}
