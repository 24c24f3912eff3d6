/*
 * Maps the FlowData XML root to a list of rows, with each row read and written as a "row" element
 * of iBFlowDataServiceData.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Services{
    [XmlRootAttribute("FlowData")]
    public class iBFlowData{
        private List<iBFlowDataServiceData> _Rows;

        [XmlElement("row")]
        public List<iBFlowDataServiceData> Rows{
            get { return _Rows; }
            set { _Rows = value; }
        }
    }
}
