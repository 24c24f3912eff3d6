/*
 * Event data that names a tree node by its parent's caption and its own caption, with an optional
 * new caption for renames; only NewCaption can change after construction.
 */
using System;

namespace TorriMex.iBolt.Classes
{
    class NodeChangeArgs: EventArgs
    {
        string parentName,nodeName,newCaption;

        public string NewCaption
        {
            get { return newCaption; }
            set { newCaption = value; }
        }
        public string ParentName
        {
            get { return parentName; }
        }

        public string NodeName
        {
            get { return nodeName; }
        }
        /// <summary>
        /// Leaves NewCaption null; deletions are reported this way.
        /// </summary>
        public NodeChangeArgs(string parent, string node)
        {
            this.parentName = parent;
            this.nodeName = node;
        }
        public NodeChangeArgs(string parent, string node,string newCaption)
        {
            this.parentName = parent;
            this.nodeName = node;
            this.newCaption = newCaption;
        }
    }
}
