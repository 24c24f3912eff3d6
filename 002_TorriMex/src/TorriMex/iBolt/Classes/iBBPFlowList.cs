/*
 * Maps <BPFlowList> to a list of entries, one per <row> directly under the root, each reduced to
 * its <ID> value.
 */
using System.Collections.Generic;

namespace TorriMex.iBolt.Classes
{
    [System.Xml.Serialization.XmlRoot("BPFlowList")]
    public class iBBPFlowList
    {
        private List<iBFlowListInfo> _FlowList;

        [System.Xml.Serialization.XmlElement("row")]
        public List<iBFlowListInfo> FlowList
        {
            get { return _FlowList;}
            set { _FlowList = value; }
        }
    }
    /// <summary>
    /// On read, XmlSerializer skips any other child of a row, and a missing &lt;ID&gt; gives 0.
    /// </summary>
    public class iBFlowListInfo
    {
        private int _iD;

        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
    }
}
