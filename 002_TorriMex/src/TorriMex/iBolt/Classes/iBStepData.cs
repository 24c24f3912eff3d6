using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using TorriMex.iBolt.Component;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// One step or trigger of a flow as saved in the flow file: its kind, properties, logging and
    /// resource settings, and its configuration XML (the element "Configuration" whose child is
    /// the configuration's root element). A Service step's configuration is an iBBaseData of the
    /// class named by DataClassName; a component or trigger configuration is edited as XML.
    /// </summary>
    public class iBStepData : IBuildable
    {
        public iBStepData()
        {
            Properties = new iBStepProperties();
        }

        /// <summary>
        /// A copy (for paste): properties, logging and resource settings and the configuration
        /// XML are copied, not shared.
        /// </summary>
        public iBStepData(iBStepData original)
        {
            StepType = original.StepType;
            DataClassName = original.DataClassName;
            Properties = new iBStepProperties(original.Properties);
            LoggingInfo = original.LoggingInfo == null ? null : new iBLoggingInfo(original.LoggingInfo);
            ResourceInfo = original.ResourceInfo == null ? null : new iBResourceInfo(original.ResourceInfo);
            Configuration = original.Configuration == null ? null : (XmlElement)original.Configuration.CloneNode(true);
        }

        public StepType StepType { get; set; }

        public iBStepProperties Properties { get; set; }

        public iBLoggingInfo LoggingInfo { get; set; }

        public iBResourceInfo ResourceInfo { get; set; }

        /// <summary>
        /// Full name of the configuration data class of a Service step (the component's data
        /// namespace).
        /// </summary>
        public string DataClassName { get; set; }

        [XmlAnyElement("Configuration")]
        public XmlElement Configuration { get; set; }

        /// <summary>
        /// Fills a new step from the component dropped on the flow: a new ID from the flow, the
        /// component's name, definition, processing mode and two-phase setting.
        /// </summary>
        public void SetDefaultData(iBFlow flow, IFCDefinitionRepositoryItem ifcDefinitionItem, int parentStepId, bool isTrigger)
        {
            Properties = new iBStepProperties();
            Properties.ID = flow.GetLastID();
            Properties.ParentStepID = parentStepId;
            Properties.Name = ifcDefinitionItem.Name;
            Properties.IFCDefinition = (int)ifcDefinitionItem.ID;
            Properties.ProcessMode = ifcDefinitionItem.ProcessingMode;
            Properties.isTwoPhase = ifcDefinitionItem.TwoPhase;
            LoggingInfo = new iBLoggingInfo();
            ResourceInfo = new iBResourceInfo();

            string nameSpace = isTrigger && ifcDefinitionItem.TriggerNameSpace != null ? ifcDefinitionItem.TriggerNameSpace : ifcDefinitionItem.NameSpace;
            DataClassName = isTrigger && ifcDefinitionItem.TriggerDataNameSpace != null ? ifcDefinitionItem.TriggerDataNameSpace : ifcDefinitionItem.DataNameSpace;
            StepType = GetStepType(Properties.IFCDefinition, nameSpace);
        }

        /// <summary>
        /// The mapper is component definition 11; a component whose screen is the generic screen
        /// (built from its data class) is a Service; any other (own screen editing XML) is a component.
        /// </summary>
        public static StepType GetStepType(int ifcDefinition, string nameSpace)
        {
            if (ifcDefinition == MapperDefinition)
            {
                return StepType.Mapper;
            }
            Type screenType = string.IsNullOrEmpty(nameSpace) ? null : typeof(iBStepData).Assembly.GetType(nameSpace);
            if (screenType != null && typeof(ScreenBuilder.iBGenericScreenPresenter).IsAssignableFrom(screenType))
            {
                return StepType.Service;
            }
            return StepType.Component;
        }

        public const int MapperDefinition = 11;

        /// <summary>
        /// The configuration to edit: for a Service step the iBBaseData read from the XML (a new
        /// default object when there is none), otherwise an iBStepConfigInfo holding the
        /// configuration node (a deep copy when copyXml) and the component's method definitions.
        /// </summary>
        public object GetConfigurationObject(CommonDataProvider dataProvider, bool copyXml)
        {
            if (StepType == StepType.Service)
            {
                if (string.IsNullOrEmpty(DataClassName))
                {
                    return null;
                }
                return iBUtility.FromXml(Configuration, false, DataClassName) as iBBaseData;
            }
            if (Configuration == null)
            {
                Configuration = new XmlDocument().CreateElement("Configuration");
            }
            XmlNode configXml = copyXml ? Configuration.CloneNode(true) : Configuration;
            return new iBStepConfigInfo(configXml, GetMethodDefinitions(dataProvider));
        }

        /// <summary>
        /// Stores what a configuration screen saved: an iBStepConfigInfo or an XML node (whose
        /// content is the configuration), or a data object, which is serialized.
        /// </summary>
        public void SetConfigurationObject(object configObject)
        {
            if (configObject == null)
            {
                return;
            }
            XmlElement configuration = new XmlDocument().CreateElement("Configuration");
            iBStepConfigInfo configInfo = configObject as iBStepConfigInfo;
            XmlNode configNode = configInfo != null ? configInfo.ConfigXML : configObject as XmlNode;
            if (configNode != null)
            {
                configuration.InnerXml = configNode.InnerXml;
            }
            else if (configInfo == null)
            {
                iBUtility.ToXml(configObject, configuration, true);
            }
            Configuration = configuration;
        }

        /// <summary>
        /// The method definitions of the step's component, read from its configuration path when
        /// that is a definitions file (root element "Methods"); null otherwise.
        /// </summary>
        private iBComponentStepIDD GetMethodDefinitions(CommonDataProvider dataProvider)
        {
            if (dataProvider == null)
            {
                return null;
            }
            IFCDefinitionRepositoryItem item = new ComponentListDataProvider(dataProvider).GetItem(Properties.IFCDefinition) as IFCDefinitionRepositoryItem;
            string path = item == null || item.ConfigInfo == null ? null : item.ConfigInfo.ConfigPath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path) || !string.Equals(Path.GetExtension(path), ".xml", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return iBUtility.FromXml<iBComponentStepIDD>(path, false);
        }

        /// <summary>
        /// Prepares the properties, logging and resource settings and, for a Service step, its
        /// configuration (stored back in its runtime form).
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            if (!Properties.Build(dataProvider))
            {
                return false;
            }
            if (LoggingInfo != null && !LoggingInfo.Build(dataProvider))
            {
                return false;
            }
            if (ResourceInfo != null && !ResourceInfo.Build(dataProvider))
            {
                return false;
            }
            if (StepType == StepType.Service)
            {
                iBBaseData config = GetConfigurationObject(dataProvider, false) as iBBaseData;
                if (config != null)
                {
                    if (!config.BuildObj(dataProvider))
                    {
                        return false;
                    }
                    SetConfigurationObject(config);
                }
            }
            return true;
        }
    }
}
