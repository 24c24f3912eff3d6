/*
 * Read-only event data for an added resource: a type identifier, a resource name and the tree node
 * created for it.
 */
using System;
using TorriMex.iBolt.RcToolWindow;

namespace TorriMex.iBolt.Classes
{
    class AddNodeEventArgs: EventArgs
    {
        string name,type;
        ResourceNode node;
        public AddNodeEventArgs(string NodeType,string ResourceName,ResourceNode node)
        {
            this.type = NodeType;
            this.name = ResourceName;
            this.node = node;
        }
        /// <summary>
        /// Returns the ResourceName constructor argument.
        /// </summary>
        public string ResouceTypeName
        {
            get { return name; }

        }
        /// <summary>
        /// Returns the NodeType constructor argument.
        /// </summary>
        public string Main_Resource_ID
        {
            get { return type; }
        }
        public ResourceNode Node
        {
            get { return node; }
        }
    }
}
