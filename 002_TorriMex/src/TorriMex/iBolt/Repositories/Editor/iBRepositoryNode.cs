/*
 * iBRepositoryNode is the project-tree node for one repository file. Construction reads the file's
 * path, maps the file name to a RepositoryType and loads the file into the project's shared
 * repository store under that type. It then builds the editor data from which the caption is
 * taken. ListDataProvider creates a list provider for the same type by reflection. iBODSComboList
 * is a fixed two-item list of Global and Local choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE;
using Microsoft.VisualStudio.OLE.Interop;
using System.Windows;
using System.IO;
using TorriMex.iBolt.Utility;
using System.Xml.Serialization;
using TorriMex.iBolt.Interfaces;
using System.Reflection;


namespace TorriMex.iBolt.Repositories.Editor
{
    [ComVisible(true)]
    public class iBRepositoryNode : iBProjectFileNode, IRepositoryType
    {

        iBRepositoryEditorData repositoryEditorData;
        object parentNode;
        RepositoryType repositoryType;
        iBProjectNode projNode;
        
        string filePath;
        
		/// <summary>
        /// property to get repositoryEditorData
        /// </summary>
        public iBRepositoryEditorData RepositoryEditorData
        {
            get { return repositoryEditorData; }
        }

        /// <summary>
        /// Properties to set and get the parent node
        /// </summary>
        public object ParentNode
        {
            get { return parentNode; }
            set { parentNode = value; }
        }

        /// <summary>
        /// Property to set and get ProjectNode
        /// </summary>
        public iBProjectNode ProjectNode
        {
            get { return projNode; }
            set { projNode = value; }
        }

        /// <summary>
        /// Passing null root and element to the base skips everything the other constructor sets
        /// up, so repositoryType, filePath, projNode and repositoryEditorData all stay unset and
        /// Caption cannot be read.
        /// </summary>
        public iBRepositoryNode()
            : base(null, null)
        {

        }
        /// <summary>
        /// iBRepositoryNode Constructor
        /// </summary>
        /// <param name="root"></param>
        /// <param name="element"></param>
        public iBRepositoryNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
            NodeType = iBoltNodeType.ProjectRepository;
            // ProjectMgr is cast straight to iBProjectNode, so this node only works inside an
            // iBProjectNode; any other project type throws InvalidCastException here.
            projNode = (iBProjectNode)ProjectMgr;
            filePath = element.GetFullPathForElement();
            string fileName = Path.GetFileName(filePath);
            repositoryType = iBUtility.GetRepositoryEnum(fileName);
            // The order matters here: LoadRepositoryData reads projNode, filePath and
            // repositoryType, so all three must be assigned first.
            LoadRepositoryData();
            // repositoryEditorData is created last, and Caption dereferences it, so the caption is
            // only available once the constructor has finished.
            repositoryEditorData = new iBRepositoryEditorData(repositoryType, ProjectNode);           
        }

        public override string Caption
        {
            get
            {
                // The caption is the enum member name of the repository type, not the file name,
                // so two files that map to the same type show the same caption.
                return repositoryEditorData.RepositoryEnumValue.ToString();
            }
        }

        public override int ImageIndex
        {
            get
            {
                // Every repository node uses image index 1, whatever its type.
                return 1;
            }
        }

        #region overriden methods

        /// <summary>
        /// Gets the document manager object for the node
        /// </summary>
        /// <returns></returns>
        protected internal override DocumentManager GetDocumentManager()
        {
            return base.GetDocumentManager();
        }

        /// <summary>
        /// Default on double click action
        /// </summary>
        protected override void DoDefaultAction()
        {
            base.DoDefaultAction();              
        }
        /// <summary>
        /// On project context menu selection, execute appropriate action
        /// </summary>
        /// <param name="cmdGroup"></param>
        /// <param name="cmd"></param>
        /// <param name="nCmdexecopt"></param>
        /// <param name="pvaIn"></param>
        /// <param name="pvaOut"></param>
        /// <returns></returns>
        protected override int ExecCommandOnNode(Guid cmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // Commands sent after the project is closed or detached are refused with E_UNEXPECTED
            // rather than passed to the base class.
            if (ProjectMgr == null || ProjectMgr.IsClosed)
            {
                return VSConstants.E_UNEXPECTED;
            }
            return base.ExecCommandOnNode(cmdGroup, cmd, nCmdexecopt, pvaIn, pvaOut);
        }

        protected override NodeProperties CreatePropertiesObject()
        {
            return base.CreatePropertiesObject();
        }
        #endregion

        #region methods

        /// <summary>
        /// Overriden method to return null when user wants to edit label.
        /// </summary>
        /// <returns></returns>
        public override string GetEditLabel()
        {
            // Returning null gives the tree no label text to edit, so repository nodes cannot be
            // renamed in place.
            return null;
        }       

        /// <summary>
        /// Load RepositoryData from RepositoryFile.
        /// </summary>
        public void LoadRepositoryData()
        {
            string type = iBUtility.GetRepositoryType(repositoryType).Type;
            RepositoryData data = RepositoryData.CreateRepositoryData(filePath, type);
            // Deleting first means that calling this method again replaces the stored entry for
            // this repository type instead of adding a second one.
            projNode.ProjectRepository.Delete(repositoryType);
            projNode.ProjectRepository.AddDataCollection(repositoryType, data);
        }       
        #endregion


        #region properties

        /// <summary>
        /// create a specific dataProvider based upon RepositoryType.
        /// </summary>
        public iBolt.DataProviders.ListDataProvider ListDataProvider
        {
            // Each read builds a new provider: the class name comes from the repository type's
            // DataProviderName and is looked up in the executing assembly. The result is given a
            // new CommonDataProvider for this project and the node's repository type.
            get 
            {
                string dataProviderName = iBUtility.GetRepositoryType(repositoryType).DataProviderName;
                object o = System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(dataProviderName);
                ((iBolt.DataProviders.ListDataProvider)o).dataProvider = new iBolt.Classes.CommonDataProvider(projNode, null, null);
                ((iBolt.DataProviders.ListDataProvider)o).RepositoryType = repositoryType;
                
                return (iBolt.DataProviders.ListDataProvider)o;
            }
        }
        #endregion

    }

    /// <summary>
    /// The list holds two choices, Global stored as 1 and Local stored as 0, always in that order.
    /// </summary>
    public class iBODSComboList : List<iBCombo>
    {
        public iBODSComboList()
        {
            this.Add(new iBCombo { SelectedValue_Int = 1, DisplayValue = "Global" });
            this.Add(new iBCombo { SelectedValue_Int = 0, DisplayValue = "Local" });
        }
    }
}
