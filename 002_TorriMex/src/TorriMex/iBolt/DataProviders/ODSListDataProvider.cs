/*
 * Both constructors set RepositoryType to ODS, so the inherited list and item lookups read that
 * repository. This class supplies the ODS editor, which the base GetViewControl switch lacks.
 */
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Repositories.Editor;

namespace TorriMex.iBolt.DataProviders
{
    /// <summary>
    /// Lists the project's ODS data sets (ODS.ibr).
    /// </summary>
    public class ODSListDataProvider : ListDataProvider
    {
        public ODSListDataProvider()
        {
            RepositoryType = RepositoryType.ODS;
        }

        public ODSListDataProvider(CommonDataProvider dataProvider)
            : base(dataProvider)
        {
            RepositoryType = RepositoryType.ODS;
        }

        public override object GetViewControl()
        {
            // When no project or ODS repository is loaded, this is null and no editor is made.
            RepositoryData data = GetRepositoryData(RepositoryType.ODS);
            return data == null ? null : new iBODSEditor(data);
        }
    }
}
