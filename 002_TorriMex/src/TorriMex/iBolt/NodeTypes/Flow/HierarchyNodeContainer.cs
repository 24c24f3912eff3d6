/*
 * Wraps one HierarchyNode reference in a small mutable holder, so code that shares the holder can
 * read the node or swap it for another through Node after construction.
 */
using EnvDTE;
using EnvDTE80;
using System.Windows;   
using log4net;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Shell;
using TorriMex.iBolt.Utility;
using Microsoft.VisualStudio.Shell.Interop;
using WinForms = System.Windows.Forms;
using IWshRuntimeLibrary;
using Microsoft.VisualStudio.Designer.Interfaces;
using System.Windows.Controls;
using System.Xml.XPath;
using TorriMex.iBolt.Resources;
using iBoltParser;


namespace TorriMex.iBolt.NodeTypes.Flow
{
    public class HierarchyNodeContainer
    {
        private HierarchyNode node;
        public HierarchyNodeContainer(HierarchyNode node)
        {
            this.node = node;
        }

        public HierarchyNode Node
        {
            get { return this.node; }
            // Neither this setter nor the constructor checks its value, so Node can hold null.
            set { this.node = value; }
        }
    }
}
