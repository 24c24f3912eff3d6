using System.Linq;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Repositories.Editor;

namespace TorriMex.iBolt.DataProviders
{
    /// <summary>
    /// Lists the project's UDS models (UDS.ibr).
    /// </summary>
    public class UDSListDataProvider : ListDataProvider
    {
        public UDSListDataProvider()
        {
            RepositoryType = RepositoryType.UDS;
        }

        public UDSListDataProvider(CommonDataProvider dataProvider)
            : base(dataProvider)
        {
            RepositoryType = RepositoryType.UDS;
        }

        /// <summary>
        /// The model with that name; the mapper's UDS schema also looks its model up by the GUID
        /// string it stores, so a GUID matches too.
        /// </summary>
        public override RepositoryBaseItem GetItem(string name)
        {
            return base.GetItem(name) ?? GetList().FirstOrDefault(item => item.GUID == name);
        }

        /// <summary>
        /// The UDS editor, which also needs the data provider (default value expressions).
        /// </summary>
        public override object GetViewControl()
        {
            RepositoryData data = GetRepositoryData(RepositoryType.UDS);
            if (data == null)
                return null;
            return new iBUDSEditor(data) { DataProvider = dataProvider };
        }
    }
}
