/*
 * Both constructors set RepositoryType to Component, so the inherited GetList and GetItem lookups
 * read the project's component repository. Only the editor is added here, because the base
 * GetViewControl switch has no Component case and would return null.
 */
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Repositories.Editor;

namespace TorriMex.iBolt.DataProviders
{
    /// <summary>
    /// Lists the project's components (Component.ibr, IFCDefinitionRepositoryItem); steps find
    /// their component by its ID (iBStepProperties.IFCDefinition).
    /// </summary>
    public class ComponentListDataProvider : ListDataProvider
    {
        public ComponentListDataProvider()
        {
            RepositoryType = RepositoryType.Component;
        }

        public ComponentListDataProvider(CommonDataProvider dataProvider)
            : base(dataProvider)
        {
            RepositoryType = RepositoryType.Component;
        }

        public override object GetViewControl()
        {
            // This is null when there is no project or no loaded component repository, since
            // GetRepositoryData also catches a missing key; no editor is then created.
            RepositoryData data = GetRepositoryData(RepositoryType.Component);
            return data == null ? null : new iBComponentEditor(data);
        }
    }
}
