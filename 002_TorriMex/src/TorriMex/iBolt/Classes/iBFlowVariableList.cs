/*
 * XML root FlowVariables; its XmlElement mapping writes each variable item as a row element
 * directly under the root, with no wrapper.
 */
using System.Collections.Generic;
using TorriMex.iBolt.Repositories;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Classes
{
    [XmlRoot("FlowVariables")]
    public class iBFlowVariableList
    {
        List<VariableRepositoryItem> flowVariableList;
        [XmlElement("row")]
        public List<VariableRepositoryItem> FlowVariablelist
        {
            get { return flowVariableList; }
            set { flowVariableList = value; }
        }
    }
}
