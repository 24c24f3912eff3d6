/*
 * Specializes the Visual Studio hierarchy tree so that three commands of the package's command set
 * open the resource dialog, the load window or the save-as file dialog through the visual tree
 * manager, while every other command falls through to the base VsHierarchy.
 */
using System;
using Microsoft.VisualStudio;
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
    class iBVsHierarchy : VsHierarchy
    {
        VisualTreeManager treeManager;


        public iBVsHierarchy(IVsUIHierarchyWindow hierWin, ITreeNodeData root, IVisualTreeManager visualTreeManager) :
            base(hierWin, root, visualTreeManager)
        {
            // Exec needs the dialog methods of VisualTreeManager, so any other IVisualTreeManager
            // passed in makes this constructor throw InvalidCastException.
            treeManager = (VisualTreeManager)visualTreeManager;
        }

        public override int Exec(ref Guid guidCmdGroup, uint nCmdId, uint nCmdExecOpt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // Add, Load and Save As of the package's own command set are handled here.
            if (guidCmdGroup.Equals(iBGuids.guidiBoltPackageCmdSet))
            {
                switch (nCmdId)
                {
                    case iBPkgCmdIDList.cmdidAddRc:
                        treeManager.ShowResourceDialog();
                        // Returning S_OK right after the dialog call tells the shell the command
                        // was handled, so base.Exec never sees it.
                        return VSConstants.S_OK;
                    case iBPkgCmdIDList.cmdidLoadResource:
                        treeManager.openLoadResourceWindow();
                        return VSConstants.S_OK;
                    case iBPkgCmdIDList.cmdidSaveAsResource:
                        treeManager.OpenFileDialog();
                        return VSConstants.S_OK;
                }

            }


            // Delete (4194), the Delete and Rename of the standard group and the rest go as in
            // any tree.
            return base.Exec(ref guidCmdGroup, nCmdId, nCmdExecOpt, pvaIn, pvaOut);
        }
    }
}
