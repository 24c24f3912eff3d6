/*
 * Plain XML-serializable DrawProperties record for a flow, holding the ID of its root step and
 * whether it has a trigger.
 */
using System.Xml.Serialization;

namespace TorriMex.iBolt.Classes
{
    [XmlRoot("DrawProperties")]
    public class iBFlowDrawProperties
    {
        int rootStepID;
        bool hasTrigger;
        public int RootStepID
        {
            get { return rootStepID;}
            set { rootStepID=value; }
        }
        public bool HasTrigger
        {
            get { return hasTrigger; }
            set { hasTrigger = value; }
        }
    }
}
