/*
 * Describes a parameter's master definition for XML serialization: name, ID, type, direction,
 * mandatory flag and value selection type. Type and direction are stored as strings and normalized
 * through iBUtility when read.
 */
using System.Xml.Serialization;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Component
{
    public class DAMParameterMaster
    {

        string parameterType;
        string direction;
        public string ParameterName { get; set; }
        public int ParameterID { get; set; }
        public MagicType ParameterType
        {
            get
            {
                return iBUtility.GetIBDataType(parameterType);
            }
            set
            {
                parameterType = value.ToString();
            }
        }

        /// <summary>
        /// Serialized under the element name ParameterInOut. The setter stores the raw text, and
        /// the getter passes it through iBUtility.GetIBDirection.
        /// </summary>
        [XmlElement("ParameterInOut")]
        public string Direction
        {
            get
            {
                return iBUtility.GetIBDirection(direction);
            }
            set 
            {
                direction = value;
            }
        }
        public int ParameterMandatory { get; set; }
        public string ParameterValueSelectionType { get; set; }
        
    }
}
