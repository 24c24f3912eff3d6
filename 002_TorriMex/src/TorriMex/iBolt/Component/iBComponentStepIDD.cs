using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TorriMex.Common.Controls;

namespace TorriMex.iBolt.Component
{
    /// <summary>
    /// The method definitions of a data-access component (one Method element per method, each with
    /// its Parameter elements), from which new method rows and their default parameters are made.
    /// </summary>
    [XmlRoot("Methods")]
    public class iBComponentStepIDD
    {
        public iBComponentStepIDD()
        {
            MethodCollection = new List<DAMMethodDefinition>();
        }

        [XmlElement("Method")]
        public List<DAMMethodDefinition> MethodCollection { get; set; }

        /// <summary>
        /// The definition with the given code, or null when there is none.
        /// </summary>
        public DAMMethodDefinition GetMethodDefByMethodCode(int methodCode)
        {
            return MethodCollection.FirstOrDefault(m => m.Code == methodCode);
        }
    }

    public enum MoveDirection
    {
        MoveUp,
        MoveDown
    }

    /// <summary>
    /// Names the DAMView template of a parameter's value cell by how the value is chosen
    /// (EA, Combo, Picklist): "EATemplate" to show, "EAEditTemplate" to edit, and so on.
    /// </summary>
    public class iBTemplateSelector : ITemplateResourceNameProvider
    {
        private bool editing;

        public iBTemplateSelector(bool editing)
        {
            this.editing = editing;
        }

        public string GetTemplateResourceName(object item)
        {
            DAMParameterData parameter = item as DAMParameterData;
            if (parameter == null || string.IsNullOrEmpty(parameter.ParameterValueSelectionType))
                return null;
            return parameter.ParameterValueSelectionType + (editing ? "EditTemplate" : "Template");
        }
    }
}
