/*
 * Holds the UDS schema's saved settings: model GUID, destination variable name, dynamic name
 * expression, index field GUID and append flag, written by XmlSerializer as the schema's UDS
 * element.
 */
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS
{
    public class UDSData
    {

        private string udsModelGUID;

        public string UdsModelGUID
        {
            get { return udsModelGUID; }
            set { udsModelGUID = value; }
        }

        private string datDestination;

        public string DatDestination
        {
            get { return datDestination; }
            set { datDestination = value; }
        }

        /// <summary>
        /// Starts as a new expression so that UDS.NameExp can read and set ExpressionVal on a
        /// schema that has not been loaded.
        /// </summary>
        private iBExpression nameExp = new iBExpression();

        public iBExpression NameExp
        {
            get { return nameExp; }
            set { nameExp = value; }
        }

        private string indexfieldGUID;

        public string IndexfieldGUID
        {
            get { return indexfieldGUID; }
            set { indexfieldGUID = value; }
        }

        private bool append;
        public bool Append
        {
            get { return append; }
            set { append = value; }
        }
    }
}
