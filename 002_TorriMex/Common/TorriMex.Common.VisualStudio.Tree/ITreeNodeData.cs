using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorriMex.Common.VisualStudio.Tree
{
    /// <summary>
    /// One item of a tree shown by VsHierarchy.
    /// </summary>
    public interface ITreeNodeData
    {
        IEnumerable<ITreeNodeData> Children { get; }

        /// <summary>
        /// Null for the root.
        /// </summary>
        ITreeNodeData Parent { get; }

        bool IsExpanded { get; set; }
    }

    /// <summary>
    /// A tree item that carries the data it stands for and the object shown in the Properties
    /// window when it is selected.
    /// </summary>
    public interface IIBoltTreeNodeData : ITreeNodeData
    {
        object DataContext { get; set; }

        object NodeProperties { get; set; }
    }

    public delegate void NodeAction(ITreeNodeData treeNodeData);

    /// <summary>
    /// The visual tree as seen by its manager: adds nodes and reports deletions and selections.
    /// </summary>
    public interface IGuiTree
    {
        /// <summary>
        /// Shows a node already placed among its parent's children.
        /// </summary>
        void AddNode(ITreeNodeData treeNodeData);

        /// <summary>
        /// The user asked to delete the node.
        /// </summary>
        event NodeAction NodeDeleted;

        /// <summary>
        /// The user chose the node (double-click, Enter or right-click).
        /// </summary>
        event NodeAction NodeSelected;
    }

    /// <summary>
    /// A shell menu: the command group and the menu id.
    /// </summary>
    public class ContextMenuId
    {
        public Guid ClsidActive { get; set; }

        public int MenuId { get; set; }
    }

    /// <summary>
    /// Supplies what VsHierarchy shows for the nodes of its tree and runs their commands.
    /// </summary>
    public interface IVisualTreeManager
    {
        /// <summary>
        /// Context menu of the root; its group is also the command group handed to ExcecCommand.
        /// </summary>
        ContextMenuId ContextMenuId { get; }

        bool ExpandedByDefault { get; }

        /// <summary>
        /// Icons of the nodes; null for none.
        /// </summary>
        ImageList ImageList { get; }

        /// <summary>
        /// Set by VsHierarchy to itself.
        /// </summary>
        IGuiTree GuiTree { get; set; }

        string GetCaption(ITreeNodeData treeNodeData);

        void SetCaption(ITreeNodeData treeNodeData, string caption);

        int GetIconIndex(ITreeNodeData treeNodeData);

        /// <summary>
        /// Null for a node without a context menu.
        /// </summary>
        ContextMenuId GetNodeContextMenuId(ITreeNodeData treeNodeData);

        /// <summary>
        /// The object the Properties window shows for the node.
        /// </summary>
        object GetProperties(ITreeNodeData treeNodeData);

        void ExcecCommand(int CommdID, ITreeNodeData treeNodeData);
    }
}
