/*
 * Exposes the variables of the mapper's flow as a schema whose fields are the variables the user
 * has selected. BuildFields loads every variable of the flow and indexes them by GUID in
 * selectedVarDic. It then adds a field under a new complex root for each GUID saved in
 * variableData and marks that variable checked. The property grid edits VariableList through
 * VariablesEditor, which works on the objects in selectedVarDic; the setter then rewrites the
 * saved GUID list from the checked items and repaints. Only variableData is serialized, and
 * selectedVarDic stays empty until BuildFields runs, so the editor has nothing to offer before
 * then.
 */
using System;

using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

using System.Collections.Generic;

using System.Xml.Serialization;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.MapperNS;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS
{
    public class Variable : MapperNS.Schemas.Schema
    {
        /// <summary>
        /// Every variable of the current flow. BuildFields fills it, and the VariableList setter
        /// replaces it with the array the editor returns; it is never saved.
        /// </summary>
        [XmlIgnore]
        public VariableRepositoryItem[] selectedVar;

        /// <summary>
        /// Keyed by variable GUID and holding the same objects as selectedVar; VariablesEditor
        /// reads its values to build the pick list.
        /// </summary>
        [XmlIgnore]//to ensure that selectedVarDic would not be serialized and deserialized
        public Dictionary<string, VariableRepositoryItem> selectedVarDic; 

        [Category("Schema Definition")]
        [XmlIgnore]
        [DisplayName("Show Variable List")]
        [Editor(typeof(VariablesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public object VariableList
        {
            get
            {
                return variableData.MyProperty;
            }
            set
            {
                // The editor hands back every flow variable, checked or not, and
                // UpdateVariableData keeps only the checked ones.
                selectedVar = (VariableRepositoryItem[])value;              
                variableData.VariablesList = UpdateVariableData(selectedVar);
                _rePaintSchema();
            }
        }
        
        /// <summary>
        /// The only persisted state of this schema: the saved list of variable GUIDs, written as a
        /// Variable element.
        /// </summary>
        [XmlElement("Variable")]
        public VariableData variableData = new VariableData();

        public Variable()
        {
            selectedVarDic = new Dictionary<string, VariableRepositoryItem>();
            _schemaType = MapperNS.SchemaTypes.Variable;
        }

        public override void BuildFields()
        {
            // Each build starts from a new ComplexField root, and the selected variables' fields
            // are added beneath it.
            Field variableItem = new ComplexField(this);
            RootField = variableItem;
            RootField.SchemaParent = this;

            selectedVar = MapperParent.GetAllVariablesList(MapperParent.MapperData.FlowID).ToArray();

            //Fill dic for fast access and update already selected Variables
            selectedVarDic.Clear();
            foreach (VariableRepositoryItem item in selectedVar)
            {
                // Dictionary.Add throws ArgumentException if two flow variables share a GUID.
                selectedVarDic.Add(item.GUID, item);
            }

            if (variableData.VariablesList.Count > 0)
            {
                foreach (VariableItem item in variableData.VariablesList)
                {
                    // A saved GUID that no longer exists among the flow's variables is skipped.
                    // The dictionary holds the same objects as
                    // selectedVar, so this also marks them there.
                    VariableRepositoryItem varItem;
                    if (!selectedVarDic.TryGetValue(item.VarGUID, out varItem))
                        continue;
                    varItem.IsChecked = true;
                    AddField(new FieldVariable(varItem, this), RootField);
                } 
            }        
        }


        Schema rootField_GetSchema()
        {
            return this;
        }

        /// <summary>
        /// Returns an empty Variable with no saved GUIDs; its fields appear only after BuildFields.
        /// </summary>
        public override Schema FactoryCreateSchema()
        {
            Variable newSchema = new Variable();
            return newSchema;
        }

        //  Gets the name of the flow owner if there are is one.
        private string GetFlowName()
        {
            List<iBFlowNode> retNodes = new List<iBFlowNode>();
            MapperParent.MapperData.CommonData.ProjectNode.FindNodesOfType<iBFlowNode>(retNodes);

            IEnumerable<iBFlowNode> flowContainers =
                retNodes.Where(flowNode => flowNode.FlowProperties.ID == MapperParent.MapperData.FlowID);

            // Gives null unless exactly one flow node in the project has this mapper's flow ID;
            // two matching nodes also give null.
            return ((flowContainers.Count() == 1) ? flowContainers.First().FlowProperties.Name : null);
        }
        
        //insert new data to variableData
        private VariableCollection UpdateVariableData(VariableRepositoryItem[] selectedVar)
        {
            // Keeps the input order. For example, with three variables where only the second is
            // checked, the result holds one VariableItem carrying that variable's GUID.
            IEnumerable<VariableRepositoryItem> variableData = selectedVar.Where(var => var.IsChecked == true);
            VariableCollection vc = new VariableCollection();
            foreach (VariableRepositoryItem item in variableData)   //insert the data into variableData
            {
                vc.Add(new VariableItem(item.GUID));
            }
            return vc;
        }        


        public override void Build(Generate.MapperGenerate.Logic.Visitors.Visitor _Visitor)
        {
            // Double dispatch, so the visitor runs its overload for the Variable type.
            _Visitor.Build(this);
        }
    }
}
