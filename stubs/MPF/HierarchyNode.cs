// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// A node of a project's tree: item id, parent and children, caption, icon and the shell
    /// properties and commands of the item. The ProjectNode at the root answers the shell for
    /// all its nodes.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public abstract class HierarchyNode
    {
        public const int NoImage = -1;

        private HierarchyNode parentNode;
        private HierarchyNode firstChild;
        private HierarchyNode nextSibling;
        private NodeProperties nodeProperties;
        private bool isExpanded;

        /// <summary>
        /// For the ProjectNode, which is its own root.
        /// </summary>
        protected HierarchyNode()
        {
            ID = VSConstants.VSITEMID_NIL;
        }

        /// <summary>
        /// A node of the project root, standing for the item element (null for none). A node made
        /// without a root gets no item id.
        /// </summary>
        protected HierarchyNode(ProjectNode root, ProjectElement element)
        {
            ProjectMgr = root;
            ItemNode = element;
            ID = root == null ? VSConstants.VSITEMID_NIL : root.AddItemId(this);
        }

        #region properties

        public uint ID { get; protected set; }

        public ProjectNode ProjectMgr { get; protected set; }

        public ProjectElement ItemNode { get; protected set; }

        public HierarchyNode Parent
        {
            get { return parentNode; }
        }

        public HierarchyNode FirstChild
        {
            get { return firstChild; }
        }

        public HierarchyNode NextSibling
        {
            get { return nextSibling; }
        }

        public abstract string Caption { get; }

        public abstract string Url { get; }

        public virtual Guid ItemTypeGuid
        {
            get { return Guid.Empty; }
        }

        /// <summary>
        /// Id of the context menu shown on right-click (a menu of VsMenus.guidSHLMainMenu).
        /// </summary>
        public virtual int MenuCommandId
        {
            get { return VsMenus.IDM_VS_CTXT_NOCOMMANDS; }
        }

        /// <summary>
        /// Index in the project's ImageHandler; NoImage for the shell's default icon.
        /// </summary>
        public virtual int ImageIndex
        {
            get { return NoImage; }
        }

        /// <summary>
        /// Children are kept in ascending order of this value (insertion order among equals).
        /// </summary>
        public virtual int SortPriority
        {
            get { return 1000; }
        }

        /// <summary>
        /// The node offers View Designer, which runs its default action.
        /// </summary>
        public bool HasDesigner { get; set; }

        /// <summary>
        /// Running-document-table cookie of the node's open document; 0 when none.
        /// </summary>
        public uint DocCookie { get; set; }

        /// <summary>
        /// The object the Properties window shows for the node (made once by CreatePropertiesObject).
        /// </summary>
        public NodeProperties NodeProperties
        {
            get { return nodeProperties ?? (nodeProperties = CreatePropertiesObject()); }
        }

        #endregion

        #region tree

        /// <summary>
        /// Adds the node among the children by SortPriority and tells the shell.
        /// </summary>
        public virtual void AddChild(HierarchyNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            node.parentNode = this;
            HierarchyNode previous = null;
            for (HierarchyNode n = firstChild; n != null && n.SortPriority <= node.SortPriority; n = n.nextSibling)
                previous = n;
            if (previous == null)
            {
                node.nextSibling = firstChild;
                firstChild = node;
            }
            else
            {
                node.nextSibling = previous.nextSibling;
                previous.nextSibling = node;
            }
            if (ProjectMgr != null)
                ProjectMgr.OnItemAdded(this, node);
        }

        public virtual void RemoveChild(HierarchyNode node)
        {
            if (firstChild == node)
                firstChild = node.nextSibling;
            else
            {
                for (HierarchyNode n = firstChild; n != null; n = n.nextSibling)
                {
                    if (n.nextSibling == node)
                    {
                        n.nextSibling = node.nextSibling;
                        break;
                    }
                }
            }
            node.parentNode = null;
            node.nextSibling = null;
            if (ProjectMgr != null)
                ProjectMgr.OnItemDeleted(node);
        }

        /// <summary>
        /// Adds every node of type T below this one, depth first, to the list.
        /// </summary>
        public void FindNodesOfType<T>(List<T> nodes) where T : HierarchyNode
        {
            for (HierarchyNode n = firstChild; n != null; n = n.nextSibling)
            {
                T found = n as T;
                if (found != null)
                    nodes.Add(found);
                n.FindNodesOfType(nodes);
            }
        }

        /// <summary>
        /// Takes the node and its children out of the project (and their files off the disk when
        /// removeFromStorage is set) and saves the project file.
        /// </summary>
        public virtual void Remove(bool removeFromStorage)
        {
            string path = GetMkDocument();
            while (firstChild != null)
                firstChild.Remove(removeFromStorage);
            if (ItemNode != null)
                ItemNode.RemoveFromProjectFile();
            if (removeFromStorage)
                DeleteFromStorage(path);
            if (parentNode != null)
                parentNode.RemoveChild(this);
            if (ProjectMgr != null)
            {
                ProjectMgr.RemoveItemId(this);
                ProjectMgr.Save();
            }
        }

        #endregion

        #region shell properties

        public virtual object GetIconHandle(bool open)
        {
            if (ImageIndex == NoImage || ProjectMgr == null)
                return null;
            IntPtr handle = ProjectMgr.ImageHandler.GetIconHandle(ImageIndex);
            return handle == IntPtr.Zero ? null : (object)handle;
        }

        public virtual object GetAutomationObject()
        {
            return null;
        }

        /// <summary>
        /// Text offered for renaming the node; null when the node cannot be renamed.
        /// </summary>
        public virtual string GetEditLabel()
        {
            return null;
        }

        public virtual int SetEditLabel(string label)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// The document moniker of the node.
        /// </summary>
        public virtual string GetMkDocument()
        {
            return Url;
        }

        private static object AsItemId(HierarchyNode node)
        {
            return unchecked((int)(node == null ? VSConstants.VSITEMID_NIL : node.ID));
        }

        /// <summary>
        /// Value of a __VSHPROPID property; null when the node has none.
        /// </summary>
        public virtual object GetProperty(int propId)
        {
            switch ((__VSHPROPID)propId)
            {
                case __VSHPROPID.VSHPROPID_Caption:
                case __VSHPROPID.VSHPROPID_Name:
                    return Caption;
                case __VSHPROPID.VSHPROPID_SaveName:
                    return Url;
                case __VSHPROPID.VSHPROPID_EditLabel:
                    return GetEditLabel();
                case __VSHPROPID.VSHPROPID_Parent:
                    return AsItemId(parentNode);
                case __VSHPROPID.VSHPROPID_FirstChild:
                case __VSHPROPID.VSHPROPID_FirstVisibleChild:
                    return AsItemId(firstChild);
                case __VSHPROPID.VSHPROPID_NextSibling:
                case __VSHPROPID.VSHPROPID_NextVisibleSibling:
                    return AsItemId(nextSibling);
                case __VSHPROPID.VSHPROPID_Expandable:
                    return firstChild != null;
                case __VSHPROPID.VSHPROPID_Expanded:
                    return isExpanded;
                case __VSHPROPID.VSHPROPID_IconImgList:
                    if (ProjectMgr == null || ProjectMgr.ImageHandler.ImageList == null || ProjectMgr.ImageHandler.ImageList.Images.Count == 0)
                        return null;
                    return unchecked((int)ProjectMgr.ImageHandler.ImageList.Handle);
                case __VSHPROPID.VSHPROPID_IconIndex:
                case __VSHPROPID.VSHPROPID_OpenFolderIconIndex:
                    return ImageIndex == NoImage ? null : (object)ImageIndex;
                case __VSHPROPID.VSHPROPID_IconHandle:
                    return GetIconHandle(false);
                case __VSHPROPID.VSHPROPID_OpenFolderIconHandle:
                    return GetIconHandle(true);
                case __VSHPROPID.VSHPROPID_OverlayIconIndex:
                    return CanShowDefaultIcon() ? (int)VSOVERLAYICON.OVERLAYICON_NONE : (int)__VSOVERLAYICON2.OVERLAYICON_NOTONDISK;
                case __VSHPROPID.VSHPROPID_ItemDocCookie:
                    return DocCookie == 0 ? null : (object)unchecked((int)DocCookie);
                case __VSHPROPID.VSHPROPID_BrowseObject:
                    return NodeProperties;
                case __VSHPROPID.VSHPROPID_ExtObject:
                    return GetAutomationObject();
                case __VSHPROPID.VSHPROPID_SortPriority:
                    return SortPriority;
            }
            return null;
        }

        public virtual int SetProperty(int propid, object value)
        {
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_Expanded:
                    isExpanded = Convert.ToBoolean(value);
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_EditLabel:
                    return SetEditLabel(value as string);
            }
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        protected virtual NodeProperties CreatePropertiesObject()
        {
            return new NodeProperties(this);
        }

        /// <summary>
        /// Whether the item is present (a node that cannot shows the not-on-disk overlay).
        /// </summary>
        protected virtual bool CanShowDefaultIcon()
        {
            return false;
        }

        #endregion

        #region documents and storage

        /// <summary>
        /// Opens the node's document; null for a node without one.
        /// </summary>
        protected internal virtual DocumentManager GetDocumentManager()
        {
            return null;
        }

        /// <summary>
        /// Double-click, Enter and Open: opens the node's document.
        /// </summary>
        protected virtual void DoDefaultAction()
        {
            DocumentManager manager = GetDocumentManager();
            if (manager == null)
                return;
            Guid logicalView = Guid.Empty;
            IVsWindowFrame frame;
            manager.Open(false, false, ref logicalView, IntPtr.Zero, out frame, WindowFrameShowAction.Show);
        }

        internal void RunDefaultAction()
        {
            DoDefaultAction();
        }

        protected internal virtual void DeleteFromStorage(string path)
        {
        }

        protected virtual bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            return false;
        }

        #endregion

        #region commands

        private const int NotSupported = OleConstants.OLECMDERR_E_NOTSUPPORTED;

        /// <summary>
        /// State of a command on this node: Delete and Remove when the node can be deleted,
        /// Rename when it has an edit label, Open when it has a document, View Designer when it
        /// has a designer.
        /// </summary>
        protected virtual int QueryStatusOnNode(Guid cmdGroup, uint cmd, IntPtr pCmdText, ref QueryStatusResult result)
        {
            if (cmdGroup == VsMenus.guidStandardCommandSet97)
            {
                bool available = false;
                switch ((VSConstants.VSStd97CmdID)cmd)
                {
                    case VSConstants.VSStd97CmdID.Delete:
                        available = CanDeleteItem(__VSDELETEITEMOPERATION.DELITEMOP_DeleteFromStorage);
                        break;
                    case VSConstants.VSStd97CmdID.Remove:
                        available = CanDeleteItem(__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject);
                        break;
                    case VSConstants.VSStd97CmdID.Rename:
                        available = GetEditLabel() != null;
                        break;
                    case VSConstants.VSStd97CmdID.Open:
                        available = GetDocumentManager() != null;
                        break;
                    case VSConstants.VSStd97CmdID.ViewForm:
                        available = HasDesigner;
                        break;
                }
                if (available)
                {
                    result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                    return VSConstants.S_OK;
                }
            }
            return NotSupported;
        }

        /// <summary>
        /// Runs a command on this node: the hierarchy window's double-click, Enter and right-click,
        /// and the standard Delete, Remove, Open and View Designer.
        /// </summary>
        protected virtual int ExecCommandOnNode(Guid cmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (cmdGroup == VSConstants.GUID_VsUIHierarchyWindowCmds)
            {
                switch ((VSConstants.VsUIHierarchyWindowCmdIds)cmd)
                {
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_DoubleClick:
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_EnterKey:
                        if (GetDocumentManager() == null)
                            return NotSupported;
                        DoDefaultAction();
                        return VSConstants.S_OK;
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_RightClick:
                        return ShowContextMenu(pvaIn);
                }
                return NotSupported;
            }
            if (cmdGroup == VsMenus.guidStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)cmd)
                {
                    case VSConstants.VSStd97CmdID.Delete:
                        if (!CanDeleteItem(__VSDELETEITEMOPERATION.DELITEMOP_DeleteFromStorage))
                            return NotSupported;
                        Remove(true);
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Remove:
                        if (!CanDeleteItem(__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject))
                            return NotSupported;
                        Remove(false);
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Open:
                    case VSConstants.VSStd97CmdID.ViewForm:
                        DoDefaultAction();
                        return VSConstants.S_OK;
                }
            }
            return NotSupported;
        }

        internal int QueryStatus(Guid cmdGroup, uint cmd, IntPtr pCmdText, ref QueryStatusResult result)
        {
            return QueryStatusOnNode(cmdGroup, cmd, pCmdText, ref result);
        }

        internal int Exec(Guid cmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            return ExecCommandOnNode(cmdGroup, cmd, nCmdexecopt, pvaIn, pvaOut);
        }

        /// <summary>
        /// Shows the MenuCommandId menu at the screen point packed into pvaIn.
        /// </summary>
        private int ShowContextMenu(IntPtr pvaIn)
        {
            IVsUIShell shell = ProjectMgr == null || ProjectMgr.Site == null ? null : ProjectMgr.Site.GetService(typeof(SVsUIShell)) as IVsUIShell;
            if (shell == null)
                return NotSupported;
            uint packed = pvaIn == IntPtr.Zero ? 0 : Convert.ToUInt32(Marshal.GetObjectForNativeVariant(pvaIn));
            POINTS[] points = { new POINTS { x = (short)(packed & 0xffff), y = (short)(packed >> 16) } };
            Guid menuGroup = VsMenus.guidSHLMainMenu;
            return shell.ShowContextMenu(0, ref menuGroup, MenuCommandId, points, null);
        }

        #endregion
    }
}
