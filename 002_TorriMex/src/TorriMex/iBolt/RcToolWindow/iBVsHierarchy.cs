using System;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using EnvDTE80;
using EnvDTE;
using System.Windows;
using Microsoft.VisualStudio.Text;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Classes;
using TorriMex.Common.VisualStudio.Tree;

namespace TorriMex.iBolt.RcToolWindow
{
    /// <summary>
    /// Resource tree hierarchy that routes package menu commands to the tree manager.
    /// </summary>
    class iBVsHierarchy : VsHierarchy
    {
        VisualTreeManager treeManager;


        public iBVsHierarchy(IVsUIHierarchyWindow hierWin, ITreeNodeData root, IVisualTreeManager visualTreeManager) :
            base(hierWin, root, visualTreeManager)
        {
            // The cast throws if the supplied manager is not a VisualTreeManager.
            treeManager = (VisualTreeManager)visualTreeManager;
        }

        public override int Exec(ref Guid guidCmdGroup, uint nCmdId, uint nCmdExecOpt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // Only the package's own command set is handled here; other groups fall through to the
            // not-supported return.
            if (guidCmdGroup.Equals(iBGuids.guidiBoltPackageCmdSet))
            {
                switch (nCmdId)
                {
                    case 4193:
                        treeManager.ShowResourceDialog();
                        break;
                    case 4195:
                        treeManager.openLoadResourceWindow();
                        break;
                    case 4196:
                        treeManager.OpenFileDialog();
                        break;
                }

            }


            // OLECMDERR_E_NOTSUPPORTED
            return unchecked((int)0x80040100);
        }
    }
}
