/*
 * XML root FlowErrors; its XmlElement mapping writes each flow error item as a row element
 * directly under the root, with no wrapper.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;


namespace TorriMex.iBolt.Classes
{
    [XmlRoot("FlowErrors")]
    public class iBFlowErrorsList
    {
        List<FlowErrorRepositoryItem> flowErrorList;
        [XmlElement("row")]
        public List<FlowErrorRepositoryItem> FlowErrorlist
        {
            get { return flowErrorList; }
            set { flowErrorList = value; }
        }
    }
}
