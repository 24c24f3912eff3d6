/*
 * Defines a project-tree node for the Visual Studio project system. It shows a fixed caption and
 * image index 1 and otherwise defers to iBProjectFileNode, except that it refuses commands once
 * its project manager is gone.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Build.Execution;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Shell.Interop;

namespace TorriMex.iBolt.NodeTypes.Mapper
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    public class iBMapperVirtualNode : iBProjectFileNode
    {
        public iBMapperVirtualNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
        }
        public override string Caption
        {
            get { return "BBBB"; }
        }

        public override int ImageIndex
        {
            get
            {
                return 1;
            }
        }
        protected internal override DocumentManager GetDocumentManager()
        {
            return base.GetDocumentManager();
        }
        protected override void DoDefaultAction()
        {
            base.DoDefaultAction();
        }
        /// <summary>
        /// Returns OLECMDERR_E_NOTSUPPORTED when ProjectMgr is null or closed, so no command
        /// reaches the base handler after the project has closed.
        /// </summary>
        protected override int ExecCommandOnNode(Guid cmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (this.ProjectMgr == null || this.ProjectMgr.IsClosed)
            {
                return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;
            }

            return base.ExecCommandOnNode(cmdGroup, cmd, nCmdexecopt, pvaIn, pvaOut);
        }
		
        /// <summary>
        /// Returns a plain NodeProperties for this node rather than a derived properties class.
        /// </summary>
        protected override NodeProperties CreatePropertiesObject()
        {
            return new NodeProperties(this);
        }
    }
}
