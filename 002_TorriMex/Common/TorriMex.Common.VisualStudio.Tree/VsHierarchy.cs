/*
 * Presents a tree of ITreeNodeData to the shell's hierarchy window and lets the window walk it one
 * item id at a time. Ids are handed out lazily as the window asks for parents, first children and
 * siblings, and are kept in two inverse dictionaries so an id and its node can be found from
 * either side. Tree changes reach the window through the registered IVsHierarchyEvents sinks
 * (AddNode, DeleteNode, renames). Commands work in two steps: QueryStatusCommand or ExecCommand
 * first records SelectedNode for the item id they get, and then QueryStatus and Exec act on that
 * node, so the per-item call must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace TorriMex.Common.VisualStudio.Tree
{
    /// <summary>
    /// IVsUIHierarchy over a tree of ITreeNodeData: item ids, captions, icons, expansion and the
    /// Properties-window object come from the tree and its IVisualTreeManager. Right-click shows
    /// the node's context menu; commands of the manager's command group go to
    /// IVisualTreeManager.ExcecCommand for the node they were given for.
    /// </summary>
    [ComVisible(true)]
    public class VsHierarchy : IVsUIHierarchy, IOleCommandTarget, IGuiTree
    {
        /// <summary>
        /// Returned for every command this hierarchy leaves to others, including double-click and
        /// Enter, so the window still does its default handling.
        /// </summary>
        private static readonly int NotSupported = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;

        private readonly IVsUIHierarchyWindow hierarchyWindow;
        private readonly ITreeNodeData root;
        private readonly IVisualTreeManager manager;
        /// <summary>
        /// This map and ids are inverse: GetItemId and the constructor add to both, and DeleteNode
        /// removes from both. Ids are never reused because nextId only grows.
        /// </summary>
        private readonly Dictionary<uint, ITreeNodeData> nodes = new Dictionary<uint, ITreeNodeData>();
        private readonly Dictionary<ITreeNodeData, uint> ids = new Dictionary<ITreeNodeData, uint>();
        /// <summary>
        /// Event sinks keyed by the cookie given out in AdviseHierarchyEvents.
        /// </summary>
        private readonly Dictionary<uint, IVsHierarchyEvents> sinks = new Dictionary<uint, IVsHierarchyEvents>();
        /// <summary>
        /// Values the shell sets on the root (parent hierarchy and its item id). GetProperty
        /// returns them before it looks up any node.
        /// </summary>
        private readonly Dictionary<int, object> shellProperties = new Dictionary<int, object>();
        private uint nextId = 1;
        /// <summary>
        /// Cookies start at 1 and are unique for the life of this instance.
        /// </summary>
        private uint nextCookie = 1;
        private IOleServiceProvider site;

        public event NodeAction NodeDeleted;
        public event NodeAction NodeSelected;

        /// <summary>
        /// hierWin may be null; AddNode and Rename then skip the window calls. The manager learns
        /// about this instance only after the maps hold the root.
        /// </summary>
        public VsHierarchy(IVsUIHierarchyWindow hierWin, ITreeNodeData root, IVisualTreeManager visualTreeManager)
        {
            if (root == null)
                throw new ArgumentNullException("root");
            if (visualTreeManager == null)
                throw new ArgumentNullException("visualTreeManager");
            this.hierarchyWindow = hierWin;
            this.root = root;
            this.manager = visualTreeManager;
            // The root is preset, so GetItemId never gives it a counter id.
            nodes[VSConstants.VSITEMID_ROOT] = root;
            ids[root] = VSConstants.VSITEMID_ROOT;
            manager.GuiTree = this;
        }

        /// <summary>
        /// The node the last command was given for.
        /// </summary>
        protected ITreeNodeData SelectedNode { get; private set; }

        protected IVisualTreeManager Manager
        {
            get { return manager; }
        }

        #region Item ids

        /// <summary>
        /// Assigns an id the first time a node is seen, so ids come into being as the shell walks
        /// the tree. For example, the first new node gets 1, the next new one gets 2, and asking
        /// again for the first returns 1. Null maps to VSITEMID_NIL, which the shell reads as "no
        /// item" (for example, the first child of a leaf).
        /// </summary>
        protected uint GetItemId(ITreeNodeData node)
        {
            if (node == null)
                return VSConstants.VSITEMID_NIL;
            uint id;
            if (!ids.TryGetValue(node, out id))
            {
                id = nextId++;
                ids[node] = id;
                nodes[id] = node;
            }
            return id;
        }

        /// <summary>
        /// Returns null for an id that was never assigned or was removed; callers turn that into
        /// E_INVALIDARG or NotSupported.
        /// </summary>
        protected ITreeNodeData GetNode(uint itemid)
        {
            ITreeNodeData node;
            nodes.TryGetValue(itemid, out node);
            return node;
        }

        /// <summary>
        /// Finds the node among its parent's children by reference and takes the one after it. With
        /// children A, B, C, NextSibling(B) is C and NextSibling(C) is null. Each call scans the
        /// list.
        /// </summary>
        private static ITreeNodeData NextSibling(ITreeNodeData node)
        {
            if (node.Parent == null)
                return null;
            return node.Parent.Children.SkipWhile(n => n != node).Skip(1).FirstOrDefault();
        }

        /// <summary>
        /// Takes the child just before the node, or null for the first child. With A, B, C,
        /// PreviousSibling(C) is B and PreviousSibling(A) is null.
        /// </summary>
        private static ITreeNodeData PreviousSibling(ITreeNodeData node)
        {
            return node.Parent == null ? null : node.Parent.Children.TakeWhile(n => n != node).LastOrDefault();
        }

        /// <summary>
        /// Item ids travel in the VARIANT as int; the unchecked cast keeps the bits, so the large
        /// NIL and ROOT constants come out negative.
        /// </summary>
        private static object AsItemId(uint id)
        {
            return unchecked((int)id);
        }

        #endregion

        #region IGuiTree

        /// <summary>
        /// The node must already be in its parent's Children, because its previous sibling is
        /// looked up there. A null Parent is treated as the root, matching GetProperty.
        /// </summary>
        public void AddNode(ITreeNodeData treeNodeData)
        {
            ITreeNodeData parent = treeNodeData.Parent ?? root;
            uint parentId = GetItemId(parent);
            uint previous = GetItemId(PreviousSibling(treeNodeData));
            uint id = GetItemId(treeNodeData);
            // Copied to an array so a sink that unadvises during the callback does not change the
            // collection being enumerated.
            foreach (IVsHierarchyEvents sink in sinks.Values.ToArray())
            {
                sink.OnItemAdded(parentId, previous, id);
                // Tells the window to re-read the parent's expandability, so a parent that had no
                // children gains an expander.
                sink.OnPropertyChanged(parentId, (int)__VSHPROPID.VSHPROPID_Expandable, 0);
            }
            if (hierarchyWindow != null)
                hierarchyWindow.ExpandItem(this, id, EXPANDFLAGS.EXPF_SelectItem);
        }

        /// <summary>
        /// Raises NodeDeleted; when the handlers took the node out of its parent, the hierarchy
        /// window drops it too.
        /// </summary>
        protected void DeleteNode(ITreeNodeData node)
        {
            // The root and null are never deleted.
            if (node == null || node == root)
                return;
            if (NodeDeleted != null)
                NodeDeleted(node);
            // NodeDeleted handlers decide: if the node is still among its parent's children, the
            // deletion is treated as refused and nothing changes in the window.
            if (node.Parent != null && node.Parent.Children.Contains(node))
                return;
            uint id;
            // A node that never got an id was never shown, so there is nothing to tell the sinks.
            if (ids.TryGetValue(node, out id))
            {
                foreach (IVsHierarchyEvents sink in sinks.Values.ToArray())
                    sink.OnItemDeleted(id);
                ids.Remove(node);
                nodes.Remove(id);
            }
        }

        #endregion

        #region IVsHierarchy

        /// <summary>
        /// Unknown item ids give E_INVALIDARG. Unknown properties give DISP_E_MEMBERNOTFOUND, which
        /// leaves the shell to use its defaults.
        /// </summary>
        public virtual int GetProperty(uint itemid, int propid, out object pvar)
        {
            pvar = null;
            if (itemid == VSConstants.VSITEMID_ROOT && shellProperties.TryGetValue(propid, out pvar))
                return VSConstants.S_OK;
            ITreeNodeData node = GetNode(itemid);
            if (node == null)
                return VSConstants.E_INVALIDARG;
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_Parent:
                    // The root reports NIL as its parent. Any other node with a null Parent is
                    // reported as a child of the root.
                    pvar = AsItemId(node == root ? VSConstants.VSITEMID_NIL : GetItemId(node.Parent ?? root));
                    break;
                case __VSHPROPID.VSHPROPID_FirstChild:
                case __VSHPROPID.VSHPROPID_FirstVisibleChild:
                    // Null Children counts as no children, which gives NIL.
                    pvar = AsItemId(GetItemId(node.Children == null ? null : node.Children.FirstOrDefault()));
                    break;
                case __VSHPROPID.VSHPROPID_NextSibling:
                case __VSHPROPID.VSHPROPID_NextVisibleSibling:
                    // Every child counts as visible, so the visible and plain walks are the same.
                    pvar = AsItemId(GetItemId(NextSibling(node)));
                    break;
                case __VSHPROPID.VSHPROPID_Expandable:
                    pvar = node.Children != null && node.Children.Any();
                    break;
                case __VSHPROPID.VSHPROPID_ExpandByDefault:
                    // Every node starts expanded when the manager says so; otherwise only nodes
                    // already marked expanded do.
                    pvar = manager.ExpandedByDefault || node.IsExpanded;
                    break;
                case __VSHPROPID.VSHPROPID_Expanded:
                    pvar = node.IsExpanded;
                    break;
                case __VSHPROPID.VSHPROPID_Caption:
                case __VSHPROPID.VSHPROPID_Name:
                case __VSHPROPID.VSHPROPID_EditLabel:
                    pvar = manager.GetCaption(node);
                    break;
                case __VSHPROPID.VSHPROPID_IconImgList:
                    if (manager.ImageList == null)
                        return VSConstants.DISP_E_MEMBERNOTFOUND;
                    // The shell takes the image list as an int handle.
                    pvar = unchecked((int)manager.ImageList.Handle);
                    break;
                case __VSHPROPID.VSHPROPID_IconIndex:
                case __VSHPROPID.VSHPROPID_OpenFolderIconIndex:
                    if (manager.ImageList == null)
                        return VSConstants.DISP_E_MEMBERNOTFOUND;
                    // The same icon is shown whether or not the node is open.
                    pvar = manager.GetIconIndex(node);
                    break;
                case __VSHPROPID.VSHPROPID_BrowseObject:
                    pvar = manager.GetProperties(node);
                    break;
                default:
                    return VSConstants.DISP_E_MEMBERNOTFOUND;
            }
            return VSConstants.S_OK;
        }

        public virtual int SetProperty(uint itemid, int propid, object var)
        {
            ITreeNodeData node = GetNode(itemid);
            if (node == null)
                return VSConstants.E_INVALIDARG;
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_Expanded:
                    // Stored on the node so later Expanded and ExpandByDefault queries report it.
                    node.IsExpanded = Convert.ToBoolean(var);
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_EditLabel:
                    // The window sends the edited label here. A value that is not a string arrives
                    // as null. The sinks are then told the caption changed, so the window reads it
                    // again through GetCaption.
                    manager.SetCaption(node, var as string);
                    foreach (IVsHierarchyEvents sink in sinks.Values.ToArray())
                        sink.OnPropertyChanged(itemid, (int)__VSHPROPID.VSHPROPID_Caption, 0);
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_ParentHierarchy:
                case __VSHPROPID.VSHPROPID_ParentHierarchyItemid:
                    // The parent-hierarchy values are accepted only for the root and are returned
                    // by GetProperty for the root only.
                    if (itemid != VSConstants.VSITEMID_ROOT)
                        return VSConstants.E_INVALIDARG;
                    shellProperties[propid] = var;
                    return VSConstants.S_OK;
            }
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        public virtual int GetGuidProperty(uint itemid, int propid, out Guid pguid)
        {
            pguid = Guid.Empty;
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        public virtual int SetGuidProperty(uint itemid, int propid, ref Guid rguid)
        {
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        public int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested)
        {
            ppHierarchyNested = IntPtr.Zero;
            pitemidNested = VSConstants.VSITEMID_NIL;
            return VSConstants.E_FAIL;
        }

        /// <summary>
        /// The captions from the root down, joined by '/'.
        /// </summary>
        public int GetCanonicalName(uint itemid, out string pbstrName)
        {
            // Walks the Parent links up, inserting each caption at the front. For root "R", child
            // "A" and grandchild "B", the name is "R/A/B".
            pbstrName = null;
            ITreeNodeData node = GetNode(itemid);
            if (node == null)
                return VSConstants.E_INVALIDARG;
            List<string> parts = new List<string>();
            for (; node != null; node = node.Parent)
                parts.Insert(0, manager.GetCaption(node));
            pbstrName = string.Join("/", parts);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Inverse of GetCanonicalName: "R/A/B" goes from the root to its first child captioned
        /// "A", then to that child's first child captioned "B". With duplicate captions, the first
        /// match wins. "R" alone gives the root.
        /// </summary>
        public int ParseCanonicalName(string pszName, out uint pitemid)
        {
            pitemid = VSConstants.VSITEMID_NIL;
            // A null name is treated as empty, so it matches only a root whose caption equals the
            // empty string.
            string[] parts = (pszName ?? string.Empty).Split('/');
            if (parts[0] != manager.GetCaption(root))
                return VSConstants.E_FAIL;
            ITreeNodeData node = root;
            for (int i = 1; i < parts.Length && node != null; i++)
                node = node.Children.FirstOrDefault(c => manager.GetCaption(c) == parts[i]);
            if (node == null)
                return VSConstants.E_FAIL;
            pitemid = GetItemId(node);
            return VSConstants.S_OK;
        }

        public int SetSite(IOleServiceProvider psp)
        {
            site = psp;
            return VSConstants.S_OK;
        }

        public int GetSite(out IOleServiceProvider ppSP)
        {
            ppSP = site;
            return VSConstants.S_OK;
        }

        public int QueryClose(out int pfCanClose)
        {
            pfCanClose = 1;
            return VSConstants.S_OK;
        }

        public int Close()
        {
            // After this, no sink gets any more notifications.
            sinks.Clear();
            return VSConstants.S_OK;
        }

        public int AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie)
        {
            pdwCookie = nextCookie++;
            sinks[pdwCookie] = pEventSink;
            return VSConstants.S_OK;
        }

        public int UnadviseHierarchyEvents(uint dwCookie)
        {
            sinks.Remove(dwCookie);
            return VSConstants.S_OK;
        }

        public int Unused0() { return VSConstants.E_NOTIMPL; }
        public int Unused1() { return VSConstants.E_NOTIMPL; }
        public int Unused2() { return VSConstants.E_NOTIMPL; }
        public int Unused3() { return VSConstants.E_NOTIMPL; }
        public int Unused4() { return VSConstants.E_NOTIMPL; }

        #endregion

        #region Commands

        public virtual int QueryStatusCommand(uint itemid, ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            // The node is recorded before the status query because Delete and Rename are enabled
            // depending on it. An unknown id leaves the earlier selection in place.
            ITreeNodeData node = GetNode(itemid);
            if (node != null)
                SelectedNode = node;
            return ((IOleCommandTarget)this).QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
        }

        public virtual int ExecCommand(uint itemid, ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            ITreeNodeData node = GetNode(itemid);
            // An unknown item is refused without touching SelectedNode.
            if (node == null)
                return NotSupported;
            SelectedNode = node;
            if (pguidCmdGroup == VSConstants.GUID_VsUIHierarchyWindowCmds)
            {
                switch ((VSConstants.VsUIHierarchyWindowCmdIds)nCmdID)
                {
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_RightClick:
                        if (NodeSelected != null)
                            NodeSelected(node);
                        // The menu's commands come back through Exec, where SelectedNode is
                        // already this node.
                        return ShowContextMenu(node, pvaIn);
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_DoubleClick:
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_EnterKey:
                        if (NodeSelected != null)
                            NodeSelected(node);
                        // Not handled, so the window still expands or collapses the node.
                        return NotSupported;
                }
                // Any other window command is left to the window.
                return NotSupported;
            }
            // Commands of other groups run against the node just recorded.
            return Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
        }

        /// <summary>
        /// Delete and Rename of the standard group act on the selected node; commands of the
        /// manager's command group go to IVisualTreeManager.ExcecCommand.
        /// </summary>
        public virtual int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // Delete and Rename apply only to a non-root selection. Otherwise the call falls
            // through to the manager-group check.
            if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97 && SelectedNode != null && SelectedNode != root)
            {
                switch ((VSConstants.VSStd97CmdID)nCmdID)
                {
                    case VSConstants.VSStd97CmdID.Delete:
                        DeleteNode(SelectedNode);
                        return VSConstants.S_OK;
                    case VSConstants.VSStd97CmdID.Rename:
                        if (hierarchyWindow == null)
                            return NotSupported;
                        // Starts label editing in the window; the new text comes back through
                        // SetProperty with EditLabel.
                        return hierarchyWindow.ExpandItem(this, GetItemId(SelectedNode), EXPANDFLAGS.EXPF_EditItemLabel);
                }
            }
            if (IsManagerGroup(pguidCmdGroup))
            {
                // Every command id of the manager's group is passed on. SelectedNode is null if no
                // per-item call has come yet.
                manager.ExcecCommand((int)nCmdID, SelectedNode);
                return VSConstants.S_OK;
            }
            return NotSupported;
        }

        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            bool standard = pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97;
            // Other groups are refused as a whole.
            if (!standard && !IsManagerGroup(pguidCmdGroup))
                return NotSupported;
            for (int i = 0; i < cCmds; i++)
            {
                if (standard)
                {
                    VSConstants.VSStd97CmdID cmd = (VSConstants.VSStd97CmdID)prgCmds[i].cmdID;
                    bool onNode = SelectedNode != null && SelectedNode != root;
                    // In the standard group only Delete and Rename on a non-root node are offered.
                    // Any other command in the array makes the whole call return NotSupported.
                    if ((cmd != VSConstants.VSStd97CmdID.Delete && cmd != VSConstants.VSStd97CmdID.Rename) || !onNode)
                        return NotSupported;
                }
                // Commands of the manager's group are always reported as supported and enabled.
                prgCmds[i].cmdf = (uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED);
            }
            return VSConstants.S_OK;
        }

        private bool IsManagerGroup(Guid group)
        {
            // Read on each call, so a change of the manager's menu takes effect at once. A null
            // menu matches no group.
            ContextMenuId menu = manager.ContextMenuId;
            return menu != null && menu.ClsidActive == group;
        }

        /// <summary>
        /// Shows the node's context menu (the root's when the node has none of its own) at the
        /// screen point packed into pvaIn.
        /// </summary>
        private int ShowContextMenu(ITreeNodeData node, IntPtr pvaIn)
        {
            ContextMenuId menu = manager.GetNodeContextMenuId(node);
            // Only the root falls back to the manager's menu. Another node without a menu shows
            // nothing, and the call still returns S_OK.
            if (menu == null && node == root)
                menu = manager.ContextMenuId;
            IVsUIShell shell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (menu == null || shell == null)
                return VSConstants.S_OK;
            // The low 16 bits carry x and the high bits carry y; 0x00C80064 gives x 100 and y 200.
            // The casts to short keep negative coordinates, so 0xFFFF becomes -1.
            uint packed = pvaIn == IntPtr.Zero ? 0 : Convert.ToUInt32(Marshal.GetObjectForNativeVariant(pvaIn));
            POINTS[] points = { new POINTS { x = (short)(packed & 0xffff), y = (short)(packed >> 16) } };
            Guid group = menu.ClsidActive;
            // This hierarchy is the command target, so the chosen menu item arrives through
            // QueryStatus and Exec.
            return shell.ShowContextMenu(0, ref group, menu.MenuId, points, this);
        }

        #endregion
    }
}
