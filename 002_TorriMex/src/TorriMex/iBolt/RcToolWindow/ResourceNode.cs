/*
 * Resource tree node holding display text, a node type and two untyped payloads, linked to its
 * parent and children. Constructing a node with a parent appends it to that parent's child list,
 * so the tree is built through constructor calls. The explicit interface members expose the same
 * links to generic tree code.
 */
using System.Collections.Generic;
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.iBolt.Classes;
using static TorriMex.iBolt.Classes.CommonTypes;

namespace TorriMex.iBolt.RcToolWindow
{
  public class ResourceNode : IIBoltTreeNodeData
  {
    public object DataContext { get; set; }

        public object NodeProperties { get; set; }

        private RcNodeType nodeType;

        public string Text { get; set; }

    /// <summary>
    /// The private setter keeps this list instance fixed; children join it when they are
    /// constructed with this node as parent.
    /// </summary>
    public List<ResourceNode> Children { get; private set; }
    public ResourceNode Parent { get; set; }

        public RcNodeType NodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }

        public ResourceNode(string text, ResourceNode parent, RcNodeType type)
    {
      Children = new List<ResourceNode>();
      Text = text;
      Parent = parent;
            nodeType = type;

      // A null parent makes this node a root.
      if (Parent != null)
      {
        Parent.Children.Add(this);
      }

    }

    #region ITreeNodeData Members

    IEnumerable<ITreeNodeData> ITreeNodeData.Children
    {
      get { return this.Children; }
    }

        public bool IsExpanded { get; set; }

    ITreeNodeData ITreeNodeData.Parent
    {
      get { return this.Parent; }
    }

    #endregion
  }
}
