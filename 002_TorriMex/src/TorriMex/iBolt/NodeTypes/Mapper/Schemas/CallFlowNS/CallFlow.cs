/*
 * A mapper schema that stands for a call to another flow of the project; its fields are that
 * flow's variables. Only the flow ID in callFlowData is written to XML, while the display name is
 * XmlIgnore and is rebuilt from the ID in BuildFields. Choosing a name in the property grid
 * through the FlowNameComboBox drop-down resolves the name back to an ID and repaints the schema.
 * A FlowID of 0 means no flow is selected and leaves the schema with only an empty root field.
 */
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors;
using TorriMex.iBolt.MapperNS;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using TorriMex.iBolt.NodeTypes.Flow;
using System;
using System.Linq;
using System.ComponentModel.Design;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS
{
    public class CallFlow : TorriMex.iBolt.MapperNS.Schemas.Schema
    {
        private string flowName;

        /// <summary>
        /// Holds the name of the selected Flow
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(FlowNameComboBox))]
        public string FlowName
        {
            get
            {
                return flowName;
            }
            set
            {
                // Null or empty selections are ignored, which keeps the previous name and FlowID.
                if (value != "" && value != null)
                {
                    flowName = value;
                    // This call must follow the assignment above, because GetFlowID reads
                    // FlowName.
                    UpdateCallFlowData();
                    _rePaintSchema();
                }
            }
        }
        private void UpdateCallFlowData()
        {
            callFlowData.FlowID = GetFlowID();
        }

        [XmlElement("CallFlow")]
        public CallFlowData callFlowData = new CallFlowData();

        public CallFlow()
            : base()
        {
            _schemaType = SchemaTypes.CallFlow;
        }

        public override void BuildFields()
        {
            // Fills flowName directly rather than through the setter, so loading neither
            // recomputes the ID nor repaints. It throws if the stored ID matches no flow or
            // matches several.
            if (callFlowData.FlowID != 0)
                GetFlowName(callFlowData.FlowID);

            // A new root is created on every call, so rebuilding replaces the earlier fields
            // instead of adding to them.
            Field rootField = new ComplexField(this);
            this.RootField = rootField;
            this.RootField.SchemaParent = this;

            if (callFlowData.FlowID != 0)
            {
                List<VariableRepositoryItem> variablesList = MapperParent.GetAllVariablesList(callFlowData.FlowID);
                FieldCallFlow FlowField;
                foreach (VariableRepositoryItem variable in variablesList)
                {
                    FlowField = new FieldCallFlow(variable, this);
                    AddField(FlowField, RootField);
                }
            }
        }
        Schema rootField_GetSchema()
        {
            return this;
        }

        public override Schema FactoryCreateSchema()
        {
            CallFlow newCallFlow = new CallFlow();
            return newCallFlow;
        }
        private int GetFlowID()
        {
            List<iBFlowNode> flowNodes = new List<iBFlowNode>();
            //get all of flows
            this.MapperParent.MapperData.CommonData.ProjectNode.FindNodesOfType<iBFlowNode>(flowNodes);
            //find selected flow node
            string[] flowFullName = this.FlowName.Split('(');
            var foundFlow = from flowNode in flowNodes
                            where flowNode.FlowProperties.Name == flowFullName[0]
                            select flowNode;
            // Zero matches or duplicate name matches both yield 0, which BuildFields treats as no
            // flow.
            if (foundFlow.Count() == 1)
            {
                return foundFlow.First().FlowProperties.ID;
            }
            return 0;

        }
        private void GetFlowName(int flowID)
        {
            List<iBFlowNode> flowNodes = new List<iBFlowNode>();
            //get all of flows
            this.MapperParent.MapperData.CommonData.ProjectNode.FindNodesOfType<iBFlowNode>(flowNodes);
            //find selected flow node
            var foundFlow = from flowNode in flowNodes
                            where flowNode.FlowProperties.ID == flowID
                            select flowNode;
            if (foundFlow.Count() == 1)
            {
                this.flowName = foundFlow.First().FlowProperties.Name;
            }
            else
            {
                throw new InvalidOperationException("Error Flow Id is not uniqe");
            }
        }

        public override void Build(Visitor _Visitor)
        {
            _Visitor.Build(this);
        }
        
        public class FlowNameComboBox : StringConverter
        {
            private string[] _comboboxValue;
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive values make the grid offer a fixed drop-down, so only names taken from
                // the project can be entered.
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                _comboboxValue = GetFlowNames(context.Instance);
                return new StandardValuesCollection(_comboboxValue);
            }

            private string[] GetFlowNames(object context)
            {
                // context.Instance is the object being edited and is cast to Schema here; the list
                // of names is rebuilt every time the drop-down opens.
                Schema selectedSchema = (Schema)context;
                iBProjectNode projectNode = selectedSchema.MapperParent.MapperData.CommonData.ProjectNode;
                return iBUtility.GetFlowNames(projectNode).ToArray();
            }
        }
    }

    public class CallFlowData
    {
        public int FlowID;

        /// <summary>
        /// BPID defaults to 1, while FlowID defaults to 0, the value meaning no flow.
        /// </summary>
        public int BPID = 1;
    }
}
