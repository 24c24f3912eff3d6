using System.Xml;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// The Properties element of a business-process file. The studio reads no setting from it; its
    /// content is kept as it is, so saving the BP writes it back unchanged.
    /// </summary>
    [XmlRoot("Properties")]
    public class iBBPProperties
    {
        [XmlAnyAttribute]
        public XmlAttribute[] Attributes { get; set; }

        [XmlAnyElement]
        public XmlElement[] Elements { get; set; }
    }
}
