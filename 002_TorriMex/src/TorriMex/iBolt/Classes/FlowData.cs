using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TorriMex.iBolt.Interfaces;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// The content of a flow file (.flw): the flow properties, its steps and triggers (each an
    /// iBStepData element) and the drawing settings, under the root element "Flow".
    /// </summary>
    [XmlRoot("Flow")]
    public class FlowData : IBuildable
    {
        public FlowData()
        {
            Properties = new iBFlowProperties();
            Steps = new List<iBStepData>();
            Triggers = new List<iBStepData>();
            DrawProperties = new iBFlowDrawProperties();
        }

        public iBFlowProperties Properties { get; set; }

        public List<iBStepData> Steps { get; set; }

        public List<iBStepData> Triggers { get; set; }

        public iBFlowDrawProperties DrawProperties { get; set; }

        public void AddStep(iBStepData stepData)
        {
            Steps.Add(stepData);
        }

        public void AddTrigger(iBStepData triggerData)
        {
            Triggers.Add(triggerData);
        }

        public void RemoveStep(iBStepData stepData)
        {
            Steps.Remove(stepData);
        }

        public void RemoveTrigger(iBStepData triggerData)
        {
            Triggers.Remove(triggerData);
        }

        /// <summary>
        /// A deep copy (through the flow file's XML form), so editing the copy leaves this flow as
        /// it is.
        /// </summary>
        public FlowData GetFlowDataCopy()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(FlowData));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                using (StringReader reader = new StringReader(writer.ToString()))
                {
                    return (FlowData)serializer.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Prepares the flow properties and the triggers for runtime; the steps are built one by
        /// one by the caller.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            if (Properties != null && !Properties.Build(dataProvider))
            {
                return false;
            }
            foreach (iBStepData trigger in Triggers)
            {
                if (!trigger.Build(dataProvider))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
