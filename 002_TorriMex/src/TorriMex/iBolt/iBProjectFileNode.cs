using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Project.Automation;
using Microsoft.VisualStudio.Shell.Interop;

namespace TorriMex.iBolt
{
    /// <summary>
    /// A file of a studio project. Besides the shell's properties it answers iBPropID_FileName
    /// (its full path) and iBPropID_NodeObject (itself); asked for its parent hierarchy it gives
    /// itself, which the package's Insert Flow reads to find the selected business process.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class iBProjectFileNode : FileNode
    {
        public iBProjectFileNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
        }

        public iBoltNodeType NodeType { get; set; }

        public override object GetProperty(int propId)
        {
            if (propId == (int)__VSHPROPID.VSHPROPID_ParentHierarchy)
                return this;
            object value;
            return GetItemProperty(this, propId, out value) ? value : base.GetProperty(propId);
        }

        public override int SetProperty(int propid, object value)
        {
            object current;
            return GetItemProperty(this, propid, out current) ? VSConstants.S_OK : base.SetProperty(propid, value);
        }

        /// <summary>
        /// The iBPropID properties of a file node; they follow the node, so setting them changes
        /// nothing.
        /// </summary>
        internal static bool GetItemProperty(FileNode node, int propId, out object value)
        {
            switch ((iBPropID)propId)
            {
                case iBPropID.iBPropID_FileName:
                    value = node.Url;
                    return true;
                case iBPropID.iBPropID_NodeObject:
                    value = node;
                    return true;
            }
            value = null;
            return false;
        }
    }

    /// <summary>
    /// A file of a studio project shown below the file it depends on (flows and the flow and
    /// business-process repositories below their .bp file).
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class iBDependentFileNode : DependentFileNode
    {
        /// <summary>
        /// Made once by GetAutomationObject.
        /// </summary>
        protected object automationObject;

        public iBDependentFileNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
        }

        public iBoltNodeType NodeType { get; set; }

        public override object GetAutomationObject()
        {
            if (automationObject == null && ProjectMgr != null)
                automationObject = new OAiBProjectFileItem(ProjectMgr.GetAutomationObject() as OAProject, this);
            return automationObject;
        }

        public override object GetProperty(int propId)
        {
            object value;
            return iBProjectFileNode.GetItemProperty(this, propId, out value) ? value : base.GetProperty(propId);
        }

        public override int SetProperty(int propid, object value)
        {
            object current;
            return iBProjectFileNode.GetItemProperty(this, propid, out current) ? VSConstants.S_OK : base.SetProperty(propid, value);
        }
    }

    /// <summary>
    /// Automation object of a file of a studio project: its project and node.
    /// </summary>
    [ComVisible(true)]
    public class OAiBProjectFileItem
    {
        public OAiBProjectFileItem(OAProject project, FileNode node)
        {
            Project = project;
            Node = node;
        }

        public OAProject Project { get; private set; }

        public FileNode Node { get; private set; }

        public string Name
        {
            get { return Node.Caption; }
        }

        public string FileName
        {
            get { return Node.Url; }
        }
    }
}
