using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace TorriMex.Common.VisualStudio.Tree
{
    /// <summary>
    /// Tool window whose content is the shell's hierarchy window (a tree view like Solution
    /// Explorer) showing one IVsUIHierarchy, which ReplaceHierarchy swaps.
    /// </summary>
    public class VsHierarchyWindowPane : ToolWindowPane
    {
        private const uint HierarchyFlags = (uint)(__UIHWINFLAGS.UIHWF_ForceSingleSelect | __UIHWINFLAGS.UIHWF_SupportToolWindowToolbars
            | __UIHWINFLAGS.UIHWF_RouteCmdidDelete | __UIHWINFLAGS.UIHWF_DoNotSortRootNodes);

        private IVsUIHierarchy hierarchy;

        public VsHierarchyWindowPane()
            : base(null)
        {
            // The frame creates the shell's hierarchy window as this tool window's view.
            ToolClsid = VSConstants.CLSID_VsUIHierarchyWindow;
        }

        /// <summary>
        /// The hierarchy window; null until the tool window is created.
        /// </summary>
        public IVsUIHierarchyWindow HierarchyWindow { get; private set; }

        /// <summary>
        /// The hierarchy shown now.
        /// </summary>
        public IVsUIHierarchy Hierarchy
        {
            get { return hierarchy; }
        }

        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            IVsWindowFrame frame = Frame as IVsWindowFrame;
            object view = null;
            if (frame != null)
                ErrorHandler.ThrowOnFailure(frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out view));
            HierarchyWindow = view as IVsUIHierarchyWindow;
            // A hierarchy given before the window existed is shown now.
            if (hierarchy != null && HierarchyWindow != null)
            {
                IVsUIHierarchy pending = hierarchy;
                hierarchy = null;
                ReplaceHierarchy(pending);
            }
        }

        /// <summary>
        /// Shows the new hierarchy in place of the current one.
        /// </summary>
        public void ReplaceHierarchy(IVsUIHierarchy newHierarchy)
        {
            if (HierarchyWindow == null)
            {
                hierarchy = newHierarchy;
                return;
            }
            if (hierarchy == null)
            {
                object unknown;
                ErrorHandler.ThrowOnFailure(HierarchyWindow.Init(newHierarchy, HierarchyFlags, out unknown));
            }
            else
            {
                ErrorHandler.ThrowOnFailure(HierarchyWindow.RemoveUIHierarchy(hierarchy));
                ErrorHandler.ThrowOnFailure(HierarchyWindow.AddUIHierarchy(newHierarchy, HierarchyFlags));
                hierarchy.Close();
            }
            hierarchy = newHierarchy;
        }
    }
}
