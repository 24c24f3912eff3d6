using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Resources;

namespace TorriMex.iBolt.DataProviders
{
    /// <summary>
    /// Lists the flows of the project (iBProjectNode.Flows, iBFlowBaseItem: ID, name and the BP
    /// the flow belongs to) for flow references: invoked, scheduled, error, logic and cleanup
    /// flows. Flow references are written "W.?name?" in expressions and stored as the parser's
    /// getFlowName(id) tag.
    /// </summary>
    public class FlowListDataProvider : ListDataProvider
    {
        private const string FlowTag = "getFlowName(";
        private const string NamePrefix = "W.?";
        private const string NameSuffix = "?";

        public FlowListDataProvider()
        {
            RepositoryType = RepositoryType.FlowReference;
        }

        public FlowListDataProvider(CommonDataProvider dataProvider)
            : base(dataProvider)
        {
            RepositoryType = RepositoryType.FlowReference;
        }

        /// <summary>
        /// The parser's flag for conversions to the runtime form (the build); the same flows are
        /// listed either way.
        /// </summary>
        public bool IsBatchProcess { get; set; }

        public override List<RepositoryBaseItem> GetList()
        {
            if (dataProvider == null || dataProvider.ProjectNode == null)
                return new List<RepositoryBaseItem>();
            return dataProvider.ProjectNode.Flows.Cast<RepositoryBaseItem>().ToList();
        }

        /// <summary>
        /// The flow with that name; the name may be given in its expression form "W.?name?".
        /// </summary>
        public override RepositoryBaseItem GetItem(string name)
        {
            return base.GetItem(FlowName(name));
        }

        /// <summary>
        /// The business process of the flow with that ID; 0 when there is no such flow.
        /// </summary>
        public int GetBPIDForFlow(double flowID)
        {
            iBFlowBaseItem flow = GetItem(flowID) as iBFlowBaseItem;
            return flow == null ? 0 : flow.BPID;
        }

        /// <summary>
        /// The ID of the flow a flow reference expression names: the stored form
        /// (...getFlowName(id)...), a plain number, or a flow name ("W.?name?" or bare). 0 when
        /// the expression names no flow of the project.
        /// </summary>
        public double GetExpressionFlowID(string expression)
        {
            if (string.IsNullOrEmpty(expression))
                return 0;
            double id;
            int tag = expression.IndexOf(FlowTag);
            if (tag >= 0)
            {
                int start = tag + FlowTag.Length;
                int end = expression.IndexOf(')', start);
                if (end > start && double.TryParse(expression.Substring(start, end - start), NumberStyles.Float, CultureInfo.InvariantCulture, out id))
                    return id;
                return 0;
            }
            if (double.TryParse(expression.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out id))
                return id;
            RepositoryBaseItem flow = GetItem(expression.Trim());
            return flow == null ? 0 : flow.ID;
        }

        public override List<PickListColumnDefinition> GetPickListColumns()
        {
            return new List<PickListColumnDefinition>
            {
                new PickListColumnDefinition(iBResource.ID, "ID"),
                new PickListColumnDefinition(iBResource.Name, "Name")
            };
        }

        public override string GetPickListTitle()
        {
            return "Flows";
        }

        public override object GetViewControl()
        {
            return null;
        }

        private static string FlowName(string name)
        {
            if (name != null && name.Length >= NamePrefix.Length + NameSuffix.Length && name.StartsWith(NamePrefix) && name.EndsWith(NameSuffix))
                return name.Substring(NamePrefix.Length, name.Length - NamePrefix.Length - NameSuffix.Length);
            return name;
        }
    }
}
