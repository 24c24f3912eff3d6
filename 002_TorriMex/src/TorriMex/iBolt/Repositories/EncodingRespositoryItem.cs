/*
 * Stores an encoding value under the EncodingLabel XML element; unlike the other items here, its
 * setter raises no change notification.
 */
using System.Xml.Serialization;

namespace TorriMex.iBolt.Repositories
{
    public class EncodingRespositoryItem : RepositoryBaseItem
    {
        private string encodingValue;
        
        [XmlElement("EncodingLabel")]
        public string EncodingValue
        {
            get { return encodingValue; }
            set { encodingValue = value; }
        }
    }
}
