/*
 * Defines the mapper's XSD schema nodes: a complex node and a simple node, built from
 * System.Xml.Schema elements and attributes and the parser's current path. The complex node
 * carries a logical filter and the simple node a logical condition. Each is shown as text in the
 * property grid, while the expression object is what gets serialized. When an expression asks for
 * data, the node installs a MapperExpressionManager for itself on the mapper's shared CommonData
 * and returns that object. GetUserData carries expressions over from a saved node, and
 * UpdateNeedToSave forces saving of nodes that have a condition or replicas.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml.Schema;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using TorriMex.iBolt.ExpressionAssistor;
using TorriMex.iBolt.NodeTypes.Mapper.Expressions;

namespace TorriMex.iBolt.MapperNS.Schemas.FieldNS
{
    #region Complex Field
    /// <summary>
    /// Complex schema node: an element with child content, which can be replicated into numbered
    /// copies and filtered by a logical expression.
    /// </summary>
    [Serializable]
    public class FieldXSDComplex : ComplexField
    {
        /// <summary>
        /// Documentation text the parser extracts from the schema element.
        /// </summary>
        public string Document { get; set; }

        public string Enumeration { get; set; }

        /// <summary>
        /// Replication state: the node whose name and path all replicas are numbered from, plus
        /// that node's name and path captured at the first replication.
        /// </summary>
        FieldXSDComplex OriginalReplicatedField;
        string originalFieldName;
        string originalFieldPath;
        int replicatedCount = 0;

        /// <summary>
        /// Reading returns the stored count. Setting passes the old and new counts to Replicate
        /// before the new count is stored.
        /// </summary>
        public override int ReplicatedCount
        {
            get
            {
                return this.replicatedCount;
            }
            set
            {
                this.Replicate(this.replicatedCount, value);
                this.replicatedCount = value;
            }
        }
                
        /// <summary>
        /// Editable text of the filter expression. The expression editor opens it, expecting a
        /// logical result. XmlIgnore keeps this text out of the XML; filterObj is what gets saved.
        /// </summary>
        [EditorAttribute(typeof(ExpressionAssistor.UIExpressionEditor), typeof(System.Drawing.Design.UITypeEditor)), ExpectedType(MagicType.Logical)]
        [XmlIgnore]
        [CategoryAttribute("ConnectionInformation")]
        public string Filter
        {
            get
            {
                if (filterObj != null)
                {
                    // Each read attaches the handler, removing any earlier copy first so only one
                    // stays attached.
                    filterObj.getDataProvider -= new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                    filterObj.getDataProvider += new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                    return filterObj.DisplayExpVal;
                }
                else
                {
                    return null;
                }
            }
            // The first assignment creates the expression and attaches the data provider handler.
            // A null value is stored as empty text.
            set
            {
                try
                {
                    if (filterObj == null)
                    {
                        filterObj = new iBExpression();
                        filterObj.getDataProvider += new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                        filterObj.DisplayExpVal = "";
                    }
                    // Only a real change marks the node dirty. Assigning null while the text is
                    // empty still counts, since null differs from the empty string.
                    if (value != filterObj.DisplayExpVal)
                    {
                        isDirty = true;
                        filterObj.DisplayExpVal = value != null ? value : "";

                    }
                    // Type and input direction are reapplied on every assignment, including to an
                    // expression that was deserialized or copied from a saved node.
                    filterObj.ExpectedType = MagicType.Logical;
                    filterObj.Direction = "I";
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Points the mapper's shared CommonData at this node by installing a new
        /// MapperExpressionManager built for it, then returns that shared object. Whichever node
        /// asked last is what the provider refers to.
        /// </summary>
        private object expressionObj_getDataProvider()
        {
            NodeTypes.Mapper.Expressions.MapperExpressionManager eman = new NodeTypes.Mapper.Expressions.MapperExpressionManager(this);
            this.SchemaParent.MapperParent.CommonData.SetMapperExpressionManager(eman);
            return SchemaParent.MapperParent.CommonData;

        }

        /// <summary>
        /// Tests the stored expression value, not the display text. An expression holding only
        /// whitespace counts as no filter.
        /// </summary>
        [XmlIgnore]
        public override bool HasFilter
        {
            get
            {
                if (filterObj == null)
                    return false;
                if (filterObj.ExpressionVal == null || filterObj.ExpressionVal.Trim() == "")
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Serialized under the element name Filter. The Filter property wraps it for editing.
        /// </summary>
        [XmlElement("Filter")]
        public iBExpression filterObj;

        private void Replicate(int oldReplicateCount, int newReplicateCount)
        {
        }

        /// <summary>
        /// Makes TargetRepField the next numbered copy of this node. Names and paths always come
        /// from the first node in the chain. For example, the first replica of "Order" at path
        /// "/Root/Order" becomes "Order#1" with identifier "/Root/Order#1", and the next call gives
        /// "#2".
        /// </summary>
        public void ReplicateMe(FieldXSDComplex TargetRepField)
        {
            this.isDirty = true;

            FieldXSDComplex Field = this;
            // A node that is itself a replica numbers from its original instead.
            if (Field.OriginalReplicatedField != null)
                Field = this.OriginalReplicatedField;
            // The original's name and path are captured only once, so later renames of the
            // original do not change how new replicas are numbered.
            if (Field.originalFieldName == null)
            {
                Field.originalFieldName = Field.FieldName;
                Field.originalFieldPath = Field.FieldPath;
                this.OriginalReplicatedField = Field;
            }
            // The number comes from this instance's counter, which is raised before the name is
            // built, so numbering starts at 1.
            this.ReplicatedCount++;
            TargetRepField.FieldName = Field.originalFieldName + "#" + ReplicatedCount;
            // The source path is read before any child is updated, so children can have that
            // prefix swapped for the target's path.
            String oldPath = Field.FieldPath;

            TargetRepField.Identifier = Field.originalFieldPath + "#" + ReplicatedCount;
            TargetRepField.parentField = Field.parentField;
            // Moves each child of the replica from the source path to the replica's own path.
            foreach (Field field in TargetRepField.arrayFieldsSons)
            {
                field.ChangeReplicatedPath(oldPath, TargetRepField.FieldPath, TargetRepField);
            }

        }

        public FieldXSDComplex()
        {
        }

        public FieldXSDComplex(XSD schema)
        {
            FieldName = schema.RootSelected;
            Init(schema);
        }

        /// <summary>
        /// Builds a complex node from a parsed element. It reads the parser's current path, so the
        /// parser must already be positioned on this element.
        /// </summary>
        public FieldXSDComplex(XmlSchemaElement pElement, Schema pSchema, XsdParser pars, Field parentNode, int levelCnt)
        {
            // A reference to a global element has no local Name, so the referenced element's name
            // is used instead.
            if (pElement.RefName.IsEmpty)
            {
                FieldName = pElement.Name;
            }
            else
            {
                FieldName = pElement.RefName.Name;
            }
            this.Identifier = pars.Path;
            Document = pars.getDocumentation(pElement);
            // MaxOccurs and MinOccurs come straight from the schema, so an unbounded element keeps
            // the schema's unbounded value.
            this.maxInstance = pElement.MaxOccurs;
            this.minInstance = pElement.MinOccurs;
            this.nodeType = NodeType.Complex;

        }

        /// <summary>
        /// A replicated node is always saved, whatever the base class decides.
        /// </summary>
        public override void UpdateNeedToSave(SchemaTypes _SchemaType)
        {
            base.UpdateNeedToSave(_SchemaType);
            if (this.ReplicatedCount > 0)
            {
                NeedToSave = true;
            }
        }

        /// <summary>
        /// The saved node must be a FieldXSDComplex or the cast throws. Its filter expression
        /// object is taken over before the base copies the shared settings.
        /// </summary>
        public override void GetUserData(Field Savedfield)
        {
            FieldXSDComplex SavedXSDField = (FieldXSDComplex)Savedfield;
            this.filterObj = SavedXSDField.filterObj;
            base.GetUserData(Savedfield);
        }
    }
    #endregion

    #region Simple Field
    /// <summary>
    /// Simple schema node: an attribute or a simple element. It can carry a logical condition, a
    /// create-always flag and a replication value.
    /// </summary>
    public class FieldXSD : SimpleField
    {

        public string Document { get; set; }

        /// <summary>
        /// True when the element's MinOccurs is above zero. The attribute constructor leaves it
        /// false.
        /// </summary>
        [ReadOnlyAttribute(true)]
        public bool Required;

        public string Enumeration { get; set; }

        [XmlElement("Condition")]
        public iBExpression conditionObj;

        public bool CreateAllways { get; set; }

        [ReadOnlyAttribute(true)]
        public int Replication { get; set; }

        [CategoryAttribute("ConnectionInformation")]
        [ExpectedType(MagicType.Logical)]
        [XmlIgnore]
        [EditorAttribute(typeof(ExpressionAssistor.UIExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Condition
        {
            get
            {

                // Mirrors the Filter getter on the complex field. The handler is reattached on
                // every read, replacing any earlier copy.
                if (conditionObj != null)
                {
                    conditionObj.getDataProvider -= new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                    conditionObj.getDataProvider += new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                    return conditionObj.DisplayExpVal;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                try
                {


                    if (conditionObj == null)
                    {
                        conditionObj = new iBExpression();
                        conditionObj.getDataProvider += new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                        conditionObj.DisplayExpVal = "";
                    }
                    if (value != conditionObj.DisplayExpVal)
                    {
                        isDirty = true;
                        conditionObj.DisplayExpVal = value != null ? value : "";

                    }
                    conditionObj.ExpectedType = MagicType.Logical;
                    conditionObj.Direction = "I";
                }
                catch (Exception)
                {
                }
            }
        }

        private object expressionObj_getDataProvider()
        {
            NodeTypes.Mapper.Expressions.MapperExpressionManager eman = new NodeTypes.Mapper.Expressions.MapperExpressionManager(this);
            SchemaParent.MapperParent.CommonData.SetMapperExpressionManager(eman);
            return SchemaParent.MapperParent.CommonData;

        }

        /// <summary>
        /// Builds an attribute node. The identifier extends the parser path with the attribute
        /// name, so attribute "id" under "/Root/Order" becomes "/Root/Order/id".
        /// </summary>
        public FieldXSD(XmlSchemaAttribute att, Schema pSchema, XsdParser pars, Field parentNode, int levelCnt)
        {
            FieldName = att.Name;
            nodeType = NodeType.Attribute;
            Identifier = pars.Path + "/" + att.Name;
            // The external type is the text form of the attribute's schema type, or empty when the
            // schema type is not resolved.
            ExternalFieldType = att.AttributeSchemaType != null ? att.AttributeSchemaType.ToString() : "";
            ExternalFieldPic = "0";
            MagicFieldType = MagicType.Alpha;
            MagicPicture = GetDefaultPirture(MagicFieldType);
            SchemaParent = pSchema;
        }

        /// <summary>
        /// Builds a simple element node from the parser's current path. Type defaults to Alpha with
        /// its default picture, and nillability, requiredness and documentation are read from the
        /// element.
        /// </summary>
        public FieldXSD(XmlSchemaElement pElement, Schema pSchema, XsdParser pars, Field parentNode, int levelCnt)
        {
            try
            {
                // A repeating element gets a suffix: "Item" with maxOccurs unbounded, or 2,
                // becomes "Item- Value". Only exactly one occurrence keeps the plain name.
                if (pElement.MaxOccurs != 1)
                    FieldName = pElement.Name + "- Value";
                else
                    FieldName = pElement.Name;
                Identifier = pars.Path;
                nodeType = NodeType.Simple;
                ExternalFieldType = pElement.ElementSchemaType != null ? pElement.ElementSchemaType.ToString() : "";

                ExternalFieldPic = "0";
                MagicFieldType = MagicType.Alpha;
                MagicPicture = GetDefaultPirture(MagicFieldType);

                Nillable = pElement.IsNillable;
                Required = (pElement.MinOccurs > 0);
                Document = pars.getDocumentation(pElement);
                SchemaParent = pSchema;
            }
            catch (Exception ex)
            {
            }
        }

        private FieldXSD()
        {
        }

        /// <summary>
        /// The saved node must be a FieldXSD. The base copies its settings first, then the
        /// create-always flag, replication value and condition object are taken over.
        /// </summary>
        public override void GetUserData(Field Savedfield)
        {
            FieldXSD SavedXSDField = (FieldXSD)Savedfield;
            base.GetUserData(Savedfield);

            this.CreateAllways = SavedXSDField.CreateAllways;
            this.Replication = SavedXSDField.Replication;
            this.conditionObj = SavedXSDField.conditionObj;
        }

        /// <summary>
        /// A node with a non-empty stored condition expression must be saved even when the base
        /// says otherwise.
        /// </summary>
        public override void UpdateNeedToSave(SchemaTypes _SchemaType)
        {
            base.UpdateNeedToSave(_SchemaType);
            if (this.conditionObj != null && this.conditionObj.ExpressionVal != null && this.conditionObj.ExpressionVal != "")
            {
                NeedToSave = true;
            }
        }

        /// <summary>
        /// Reads through Condition, so a check also reattaches the data provider handler. Unlike
        /// the save check, it looks at the display text.
        /// </summary>
        [XmlIgnore]
        public override bool HasCondition
        {
            get
            {
                return !string.IsNullOrEmpty(Condition);
            }
        }

    }
    #endregion

}
