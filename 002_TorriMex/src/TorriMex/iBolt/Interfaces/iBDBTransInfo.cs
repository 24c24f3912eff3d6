using System.Xml;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Interfaces
{
    /// <summary>
    /// One database transaction row of a flow (a "row" element of DBTransString). The studio reads
    /// no field of it; the row's content is kept as it is when the flow is saved.
    /// </summary>
    public class iBDBTransInfo
    {
        [XmlAnyAttribute]
        public XmlAttribute[] Attributes { get; set; }

        [XmlAnyElement]
        public XmlElement[] Elements { get; set; }
    }
}
