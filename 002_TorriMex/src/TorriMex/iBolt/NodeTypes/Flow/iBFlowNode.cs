/*
 * Represents a flow file as a Solution Explorer node. The constructor loads the file into an
 * XmlDocument and deserializes it into a FlowData model. It then subscribes to the model's
 * property-change events, so edits to the flow properties go straight into the XML and onto disk.
 * Steps, triggers and draw properties are edited in memory and pushed into the XmlDocument only by
 * SaveFlowChanges. UndoFlowChanges rebuilds those three sections from the XmlDocument, so the
 * document acts as the last-saved baseline. The node also answers hierarchy queries for its
 * expanded state, file path and itself, and opens the standard editor on its default action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Runtime.InteropServices;
using System.Xml;
using System.Windows;

using Microsoft.VisualStudio;
using Microsoft.Win32;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Project.Automation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt.Utility;

using TorriMex.iBolt.Classes;
using System.Xml.Serialization;

using System.Xml.XPath;
using System.Xml.Xsl;


namespace TorriMex.iBolt.NodeTypes.Flow
{
    /// <summary>
    /// This class defines the behavior of the Flow Node in Solution Explorer
    /// and enables a double-click operation on them.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    public class iBFlowNode : iBDependentFileNode
    {
        #region Fields

        /// <summary>
        /// Flag tells if the hierarchy item has Expanded in the UI.
        /// </summary>
        private bool isExpanded;

        /// <summary>
        /// Model deserialized from flowXmlDocument by LoadFlowData; the parameterless constructor
        /// leaves it null, and Caption, FlowProperties and GetCFlowDataCopy all dereference it.
        /// </summary>
        private FlowData flowDataObj;

        /// <summary>
        /// An XmlDocument that represents the Flow.xml file.
        /// </summary>
        private XmlDocument flowXmlDocument;
        /// <summary>
        /// Built as project path plus a backslash plus the item's include, and used by SaveFlowData
        /// as the write target.
        /// </summary>
        private String flowFilePath;

        private bool isReadOnlyFlag = false;
        /// <summary>
        /// Set to true by SaveFlowProperties; no member of this class sets it back to false.
        /// </summary>
        private bool isDirtyFlag = false;

        #endregion

        #region Properties
        public List<iBStepProperties> StepsChangeList { get; private set; }

        /// <summary>
        /// The displayed name comes from the Name in the flow's Properties section, not from the
        /// file name.
        /// </summary>
        public override string Caption
        {
            get
            {
                return FlowProperties.Name;
            }
        }

        public override int ImageIndex
        {
            get
            {
                return 0;
            }
        }

        public override int SortPriority
        {
            get
            {
                return 400;
            }
        }

        public bool isReadOnly
        {
            get
            {
                return isReadOnlyFlag;
            }
            set
            {
                this.isReadOnlyFlag = value;
            }
        }

        public XmlDocument FlowXMLDocument
        {
            get
            {
                return flowXmlDocument;
            }
            set
            {
                flowXmlDocument = value;
            }
        }

        public bool isDirty
        {
            get { return isDirtyFlag; }
            set
            {
                isDirtyFlag = value;
            }
        }

        public iBFlowProperties FlowProperties
        {
            get
            {
                return flowDataObj.Properties;
            }
            set
            {
                flowDataObj.Properties = value;
            }
        }

        /// <summary>
        /// The full path of the flow file.
        /// </summary>
        public String FlowFilePath
        {
            get
            {
                return flowFilePath;
            }
            set
            {
                flowFilePath = value;
            }
        }

        public FlowData FlowDataObj
        {
            get
            {
                return flowDataObj;
            }
            set
            {
                flowDataObj = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the FlowNode
        /// </summary>
        public iBFlowNode()
            : base(null, null)
        {

        }
        public iBFlowNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
            // The cast requires the owning project to be an iBProjectNode, otherwise an
            // InvalidCastException is thrown before anything loads.
            iBProjectNode iBProject = (iBProjectNode)this.ProjectMgr;
            string projectpath = iBProject.ProjectPath;

            this.NodeType = iBoltNodeType.Flow;
            try
            {

                    flowXmlDocument = new XmlDocument();
                    // With no resolver, external entities and DTDs referenced by the flow file are
                    // not fetched while loading.
                    flowXmlDocument.XmlResolver = null;
                    // For example, project path "C:\P" and include "Flows\A.xml" give
                    // "C:\P\Flows\A.xml".
                    flowXmlDocument.Load(projectpath + "\\" + element.Item.UnevaluatedInclude);
                    flowFilePath = projectpath + "\\" + element.Item.UnevaluatedInclude;
                    // Must follow Load, because LoadFlowData deserializes from flowXmlDocument.
                    LoadFlowData();
                    // Stores the path under the custom file-name id, which GetProperty answers
                    // from FlowFilePath.
                    this.SetProperty((int)iBPropID.iBPropID_FileName, flowFilePath);
                    this.SetProperty((int)iBPropID.iBPropID_NodeObject, this);


            }
            catch (iBException ex)
            {
                // Only iBException is absorbed here, and its message is not used; XML or file
                // errors from Load and the InvalidCastException rethrown by LoadFlowData leave the
                // constructor.
                string errMsg = (ex.Message);
            }
            // Placed after the try so the list exists even when an iBException was caught.
            StepsChangeList = new List<iBStepProperties>();
        }

        public override object GetAutomationObject()
        {
            // Created once on first request and cached for later calls.
            if (this.automationObject == null)
            {
                this.automationObject = new OAiBProjectFileItem(this.ProjectMgr.GetAutomationObject() as OAProject, this);

            }
            return this.automationObject;
        }

        #endregion

        #region public functions
        public void SaveFlowChanges()
        {

            // Updating Steps changes.
            XmlNode stepsTemplateNode = FlowXMLDocument.SelectSingleNode("/Flow/Steps");
            if (stepsTemplateNode != null)
            {
                //The Steps section exists, so save the changes 
                iBUtility.ToXml(FlowDataObj.Steps, stepsTemplateNode, false);
            }
            else if (FlowDataObj.Steps.Count > 0)
            {
                //The Steps section doesn't exist, but need to add Steps.
                XmlElement stepsNode = FlowXMLDocument.CreateElement("Steps");
                // AppendChild returns the new element, which is also DocumentElement.LastChild on
                // the following lines.
                stepsTemplateNode = this.FlowXMLDocument.DocumentElement.AppendChild(stepsNode);
                iBUtility.ToXml(FlowDataObj.Steps, stepsTemplateNode, true);
                FlowXMLDocument.DocumentElement.LastChild.InnerXml = stepsTemplateNode.InnerXml;
            }

            //Updating Triggers changed.
            stepsTemplateNode = FlowXMLDocument.SelectSingleNode("/Flow/Triggers");
            if (stepsTemplateNode != null)
            {
                //The Triggers section exists, so save the changes 
                iBUtility.ToXml(FlowDataObj.Triggers, stepsTemplateNode, false);
            }
            else if (FlowDataObj.Triggers.Count > 0)
            {
                //The Triggers section doesn't exist, but need to add Triggers.
                XmlElement triggersNode = FlowXMLDocument.CreateElement("Triggers");
                // Same pattern as Steps: the new Triggers element is appended last and then
                // filled.
                stepsTemplateNode = this.FlowXMLDocument.DocumentElement.AppendChild(triggersNode);
                iBUtility.ToXml(FlowDataObj.Triggers, stepsTemplateNode, true);
                FlowXMLDocument.DocumentElement.LastChild.InnerXml = stepsTemplateNode.InnerXml;
            }

            //Updating Dynamic changed.

            stepsTemplateNode = FlowXMLDocument.SelectSingleNode("/Flow/DrawProperties");
            // DrawProperties are only written when the section already exists; no element is
            // created for it.
            if (stepsTemplateNode != null)
            {
                //The Dynamic section exists, so save the changes 
                iBUtility.ToXml(FlowDataObj.DrawProperties, stepsTemplateNode, false);
            }

            // Writes the whole model to the file, separately from the XmlDocument. The XmlDocument
            // updates above keep it in step as the baseline that UndoFlowChanges reads.
            SaveFlowData();
        }

        public void UndoFlowChanges()
        {
            try
            {
                // Deserializes a fresh FlowData from the XmlDocument. Only Steps, Triggers and
                // DrawProperties are copied, so Properties, which are saved on every change, keep
                // their current object and event subscription.
                FlowData tempFlowDataObj = iBUtility.FromXml<FlowData>(FlowXMLDocument, true);
                FlowDataObj.Steps = tempFlowDataObj.Steps;
                FlowDataObj.Triggers = tempFlowDataObj.Triggers;
                FlowDataObj.DrawProperties = tempFlowDataObj.DrawProperties;
            }
            catch (InvalidCastException ex)
            {
                // A failed cast is absorbed, leaving the in-memory steps, triggers and draw
                // properties unchanged.
                string errMsg = ex.Message;
            }
        }

        private void SaveFlowData()
        {
            iBUtility.ToXml(FlowDataObj, this.FlowFilePath, false);
        }

        #endregion

        #region overridden functions

        protected internal override DocumentManager GetDocumentManager()
        {
            return base.GetDocumentManager();
        }

        /// <summary>
        /// Opens an instance of the standard editor for this type of node
        /// </summary>
        protected override void DoDefaultAction()
        {
            // If the document manager is not a FileDocumentManager, the as-cast yields null and
            // the Open call throws.
            FileDocumentManager manager = this.GetDocumentManager() as FileDocumentManager;
            manager.Open(false, false, WindowFrameShowAction.Show);
        }

        /// <summary>
        /// This function gets the required properties that are exposed by the FlowNode.
        /// </summary>

        public override object GetProperty(int propId)
        {
            object document = null;
            // Expanded state is held in this node's own field, matching the handling in
            // SetProperty.
            if ((__VSHPROPID)propId == __VSHPROPID.VSHPROPID_Expanded)
            {
                return this.isExpanded;
            }
            if ((__VSHPROPID)propId == __VSHPROPID.VSHPROPID_BrowseObject)
            {
                // A new properties object is created on every browse-object request.
                document = this.CreatePropertiesObject();
                return document;
            }
            // Ids that are not the two VSHPROPID values above are then tested as custom iBPropID
            // values; anything else goes to the base class.
            switch ((iBPropID)propId)
            {
                case iBPropID.iBPropID_FileName:
                    document = (object)this.FlowFilePath;
                    return document;

                case iBPropID.iBPropID_NodeObject:
                    document = (object)this;
                    return document;
                default:
                    return base.GetProperty(propId);
            }
        }

        /// <summary>
        /// This function sets the required properties that are exposed by the FlowNode.
        /// </summary>

        public override int SetProperty(int propid, object value)
        {
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_Expanded:
                    // The value must be a boxed bool or the cast throws; 0 is returned as success.
                    this.isExpanded = (bool)value;
                    return 0;


                default:
                    return base.SetProperty(propid, value);
            }
        }

        protected override int ExecCommandOnNode(Guid cmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // When there is no project manager or the project is closed, every command is reported
            // as not supported instead of reaching the base handler.
            if (this.ProjectMgr == null || this.ProjectMgr.IsClosed)
            {
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            }
            return base.ExecCommandOnNode(cmdGroup, cmd, nCmdexecopt, pvaIn, pvaOut);
        }

        protected override NodeProperties CreatePropertiesObject()
        {
            iBFlowNodeProperties flowNodeProperies = new iBFlowNodeProperties(this);
            return flowNodeProperies;
        }

        #endregion

        #region FlowProperties member functions

        /// <summary>
        /// Any change to a flow property immediately rewrites the Properties section and saves the
        /// file.
        /// </summary>
        private void FlowProperties_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            SaveFlowProperties();
        }

        private void LoadFlowData()
        {
            try
            {
                flowDataObj = iBUtility.FromXml<FlowData>(FlowXMLDocument, true);
                // The handler is attached to the properties object loaded here, so an object later
                // assigned through FlowProperties is not subscribed.
                FlowProperties.PropertyChanged += FlowProperties_PropertyChanged;
            }
            catch (InvalidCastException ex)
            {
                string errMsg = ex.Message;
                // Rethrown after reading the message, so a bad flow file makes the constructor
                // fail.
                throw;
            }
        }

        /// <summary>
        /// Public entry for callers outside the event path to force the properties to be written
        /// and saved.
        /// </summary>
        public void SaveFlowProperties_Objects()
        {
            SaveFlowProperties();
        }
        private void SaveFlowProperties()
        {
            isDirty = true;
            // Requires an existing /Flow/Properties element; unlike Steps and Triggers, no section
            // is created when it is missing.
            XmlNode flowPropertiesNode = FlowXMLDocument.SelectSingleNode("/Flow/Properties");
            iBUtility.ToXml(FlowProperties, flowPropertiesNode, false);
            SaveFlowData();
        }

        public FlowData GetCFlowDataCopy()
        {
            // The copy is produced by FlowData itself; this node only forwards the call.
            return flowDataObj.GetFlowDataCopy();
        }
        #endregion

    }
}
