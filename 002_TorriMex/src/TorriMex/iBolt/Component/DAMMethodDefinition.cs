/*
 * Describes methods and their parameters as read from XML: each method has a code, names, a
 * display order and a list of parameter definitions. Parameter definitions hold mostly plain
 * values, but two properties do work. ValueSelectionType normalizes its input by its first letter.
 * The dependent parameter ID is parsed from text into an int that two properties share.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Component
{
    [DebuggerDisplay("MethodMeta Name={Name} Code={Code} OrderIndex={OrderIndex}")]
    public class DAMMethodDefinition
    {
        public int Code { get; set; }
        public string Name { get; set; }
        public string PublicName { get; set; }
        public string Description { get; set; }

        public int OrderIndex { get; set; }
        [XmlElement("Parameter")]
        public List<DAMMethodParameterDefinition> ParameterList { get; set; }
    }
    [DebuggerDisplay("ParameterMeta Name={Name} Id={ID} Type={Type}")]
    public class DAMMethodParameterDefinition
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string XSDElementName { get; set; }

        public string Type { get; set; }
        public string Picture { get; set; }
        public string InOut { get; set; }
        public int Mandatory { get; set; }
        public string TooltipDescription { get; set; }

        string valueSelectionType;
        public string ValueSelectionType 
        {
            get { return valueSelectionType; }
            set 
            {
                // Only the first character counts, case-sensitively: "Combo list" becomes "Combo",
                // "E" becomes "EA", and other letters leave the field unchanged. An empty string
                // throws from Substring, and null throws too.
                if (value.Substring(0, 1) == "E")
                {
                    valueSelectionType = "EA";
                    return; 
                }

                if (value.Substring(0, 1) == "C")
                {
                    valueSelectionType = "Combo";
                    return;
                }

                if (value.Substring(0, 1) == "P")
                {
                    valueSelectionType = "Picklist";
                }
            }
        }
        public string ItemList { get; set; }
        public string DisplayList { get; set; }
        public string LinkedParameterID { get; set; }
        public int LogicalNameSupport { get; set; }
        public int DisplaySequenceID { get; set; }
        public int Visibility { get; set; }

        int dependentParameterID;
        [XmlElement("DependentParameterID")]
        public string DependentParameterIDString
        {
            // Always yields a number, so an absent or null input round-trips as "0".
            get { return dependentParameterID.ToString(); }
            set
            {
                // Fills the private field, which DependentParameterID below also reads.
                if (value != null)
                    dependentParameterID = Utility.iBUtility.IBConvertToint(value);
                else
                    dependentParameterID = 0;
            }
        }

        /// <summary>
        /// Kept out of the XML; it shares the value parsed by DependentParameterIDString.
        /// </summary>
        [XmlIgnore]
        public int DependentParameterID { get { return dependentParameterID; } set { dependentParameterID = value; } }

        public string DependentParameterValues { get; set; }
        public string DefaultValue { get; set; }
        public string FixedValue { get; set; }
        public string DependentValueSelectionType { get; set; }
    }
}
