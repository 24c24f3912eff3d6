using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Build.Execution;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt.Ext;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Repositories.Editor;
using TorriMex.iBolt.test;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt
{
    /// <summary>
    /// Kind of a project file node: the business process (.bp), a flow (.flw) or a repository.
    /// </summary>
    public enum iBoltNodeType
    {
        None,
        Bp,
        Flow,
        ProjectRepository
    }

    /// <summary>
    /// Hierarchy properties the studio's nodes answer besides the __VSHPROPID ones: the node
    /// object itself and the full path of its file.
    /// </summary>
    public enum iBPropID
    {
        iBPropID_NodeObject = 111,
        iBPropID_FileName = 112
    }

    /// <summary>
    /// A studio project (.edp): business-process folders with their .bp file, flows and
    /// repositories. It holds the project's repositories (ProjectRepository) and flows, makes the
    /// studio's node for each file, tells the open editors about repository changes, and builds
    /// the project with iBBuildLogger writing to the Build pane, the task list and the iBolt error
    /// list.
    /// </summary>
    [Guid(iBGuids.guidProjectNodeString)]
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class iBProjectNode : ProjectNode, IRefThis
    {
        private const string ResourceFileName = "resources.xml";
        private const string ServiceFileName = "services.xml";

        /// <summary>
        /// The open editor panes (registerDocument / regiterRemove) that the *_Change methods tell.
        /// </summary>
        private static readonly List<object> openDocuments = new List<object>();

        private readonly List<iBFlowBaseItem> flows = new List<iBFlowBaseItem>();
        private string projectPath;
        private iBTaskProvider taskProvider;

        /// <summary>
        /// A project without package, as the build tasks make to hold a project's repositories.
        /// </summary>
        public iBProjectNode()
        {
        }

        public iBProjectNode(iBProjectPackage package)
        {
            Package = package;
        }

        #region properties

        /// <summary>
        /// The repositories of the project, its business processes and flows.
        /// </summary>
        public RepositoryManager ProjectRepository { get; set; }

        /// <summary>
        /// Folder of the project; the project file's folder unless set.
        /// </summary>
        public string ProjectPath
        {
            get { return projectPath ?? ProjectFolder; }
            set { projectPath = value; }
        }

        /// <summary>
        /// The project's resource settings (Resources tool window, step resource pickers).
        /// </summary>
        public string ResourceFilePath
        {
            get { return Path.Combine(ProjectPath, ResourceFileName); }
        }

        /// <summary>
        /// The project's service settings (Services tool window, HTTP and web-service triggers).
        /// </summary>
        public string ServiceFilePath
        {
            get { return Path.Combine(ProjectPath, ServiceFileName); }
        }

        /// <summary>
        /// The flows of the project with the business process each belongs to.
        /// </summary>
        public IList<iBFlowBaseItem> Flows
        {
            get { return flows.AsReadOnly(); }
        }

        #endregion

        public void AddFlow(iBFlowBaseItem flow)
        {
            flows.Add(flow);
        }

        public HierarchyNodeContainer GetObject()
        {
            return new HierarchyNodeContainer(this);
        }

        #region loading and nodes

        /// <summary>
        /// Loads the repositories and flows of the project folder before the nodes are made (the
        /// repository nodes reload theirs into ProjectRepository), then makes this the current
        /// project.
        /// </summary>
        protected override void Reload()
        {
            flows.Clear();
            try
            {
                iBFlowBaseItem[] projectFlows;
                ProjectRepository = RepositoryManagerFactory.Create(ProjectPath, out projectFlows);
                flows.AddRange(projectFlows);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is IOException || ex is IndexOutOfRangeException || ex is InvalidOperationException)
            {
                // A project whose folders are not complete yet (no Repositories folder, a BP
                // folder without its .bp file) starts with the encoding repository only.
                ProjectRepository = new RepositoryManager(Path.Combine(ProjectPath, iBConstants.RepositoryFolder));
            }
            base.Reload();
            iBGlobalFactory.CurrentProjectInstance = this;
            iBProjectPackage package = Package as iBProjectPackage;
            if (package != null)
            {
                package.CurrentProjct = this;
                // The flow editors' toolbox: one item per component definition of this project.
                ToolBox.iBToolboxItemData.CreateComponentToolBox(iBGlobalFactory.getToolBox(), this);
                // The Services and Resources Settings windows show this project's settings files
                // (View > Other Windows opens them again).
                if (File.Exists(ServiceFilePath) && File.Exists(ResourceFilePath))
                {
                    package.ShowServicesWindow(this, EventArgs.Empty);
                    package.ShowResourcesWindow(this, EventArgs.Empty);
                }
            }
        }

        protected internal override FileNode CreateFileNode(ProjectElement item)
        {
            switch (Path.GetExtension(item.Include).ToLowerInvariant())
            {
                case ".bp":
                    return new BpNode(this, item);
                case ".ibr":
                    return new iBRepositoryNode(this, item);
                case ".flw":
                case ".flr":
                case ".bpr":
                    return CreateDependentFileNode(item);
            }
            return new iBProjectFileNode(this, item);
        }

        protected internal override DependentFileNode CreateDependentFileNode(ProjectElement item)
        {
            switch (Path.GetExtension(item.Include).ToLowerInvariant())
            {
                case ".flw":
                    return new iBFlowNode(this, item);
                case ".flr":
                    return new FlowRepositoryNode(this, item);
                case ".bpr":
                    return new BpRepositoryNode(this, item);
            }
            return new iBDependentFileNode(this, item);
        }

        protected internal override FolderNode CreateFolderNode(string path, ProjectElement element)
        {
            return new iBFolderNode(this, path, element);
        }

        /// <summary>
        /// The Properties window shows the project properties repository (ProjectProperties.ibr).
        /// </summary>
        protected override NodeProperties CreatePropertiesObject()
        {
            iBProjectNodeProperties properties = new iBProjectNodeProperties(this);
            ProjectRepositoryData data = null;
            try
            {
                data = ProjectRepository == null ? null : ProjectRepository[RepositoryType.ProjectProperties] as ProjectRepositoryData;
            }
            catch (KeyNotFoundException)
            {
            }
            if (data != null)
                properties.ProjPropertyData = data.RepositoryList;
            return properties;
        }

        /// <summary>
        /// The project's property pages (iBGeneralPropertyPage, iBPropertyPageForm); as its file
        /// nodes do, the full path of its file and the node itself (iBPropID), which Insert
        /// Business Process reads.
        /// </summary>
        public override object GetProperty(int propId)
        {
            if (propId == (int)__VSHPROPID2.VSHPROPID_PropertyPagesCLSIDList)
                return "{" + iBGuids.guidGeneralPropertyPageString + "};{" + iBGuids.guidSamplePropertyPageString + "}";
            if (propId == (int)iBPropID.iBPropID_FileName)
                return FileName;
            if (propId == (int)iBPropID.iBPropID_NodeObject)
                return this;
            return base.GetProperty(propId);
        }

        /// <summary>
        /// A file the studio adds gets the SubType of its node kind, by which the project build
        /// (RunTimeConvertionTask) selects BPs, flows and repositories. A new BP or flow (Insert
        /// Business Process, Insert Flow) takes the next free ID, the highest of the project's
        /// plus one as new repository items are numbered, and joins ProjectRepository and Flows
        /// as Reload adds them (a flow's .flr files load themselves, FlowRepositoryNode).
        /// </summary>
        protected override HierarchyNode AddNewFileNodeToHierarchy(HierarchyNode parentNode, string fileName)
        {
            HierarchyNode node = base.AddNewFileNodeToHierarchy(parentNode, fileName);
            node.ItemNode.SetMetadata("SubType", node is BpNode ? "BP Node" : node is iBFlowNode ? "BP-Flow Node" : node is iBRepositoryNode ? "Repository Item" : null);
            string folder = Path.GetDirectoryName(node.Url);
            int id = 0;
            if (node is BpNode)
            {
                List<BpNode> bps = new List<BpNode>();
                FindNodesOfType(bps);
                foreach (BpNode other in bps)
                    id = Math.Max(id, iBUtility.FromXml<Classes.iBBP>(other.Url, true).ID);
                Classes.iBBP bp = iBUtility.FromXml<Classes.iBBP>(node.Url, true);
                bp.ID = id + 1;
                iBUtility.ToXml(bp, node.Url, false);
                ProjectRepository.AddDataCollection(bp.ID.ToString(), RepositoryData.CreateRepositoryData(Path.Combine(folder, "BPVariables.bpr"), iBUtility.GetRepositoryType(RepositoryType.BpVariable).Type));
            }
            else if (node is iBFlowNode && parentNode is BpNode)
            {
                iBFlowNode flow = (iBFlowNode)node;
                foreach (iBFlowBaseItem other in flows)
                    id = Math.Max(id, (int)other.ID);
                flow.FlowProperties.ID = id + 1;
                flow.SaveFlowProperties_Objects();
                flows.Add(new iBFlowBaseItem(id + 1, flow.FlowProperties.Name, iBUtility.FromXml<Classes.iBBP>(parentNode.Url, true).ID));
            }
            return node;
        }

        #endregion

        #region build

        private iBTaskProvider TaskProvider
        {
            get
            {
                if (taskProvider == null && Site != null)
                    taskProvider = new iBTaskProvider(Site);
                return taskProvider;
            }
        }

        /// <summary>
        /// Runs the target of the project file (the studio's build targets import the iBolt build
        /// tasks) with iBBuildLogger: output to the Build pane, errors to the task list and the
        /// iBolt error list. False when the build failed.
        /// </summary>
        public override bool Build(string target)
        {
            Save();
            IVsOutputWindowPane output = null;
            IVsOutputWindow outputWindow = Site == null ? null : Site.GetService(typeof(SVsOutputWindow)) as IVsOutputWindow;
            if (outputWindow != null)
            {
                Guid buildPane = VSConstants.GUID_BuildOutputWindowPane;
                outputWindow.GetPane(ref buildPane, out output);
                if (output != null)
                    output.Activate();
            }
            iBBuildLogger logger = new iBBuildLogger(output, TaskProvider, this, Package, this);
            BuildParameters parameters = new BuildParameters { Loggers = new Microsoft.Build.Framework.ILogger[] { logger } };
            Dictionary<string, string> properties = new Dictionary<string, string>();
            string configuration = GetProjectProperty("Configuration", false);
            if (!string.IsNullOrEmpty(configuration))
                properties["Configuration"] = configuration;
            BuildRequestData request = new BuildRequestData(FileName, properties, null, new[] { target }, null);
            BuildResult result = BuildManager.DefaultBuildManager.Build(parameters, request);
            return result.OverallResult == BuildResultCode.Success;
        }

        protected override int QueryStatusOnNode(Guid cmdGroup, uint cmd, IntPtr pCmdText, ref QueryStatusResult result)
        {
            if (BuildTarget(cmdGroup, cmd) != null)
            {
                result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                return VSConstants.S_OK;
            }
            return base.QueryStatusOnNode(cmdGroup, cmd, pCmdText, ref result);
        }

        /// <summary>
        /// Build, Rebuild and Clean of the project (Build menu and the project's context menu).
        /// </summary>
        protected override int ExecCommandOnNode(Guid cmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            string target = BuildTarget(cmdGroup, cmd);
            if (target != null)
            {
                Build(target);
                return VSConstants.S_OK;
            }
            return base.ExecCommandOnNode(cmdGroup, cmd, nCmdexecopt, pvaIn, pvaOut);
        }

        private static string BuildTarget(Guid cmdGroup, uint cmd)
        {
            if (cmdGroup != VSConstants.GUID_VSStandardCommandSet97)
                return null;
            switch ((VSConstants.VSStd97CmdID)cmd)
            {
                case VSConstants.VSStd97CmdID.BuildSel:
                case VSConstants.VSStd97CmdID.BuildCtx:
                    return "Build";
                case VSConstants.VSStd97CmdID.RebuildSel:
                case VSConstants.VSStd97CmdID.RebuildCtx:
                    return "Rebuild";
                case VSConstants.VSStd97CmdID.CleanSel:
                case VSConstants.VSStd97CmdID.CleanCtx:
                    return "Clean";
            }
            return null;
        }

        #endregion

        #region open editors and repository changes

        /// <summary>
        /// An editor pane opened on a document of the project; it is told of changes made in
        /// other editors until regiterRemove.
        /// </summary>
        public static void registerDocument(object document)
        {
            if (document != null && !openDocuments.Contains(document))
                openDocuments.Add(document);
        }

        public static void regiterRemove(object document)
        {
            openDocuments.Remove(document);
        }

        /// <summary>
        /// A step was renamed in a flow editor: the Properties window, whose step pickers show
        /// step names, is refreshed.
        /// </summary>
        public static void Step_Change(int stepID, object flowEditorPane, iBFlowNode flowNode)
        {
            IVsUIShell shell = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (shell != null)
                shell.RefreshPropertyBrowser(0);
        }

        public static void UDS_Change(Guid uds, Enum udsField, object editorPane)
        {
            foreach (IUds document in OtherDocuments<IUds>(editorPane))
                document.UDS_Change(uds, udsField, editorPane);
        }

        public static void ODS_Change(Guid ods, object editorPane)
        {
            VariableChange(ods, RepositoryType.ODS, editorPane);
        }

        public static void PSS_Change(Guid pss, object editorPane)
        {
            VariableChange(pss, RepositoryType.PSS, editorPane);
        }

        public static void CNV_Change(Guid converter, object editorPane)
        {
            VariableChange(converter, RepositoryType.Converter, editorPane);
        }

        public static void XMLDataType_Change(Guid xmlDataType, object editorPane)
        {
            VariableChange(xmlDataType, RepositoryType.XMLDataType, editorPane);
        }

        private static void VariableChange(Guid item, RepositoryType repository, object editorPane)
        {
            foreach (IVariable document in OtherDocuments<IVariable>(editorPane))
                document.Variable_Change(item, repository, null, editorPane, null);
        }

        /// <summary>
        /// The open documents of that kind other than the one the change comes from (a copy, so
        /// a document may close while it is told).
        /// </summary>
        private static List<T> OtherDocuments<T>(object source) where T : class
        {
            List<T> documents = new List<T>();
            foreach (object document in openDocuments)
            {
                T typed = document as T;
                if (typed != null && !ReferenceEquals(document, source))
                    documents.Add(typed);
            }
            return documents;
        }

        #endregion
    }
}
