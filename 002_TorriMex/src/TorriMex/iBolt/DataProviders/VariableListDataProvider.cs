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
    /// Lists variables. With a variable RepositoryType set (FlowVariables, GlobalVariable,
    /// ContextVariable, BpVariable) it lists that repository; without one (a pick list) it lists
    /// the flow, global and context variables, or only the context variables under the
    /// ContextVariables filter. ExcludeSystemVariables drops system variables and an
    /// ExpectedDataType other than None keeps only variables of that type. Deleted variables are
    /// never listed.
    /// </summary>
    public class VariableListDataProvider : ListDataProvider
    {
        public VariableListDataProvider()
        {
            Filters = PickListFilter.ALLVariables;
        }

        public VariableListDataProvider(CommonDataProvider dataProvider)
            : base(dataProvider)
        {
            Filters = PickListFilter.ALLVariables;
        }

        public PickListFilter Filters { get; set; }

        public MagicType ExpectedDataType { get; set; }

        public override List<RepositoryBaseItem> GetList()
        {
            List<RepositoryBaseItem> items = new List<RepositoryBaseItem>();
            foreach (RepositoryType type in ListedRepositories())
                items.AddRange(ItemsOf(GetRepositoryData(type)));
            return items.Where(Matches).ToList();
        }

        private IEnumerable<RepositoryType> ListedRepositories()
        {
            switch (RepositoryType)
            {
                case RepositoryType.FlowVariables:
                case RepositoryType.GlobalVariable:
                case RepositoryType.ContextVariable:
                case RepositoryType.BpVariable:
                    return new[] { RepositoryType };
            }
            if ((Filters & PickListFilter.ContextVariables) != 0 && (Filters & PickListFilter.ALLVariables) == 0)
                return new[] { RepositoryType.ContextVariable };
            return new[] { RepositoryType.FlowVariables, RepositoryType.GlobalVariable, RepositoryType.ContextVariable };
        }

        private bool Matches(RepositoryBaseItem item)
        {
            VariableRepositoryItem variable = item as VariableRepositoryItem;
            if (variable == null || variable.IsDeleted)
                return false;
            if ((Filters & PickListFilter.ExcludeSystemVariables) != 0 && variable.IsSysVar)
                return false;
            if (ExpectedDataType != MagicType.None && (variable.DataType == null || variable.DataType.MagicType != ExpectedDataType))
                return false;
            return true;
        }

        public override List<PickListColumnDefinition> GetPickListColumns()
        {
            return new List<PickListColumnDefinition>
            {
                new PickListColumnDefinition(iBResource.Name, "Name"),
                new PickListColumnDefinition(iBResource.Type, "VariableType"),
                new PickListColumnDefinition(iBResource.Description, "Description")
            };
        }

        /// <summary>
        /// The variable editor, which also needs the data provider (UDS types of flow variables,
        /// default value expressions).
        /// </summary>
        public override object GetViewControl()
        {
            RepositoryData data = GetRepositoryData(RepositoryType);
            if (data == null)
                return null;
            return new VariableRepositoryItemEditor(data) { DataProvider = dataProvider };
        }
    }
}
