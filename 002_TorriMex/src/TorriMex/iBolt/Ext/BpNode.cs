using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Project;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Ext
{
    /// <summary>
    /// The .bp file of a business process; its flows are added below it (Insert Flow).
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class BpNode : iBProjectFileNode
    {
        public BpNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
            NodeType = iBoltNodeType.Bp;
        }

        public override Guid ItemTypeGuid
        {
            get { return iBGuids.BpNodeItemGuid; }
        }
    }

    /// <summary>
    /// A repository of a flow or business process (Variables.flr, Errors.flr, BPVariables.bpr),
    /// opened in the repository editor; the kind comes from the file name.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public abstract class DependentRepositoryNode : iBDependentFileNode, IRepositoryType
    {
        protected DependentRepositoryNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
            NodeType = iBoltNodeType.ProjectRepository;
        }

        private RepositoryType RepositoryType
        {
            get { return iBUtility.GetRepositoryEnum(Path.GetFileName(Url)); }
        }

        /// <summary>
        /// The data the repository's provider works on (the flow or business process it belongs to).
        /// </summary>
        protected abstract CommonDataProvider CreateDataProvider(iBProjectNode project);

        /// <summary>
        /// The project's node of that type in the same folder as this file; null when none.
        /// </summary>
        protected T FindSibling<T>() where T : HierarchyNode
        {
            List<T> nodes = new List<T>();
            ProjectMgr.FindNodesOfType(nodes);
            string folder = Path.GetDirectoryName(Url);
            return nodes.FirstOrDefault(n => string.Equals(Path.GetDirectoryName(n.Url), folder, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A new data provider of the repository's kind over the project's repositories.
        /// </summary>
        public ListDataProvider ListDataProvider
        {
            get
            {
                string dataProviderName = iBUtility.GetRepositoryType(RepositoryType).DataProviderName;
                ListDataProvider provider = (ListDataProvider)System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(dataProviderName);
                provider.dataProvider = CreateDataProvider((iBProjectNode)ProjectMgr);
                provider.RepositoryType = RepositoryType;
                return provider;
            }
        }

        public override string GetEditLabel()
        {
            return null;
        }
    }

    /// <summary>
    /// Variables.flr / Errors.flr of a flow (iBRepositoryEditorFactory opens it as ".flr").
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class FlowRepositoryNode : DependentRepositoryNode
    {
        public FlowRepositoryNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
            LoadRepositoryData(element.GetFullPathForElement());
        }

        /// <summary>
        /// Loads the file into the project's repositories under the ID of the flow in the same
        /// folder (Flow.flw), replacing what was loaded for it, as iBRepositoryNode does.
        /// </summary>
        private void LoadRepositoryData(string filePath)
        {
            RepositoryManager repositories = ((iBProjectNode)ProjectMgr).ProjectRepository;
            string flowFile = iBUtility.PathCombine(Path.GetDirectoryName(filePath), "Flow.flw");
            int flowID = iBUtility.FromXml<FlowData>(flowFile, true).Properties.ID;
            RepositoryType type = iBUtility.GetRepositoryEnum(Path.GetFileName(filePath));
            RepositoryData data = RepositoryData.CreateRepositoryData(filePath, iBUtility.GetRepositoryType(type).Type);
            repositories.Delete(flowID, type);
            repositories.AddDataCollection(flowID, data, type);
        }

        protected override CommonDataProvider CreateDataProvider(iBProjectNode project)
        {
            iBFlowNode flow = FindSibling<iBFlowNode>();
            return new CommonDataProvider(project, flow == null ? null : flow.FlowDataObj, null);
        }
    }

    /// <summary>
    /// BPVariables.bpr of a business process (iBRepositoryEditorFactory opens it as ".bpr").
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class BpRepositoryNode : DependentRepositoryNode
    {
        public BpRepositoryNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
        }

        protected override CommonDataProvider CreateDataProvider(iBProjectNode project)
        {
            BpNode bp = FindSibling<BpNode>();
            string bpId = bp == null ? null : iBUtility.FromXml<iBBP>(bp.Url, true).ID.ToString();
            return new CommonDataProvider(project, bpId);
        }
    }
}
