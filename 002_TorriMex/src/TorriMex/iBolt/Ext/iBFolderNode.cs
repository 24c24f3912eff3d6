/*
 * Project folder node for Solution Explorer that reports a fixed sort priority of 500 and hides
 * renaming and adding items or subfolders.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Project;

namespace TorriMex.iBolt.Ext
{
    public class iBFolderNode : FolderNode
    {
        public override int SortPriority
        {
            get
            {
                return 500;
            }
        }
        public iBFolderNode(ProjectNode root, string relativePath, ProjectElement element)
            : base(root, relativePath, element)
        { 
        }

        public override string GetEditLabel()
        {
            // This will remove the RENAME command from the context menu in Solution Explorer.
            return null;
        }


        /// <summary>
        /// Rename, Add New Item, Add Existing Item and New Folder from the standard command set are
        /// marked invisible and reported as handled with S_OK; every other command goes to the base
        /// folder node.
        /// </summary>
        protected override int QueryStatusOnNode(Guid cmdGroup, uint cmd, IntPtr pCmdText, ref QueryStatusResult result)
        {
            if (cmdGroup == VsMenus.guidStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)cmd)
                {
                    case VSConstants.VSStd97CmdID.Rename:
                    case VSConstants.VSStd97CmdID.AddNewItem:
                    case VSConstants.VSStd97CmdID.AddExistingItem:
                    case VSConstants.VSStd97CmdID.NewFolder:
                        
                        result |= QueryStatusResult.INVISIBLE;
                        return VSConstants.S_OK;
                }
            }

            return base.QueryStatusOnNode(cmdGroup, cmd, pCmdText, ref result);
        }
    }
}
