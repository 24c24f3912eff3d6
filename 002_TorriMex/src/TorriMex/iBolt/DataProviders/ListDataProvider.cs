using System.Collections.Generic;
using System.Linq;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Repositories.Editor;
using TorriMex.iBolt.Resources;

namespace TorriMex.iBolt.DataProviders
{
    /// <summary>
    /// Lists the items of one of the project's repositories (RepositoryType) for pick lists,
    /// expression lookups and the repository editors. The repositories are those of
    /// dataProvider.ProjectNode.ProjectRepository; flow repositories are the current flow's
    /// (dataProvider.FlowData), BP variables those of dataProvider.BpID. The providers are also
    /// created by type name (RepositoryInfoAttribute, pick list attributes), so each has a
    /// parameterless constructor and gets dataProvider afterwards.
    /// </summary>
    public class ListDataProvider
    {
        public ListDataProvider()
        {
        }

        public ListDataProvider(CommonDataProvider dataProvider)
        {
            this.dataProvider = dataProvider;
        }

        public CommonDataProvider dataProvider { get; set; }

        public virtual RepositoryType RepositoryType { get; set; }

        /// <summary>
        /// The repository's items; empty when the project, the flow or the repository is not
        /// loaded.
        /// </summary>
        public virtual List<RepositoryBaseItem> GetList()
        {
            return ItemsOf(GetRepositoryData(RepositoryType));
        }

        /// <summary>
        /// The listed item with that name; null when there is none.
        /// </summary>
        public virtual RepositoryBaseItem GetItem(string name)
        {
            return GetList().FirstOrDefault(item => item.Name == name);
        }

        /// <summary>
        /// The parser's expression lookups pass the GUID quoted ('guid').
        /// </summary>
        public virtual RepositoryBaseItem GetItem(iBGUID guid)
        {
            return guid == null || guid.GUID == null ? null : GetList().FirstOrDefault(item => item.GUID == guid.GUID.Trim('\''));
        }

        public virtual RepositoryBaseItem GetItem(double id)
        {
            return GetList().FirstOrDefault(item => item.ID == id);
        }

        public virtual List<PickListColumnDefinition> GetPickListColumns()
        {
            return new List<PickListColumnDefinition>
            {
                new PickListColumnDefinition(iBResource.Name, "Name"),
                new PickListColumnDefinition(iBResource.Description, "Description")
            };
        }

        public virtual string GetPickListTitle()
        {
            return RepositoryType + " " + iBResource.Repository;
        }

        /// <summary>
        /// The editor of the repository (iBRepositoryEditorPane shows it); null when the
        /// repository is not loaded or has no editor.
        /// </summary>
        public virtual object GetViewControl()
        {
            RepositoryData data = GetRepositoryData(RepositoryType);
            if (data == null)
                return null;
            switch (RepositoryType)
            {
                case RepositoryType.Application:
                    return new iBApplicationEditor(data);
                case RepositoryType.Server:
                    return new iBServerEditor(data);
                case RepositoryType.Converter:
                    return new iBDataConverterEditor(data);
                case RepositoryType.Error:
                case RepositoryType.FlowErrors:
                    return new iBErrorsEditor(data);
                case RepositoryType.XMLDataType:
                    return new iBXMLDataTypesEditor(data);
                case RepositoryType.User:
                    return new iBUserEditor(data);
                case RepositoryType.Right:
                    return new iBRightEditor(data);
            }
            return null;
        }

        /// <summary>
        /// The loaded data of a repository: the project's, the current flow's (FlowVariables,
        /// FlowErrors) or the current business process's (BpVariable). Null when it is not
        /// loaded.
        /// </summary>
        protected RepositoryData GetRepositoryData(RepositoryType type)
        {
            if (dataProvider == null || dataProvider.ProjectNode == null || dataProvider.ProjectNode.ProjectRepository == null)
                return null;
            RepositoryManager repositories = dataProvider.ProjectNode.ProjectRepository;
            try
            {
                switch (type)
                {
                    case RepositoryType.None:
                        return null;
                    case RepositoryType.FlowVariables:
                    case RepositoryType.FlowErrors:
                        if (dataProvider.FlowData == null || dataProvider.FlowData.Properties == null)
                            return null;
                        return repositories[type, dataProvider.FlowData.Properties.ID];
                    case RepositoryType.BpVariable:
                        string bpID = CurrentBpID();
                        return bpID == null ? null : repositories[bpID];
                    default:
                        return repositories[type];
                }
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// The business process worked on: the data provider's, else that of its flow.
        /// </summary>
        protected string CurrentBpID()
        {
            if (!string.IsNullOrEmpty(dataProvider.BpID))
                return dataProvider.BpID;
            if (dataProvider.FlowData == null || dataProvider.FlowData.Properties == null)
                return null;
            int flowID = dataProvider.FlowData.Properties.ID;
            var flow = dataProvider.ProjectNode.Flows.FirstOrDefault(f => f.ID == flowID);
            return flow == null ? null : flow.BPID.ToString();
        }

        protected static List<RepositoryBaseItem> ItemsOf(RepositoryData data)
        {
            if (data == null || data.BaseRepositoryList == null)
                return new List<RepositoryBaseItem>();
            return new List<RepositoryBaseItem>(data.BaseRepositoryList);
        }
    }
}
