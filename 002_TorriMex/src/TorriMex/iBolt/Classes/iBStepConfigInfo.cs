using System.Xml;
using TorriMex.iBolt.Component;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// The configuration of a component step that its configuration dialog (iBComponent, e.g.
    /// DAMView) edits: the step's configuration XML (a node holding the configuration's root
    /// element, e.g. DAM_ActivationBLOB) and the component's method definitions.
    /// </summary>
    public class iBStepConfigInfo
    {
        public iBStepConfigInfo()
        {
        }

        public iBStepConfigInfo(XmlNode configXML, iBComponentStepIDD methodDefinitions)
        {
            ConfigXML = configXML;
            MethodDefinitions = methodDefinitions;
        }

        /// <summary>
        /// A copy whose configuration XML is a deep clone, so a dialog edits the copy and the
        /// step keeps its configuration until the dialog saves.
        /// </summary>
        public iBStepConfigInfo(iBStepConfigInfo source)
        {
            ConfigXML = source.ConfigXML == null ? null : source.ConfigXML.CloneNode(true);
            MethodDefinitions = source.MethodDefinitions;
        }

        public XmlNode ConfigXML { get; set; }

        public iBComponentStepIDD MethodDefinitions { get; set; }
    }
}
