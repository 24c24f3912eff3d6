// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Opens the document of a node in the shell's editor for it.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class DocumentManager
    {
        private readonly HierarchyNode node;

        protected DocumentManager(HierarchyNode node)
        {
            this.node = node;
        }

        protected HierarchyNode Node
        {
            get { return node; }
        }

        /// <summary>
        /// Opens the node's document with the standard editor for it (or the Open With dialog),
        /// reusing docDataExisting when given, records the document cookie on the node and shows
        /// the window as asked.
        /// </summary>
        public virtual int Open(bool newFile, bool openWith, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame windowFrame, WindowFrameShowAction windowFrameAction)
        {
            windowFrame = null;
            if (node == null || node.ProjectMgr == null || node.ProjectMgr.IsClosed || node.ProjectMgr.Site == null)
                return VSConstants.E_FAIL;
            IVsUIShellOpenDocument openDocument = node.ProjectMgr.Site.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            if (openDocument == null)
                return VSConstants.E_FAIL;

            string path = GetFullPathForDocument();
            node.ProjectMgr.OnOpenItem(path);
            __VSOSEFLAGS flags = openWith ? __VSOSEFLAGS.OSE_UseOpenWithDialog : __VSOSEFLAGS.OSE_ChooseBestStdEditor;
            if (newFile)
                flags |= __VSOSEFLAGS.OSE_OpenAsNewFile;
            int hr = openDocument.OpenStandardEditor((uint)flags, path, ref logicalView, GetOwnerCaption(), node.ProjectMgr, node.ID,
                docDataExisting, node.ProjectMgr.OleSite, out windowFrame);
            if (ErrorHandler.Failed(hr) || windowFrame == null)
                return hr;

            object cookie;
            if (ErrorHandler.Succeeded(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocCookie, out cookie)) && cookie != null)
                node.DocCookie = cookie is int ? unchecked((uint)(int)cookie) : Convert.ToUInt32(cookie);
            switch (windowFrameAction)
            {
                case WindowFrameShowAction.Show:
                    return windowFrame.Show();
                case WindowFrameShowAction.ShowNoActivate:
                    return windowFrame.ShowNoActivate();
                case WindowFrameShowAction.Hide:
                    return windowFrame.Hide();
            }
            return hr;
        }

        /// <summary>
        /// Caption of the document window's owner: the project's caption.
        /// </summary>
        protected string GetOwnerCaption()
        {
            return node.ProjectMgr == null ? string.Empty : node.ProjectMgr.Caption;
        }

        protected string GetFullPathForDocument()
        {
            return node.GetMkDocument();
        }

        /// <summary>
        /// Closes the frame without saving and clears the reference.
        /// </summary>
        protected static void CloseWindowFrame(ref IVsWindowFrame windowFrame)
        {
            if (windowFrame == null)
                return;
            try
            {
                windowFrame.CloseFrame((uint)__FRAMECLOSE.FRAMECLOSE_NoSave);
            }
            finally
            {
                windowFrame = null;
            }
        }
    }

    /// <summary>
    /// Opens a file node's document, reusing the document data the shell already holds for it.
    /// </summary>
    [CLSCompliant(false)]
    public class FileDocumentManager : DocumentManager
    {
        public FileDocumentManager(FileNode node)
            : base(node)
        {
        }

        public int Open(bool newFile, bool openWith, WindowFrameShowAction windowFrameAction)
        {
            Guid logicalView = Guid.Empty;
            IVsWindowFrame frame;
            IntPtr docData = IntPtr.Zero;
            IVsRunningDocumentTable table = Node.ProjectMgr == null || Node.ProjectMgr.Site == null ? null
                : Node.ProjectMgr.Site.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            try
            {
                if (table != null)
                {
                    IVsHierarchy hierarchy;
                    uint itemId, cookie;
                    table.FindAndLockDocument((uint)_VSRDTFLAGS.RDT_NoLock, GetFullPathForDocument(), out hierarchy, out itemId, out docData, out cookie);
                }
                return Open(newFile, openWith, ref logicalView, docData, out frame, windowFrameAction);
            }
            finally
            {
                if (docData != IntPtr.Zero)
                    Marshal.Release(docData);
            }
        }
    }
}
