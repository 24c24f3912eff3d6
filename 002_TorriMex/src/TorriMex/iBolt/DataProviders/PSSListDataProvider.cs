/*
 * Both constructors set RepositoryType to PSS, so the inherited list and item lookups read that
 * repository. This class supplies the PSS editor, which the base GetViewControl switch lacks.
 */
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Repositories.Editor;

namespace TorriMex.iBolt.DataProviders
{
    /// <summary>
    /// Lists the project's PSS topics (PSS.ibr).
    /// </summary>
    public class PSSListDataProvider : ListDataProvider
    {
        public PSSListDataProvider()
        {
            RepositoryType = RepositoryType.PSS;
        }

        public PSSListDataProvider(CommonDataProvider dataProvider)
            : base(dataProvider)
        {
            RepositoryType = RepositoryType.PSS;
        }

        public override object GetViewControl()
        {
            // When no project or PSS repository is loaded, this is null and no editor is made.
            RepositoryData data = GetRepositoryData(RepositoryType.PSS);
            return data == null ? null : new iBPSSEditor(data);
        }
    }
}
