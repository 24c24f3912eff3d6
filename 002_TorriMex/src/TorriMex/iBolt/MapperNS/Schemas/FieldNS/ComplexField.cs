/*
 * Represents a group node in a mapper schema that can carry a logical condition and a collection
 * of multi-update entries. Each typed constructor picks a field name from its schema and then
 * calls Init. Init marks the node complex and, when given a schema, takes the schema ID as the
 * identifier, zeroes the instance bounds and links the parent schema. The Condition text lives in
 * an expression object whose data-provider callback reaches the parent mapper's shared CommonData,
 * so SchemaParent and its MapperParent must be set before that callback runs. UpdateNeedToSave and
 * GetUserData carry the condition and multi-updates into saving and into reloaded fields.
 */
using System;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.ObjectModel;

using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.MultyUpdateNS;
using System.Drawing.Design;
using TorriMex.iBolt.ExpressionAssistor;
using TorriMex.iBolt.NodeTypes.Mapper.Expressions;

namespace TorriMex.iBolt.MapperNS.Schemas.FieldNS
{
    [Serializable()]
    public class ComplexField : Field
    {
        /// <summary>
        /// Serialized as the Condition element; the Condition property reads and writes its display
        /// text.
        /// </summary>
        [XmlElement("Condition")]
        public iBExpression conditionObj;

        /// <summary>
        /// The backing fields are kept out of XML, so the bounds are serialized through the
        /// maxInstance and minInstance properties instead.
        /// </summary>
        [XmlIgnore]
        public Decimal _maxInstance;

        [XmlIgnore]
        public Decimal _minInstance;

        #region Multy Update
         /// <summary>
         /// Stays null until it is assigned through MultpUpdates or GetUserData.
         /// </summary>
         private ObservableCollection<MultyUpdate> multpUpdates;

         [XmlIgnore]
         [TorriMex.iBolt.ExpressionAssistor.ExpectedType(MagicType.Logical)]

         [Editor(typeof(TorriMex.iBolt.ExpressionAssistor.UIExpressionEditor), typeof(UITypeEditor))]
         [Category("ConnectionInformation")]
         public string Condition         
         {
             get
             {
                 if (conditionObj != null)
                 {
                     // Each read attaches the getDataProvider handler, removing any earlier copy
                     // first so only one stays attached.
                     conditionObj.getDataProvider -= new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                     conditionObj.getDataProvider += new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                     return conditionObj.DisplayExpVal;
                 }
                 else
                     return null; 
             }
             set
             {
                 // Any exception raised while building or updating the expression is caught and
                 // dropped, so this setter never throws.
                 try
                 {
                     // The first assignment creates the expression with an empty display text and
                     // attaches the provider handler, so the comparison below has stored text to
                     // compare against.
                     if (conditionObj == null)
                     {
                         conditionObj = new iBExpression();
                         conditionObj.getDataProvider += new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                         conditionObj.DisplayExpVal = "";
                     }

                     // A null value always counts as a change, because it is compared before being
                     // stored as an empty string.
                     if (value != this.conditionObj.DisplayExpVal)
                     {
                         isDirty = true;
                         conditionObj.DisplayExpVal = (value != null) ? value : "";
                     }

                     // Type and direction are applied again on every assignment, whether or not
                     // the text changed.
                     conditionObj.ExpectedType = MagicType.Logical;
                     conditionObj.Direction = "I";
                 }
                 catch (Exception)
                 {

                 }
             }
         }


         /// <summary>
         /// The expression calls this when it needs data. It builds a new MapperExpressionManager
         /// around this field, puts it into the mapper's shared CommonData, replacing the previous
         /// one, and returns that CommonData.
         /// </summary>
         private object expressionObj_getDataProvider()
         {
             var expMag = new MapperExpressionManager(this);
             this.SchemaParent.MapperParent.CommonData.SetMapperExpressionManager(expMag);

             return this.SchemaParent.MapperParent.CommonData;
         }

       

        /// <summary>
        /// Always 0 here, and the setter ignores its value; a derived field that overrides it with
        /// a count above 0 turns isMulty off.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public virtual int ReplicatedCount
        {
            get
            {
                return 0;
            }
            set
            { }
        }

        [Category("FieldInformation")]
        [ReadOnly(true)]
        public Decimal maxInstance
        {
            get { return (_maxInstance); }
            set { _maxInstance = value; }
        }

        [ReadOnly(true)]
        [Category("FieldInformation")]
        public Decimal minInstance
        {
            get { return (_minInstance); }
            set { _minInstance = value; }
        }

        [ReadOnly(true)]
        [Category("FieldInformation")]
        [XmlIgnore]
        public Boolean isMulty
        {
            get
            {
                // Example: Init sets maxInstance to 0, so with no filter and no replication the
                // field reports true, while a maxInstance of 1 reports false.
                if (maxInstance == 1) return false;
                if (HasFilter) return false;
                if (ReplicatedCount > 0) return false;

                return true;
            }
        }

        [DisplayName("MultyUpdate")]
        [Editor(typeof(MultyUpdateEditor), typeof(UITypeEditor))]
        public ObservableCollection<MultyUpdate> MultpUpdates
        {
            get
            {
                return multpUpdates;
            }
            set
            {
                multpUpdates = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// This schema-less construction, as XML deserialization requires, sets only the node type
        /// and leaves SchemaParent, Identifier and the bounds unset.
        /// </summary>
        public ComplexField()
            : base()
        {
            Init(null);
        }

        public ComplexField(MapperNS.Schemas.FlatFileNS.FlatFile schema)
        {
            this.FieldName = "Record_"+schema.SchemaID;
            Init(schema);
        }

        public ComplexField(MapperNS.Schemas.DataBaseNS.DataBase schema)
        {
            this.FieldName = "DataBase_" +schema.SchemaID;
            Init(schema);
        }

        public ComplexField(MapperNS.Schemas.ODSNS.ODS schema)
        {
            // A null ODSName gives the placeholder name instead.
            this.FieldName = (schema.ODSName == null) ? "not checked" : schema.ODSName;
            Init(schema);
        }

        public ComplexField(MapperNS.Schemas.TemplateNS.Template schema)
        {
            this.FieldName = "Root";
            Init(schema);
        }

        public ComplexField(NodeTypes.Mapper.Schemas.CallFlowNS.CallFlow schema)
        {
            // A non-zero FlowID names the field after the flow; otherwise it gets Root_ plus the
            // schema ID, so SchemaID 7 gives Root_7.
            if (schema.callFlowData.FlowID != 0)
                this.FieldName = schema.FlowName;
            else
                this.FieldName = "Root_" + schema.SchemaID;
            Init(schema);
        }
       
        public ComplexField(NodeTypes.Mapper.Schemas.VariableNS.Variable schema)
        {
            this.FieldName = "Instance";
            Init(schema);
        }

        public ComplexField(NodeTypes.Mapper.Schemas.UDSNS.UDS schema)
        {
            this.FieldName = "UDS_" +schema.SchemaID;
            Init(schema);
        }

        #endregion
        /// <summary>
        /// Runs the base check first and can only raise NeedToSave, never lower it. A non-empty
        /// stored condition expression or at least one multi-update forces it true; otherwise the
        /// base result stands.
        /// </summary>
        public override void UpdateNeedToSave(SchemaTypes _SchemaType)
        {
            base.UpdateNeedToSave(_SchemaType);
            if (this.conditionObj != null && this.conditionObj.ExpressionVal != null && this.conditionObj.ExpressionVal != "")
                NeedToSave = true;
            if (this.multpUpdates != null && this.multpUpdates.Count>0)
                NeedToSave = true;
        }

        /// <summary>
        /// Takes over the saved field's condition object and multi-update collection by reference,
        /// so both fields share the same collection. The cast throws if the saved field is not a
        /// ComplexField. The condition object is assigned directly, which leaves isDirty alone; its
        /// provider handler is attached on the next Condition read.
        /// </summary>
        public override void GetUserData(Field Savedfield)
        {
            ComplexField cField = (ComplexField)Savedfield;
            this.conditionObj = cField.conditionObj;
            this.MultpUpdates = cField.MultpUpdates;
            base.GetUserData(Savedfield);
        }

       [XmlIgnore]
        public override bool HasCondition
        {
            get
            {
                // Reading Condition here also reattaches the provider handler.
                return !string.IsNullOrEmpty(this.Condition);
            }
        }

        /// <summary>
        /// A complex field never reports an expression or a filter of its own.
        /// </summary>
        [XmlIgnore]
        public override bool HasExpression
        {
            get
            {
                return false;
            }
        }

        [XmlIgnore]
        public override bool HasFilter
        {
            get { return false;}
        }

        protected void Init(Schema schema)
        {
            // The node type is set even without a schema; everything else needs one.
            this.nodeType = NodeType.Complex;
            if (schema != null)
            {
                this.Identifier = schema.SchemaID.ToString();
                this.maxInstance = 0;
                this.minInstance = 0;
                this.SchemaParent = schema;
            }
        }

       
    }
}
