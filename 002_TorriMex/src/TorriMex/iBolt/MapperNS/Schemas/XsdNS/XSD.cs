/*
 * Represents a schema defined by an XSD file, with property-grid settings that all read and write
 * one XSDData object. That object is the only serialized part, and each setter marks isDirty.
 * BuildFields creates the field tree, either a bare root or one that XsdParser fills from the
 * file. CheckReplications then matches Fields entries that carry # replica markers against that
 * tree, moves their connections and colors, clones extra replicas and removes the old entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Xml;
using System.Windows;
using System.Windows.Threading;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using System.IO;
using System.Xml.Serialization;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.RcToolWindow.CustomUIEditors;
using TorriMex.iBolt.ExpressionAssistor;
using TorriMex.iBolt.RcToolWindow;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.MapperNS.Schemas.XsdNS
{
    public class XSD : Schema
    {

        /// <summary>
        /// Only this object is serialized, under the element name XSD; the properties below are all
        /// XmlIgnore and read or write its fields.
        /// </summary>
        [XmlElement("XSD")]
        public XSDData xsdData = new XSDData();
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        [Category("Schema Definition")]
        [UIFilenameEditor.FileDialogFilter("Xsd files(*.xsd)|*.xsd")]
        public string xsdfilename
        {
            get { return xsdData.XsdFileName; }
            // A new file clears RootSelected through its property, which also repaints the schema.
            set
            
            {
                isDirty = true;
                xsdData.XsdFileName = value;
                RootSelected = "";
            }
        }

        [Category("Schema Definition")]
        [XmlIgnore]
        [TypeConverter(typeof(CreateMapperComboxPropertyComboBox))]
        public string RootSelected
        {
            get { return xsdData.RootSelected; }
            set
            {
                isDirty = true;
                xsdData.RootSelected = value;
                _rePaintSchema();

            }
        }

        [XmlIgnore]
        [Category("Schema Definition")]
        public DataDestination DataDestination
        {
            // A missing stored value reads as File; any other stored text must name a
            // DataDestination member, or Enum.Parse throws.
            get { return (DataDestination)Enum.Parse(typeof(DataDestination), xsdData.DataDestination == null ? "File" : xsdData.DataDestination); }
            set { isDirty = true; xsdData.DataDestination = value.ToString(); }
        }


        [ExpectedType(MagicType.Alpha)]
        [XmlIgnore]
        [Category("Schema Definition")]
        [Editor(typeof(UIExpressionEditor), typeof(UITypeEditor))]
        public string DataDestinationExp
        {
            get
            {
                // Each read attaches the handler, removing any earlier copy first so only one
                // stays attached.
                xsdData.DataExp.getDataProvider -= new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(DataExp_getDataProvider);
                xsdData.DataExp.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(DataExp_getDataProvider);
                return xsdData.DataExp.ExpressionVal;
            }
            // Every assignment also sets the expected type to Alpha and the direction to I.
            set
            {
                isDirty = true;
                xsdData.DataExp.ExpressionVal = value;
                xsdData.DataExp.ExpectedType = MagicType.Alpha;
                xsdData.DataExp.Direction = "I";
            }
        }

        /// <summary>
        /// Supplies the mapper's shared data whenever the expression asks for a provider.
        /// </summary>
        private object DataExp_getDataProvider()
        {
            return MapperParent.CommonData;
        }

        [Browsable(false)]
        [XmlIgnore]
        public TorriMex.iBolt.Classes.iBExpression DataDestinationExpObj
        {
            get { return xsdData.DataExp; }
        }

        [XmlIgnore]
        [Category("Schema Definition")]
        public bool IsAppend
        {
            get { return xsdData.isAppend; }
            set { isDirty = true; xsdData.isAppend = value; }
        }


        [XmlIgnore]
        [Category("Schema Definition")]
        public bool isValidation
        {
            get { return xsdData.isValidation; }
            set { isDirty = true; xsdData.isValidation = value; }
        }

        [Category("Schema Definition")]
        [XmlIgnore]
        public int RecursionDepth
        {
            get { return xsdData.RecursionDepth; }
            set
            {
                isDirty = true;
                xsdData.RecursionDepth = value;
                _rePaintSchema();
            }
        }

        [XmlIgnore]
        [Category("Schema Definition")]
        public bool isAlwaysCreateNodes
        {
            get { return xsdData.AlwaysCreateNodes; }
            set { isDirty = true; xsdData.AlwaysCreateNodes = value; }
        }

        [XmlIgnore]
        [Category("Schema Definition")]
        public string StartPosition
        {
            get { return xsdData.StartPositionPathDelmited; }
            set { isDirty = true; xsdData.StartPositionPathDelmited = value; }
        }

        public XSD()
        {
            _schemaType = SchemaTypes.XSD;
        }

        public override Schema FactoryCreateSchema()
        {
            XSD cs = new XSD();
            return cs;
        }

        /// <summary>
        /// Always starts from a new complex root. With a null or empty file name, the root is named
        /// Root and has no children; otherwise the parser fills it from the file and
        /// CheckReplications reconciles Fields with the new tree.
        /// </summary>
        public override void BuildFields()
        {
            Field rootField = new FieldXSDComplex(this);
            RootField = rootField;
            RootField.SchemaParent = this;
            if (xsdData.XsdFileName == null)
            {
                rootField.FieldName = "Root";
            }
            else if (xsdData.XsdFileName == "")
            {
                rootField.FieldName = "Root";
            }
            else
            {
                XsdParser parser = new XsdParser();
                parser.xsdParser(xsdData.XsdFileName, rootField, this);
                CheckReplications();
            }
        }

        /// <summary>
        /// Depth-first search for the first node whose identifier, with #1 removed, equals the
        /// target's identifier with #repNum removed; for a target Item#3 and repNum 3, a node
        /// Item#1 matches. Returns null when nothing matches.
        /// </summary>
        private Field FindFieldByRef_Replicate(Field RootFieldToCheck, Field replicatedField, int repNum)
        {
            if (RootFieldToCheck.Identifier.Replace("#1", "") == replicatedField.Identifier.Replace("#" + repNum, ""))
                return RootFieldToCheck;
            else
            {
                foreach (Field tempField in RootFieldToCheck.arrayFieldsSons)
                {
                    Field foundField = FindFieldByRef_Replicate(tempField, replicatedField, repNum);
                    if (foundField != null)
                        return foundField;
                }
                return null;
            }
        }

        /// <summary>
        /// Same depth-first walk as above, but with exact identifier equality.
        /// </summary>
        private Field FindFieldByRef(Field RootFieldToCheck, Field replicatedField)
        {
            if (RootFieldToCheck.Identifier == replicatedField.Identifier)
                return RootFieldToCheck;
            else
            {
                foreach (Field tempField in RootFieldToCheck.arrayFieldsSons)
                {
                    Field foundField = FindFieldByRef(tempField, replicatedField);
                    if (foundField != null)
                        return foundField;
                }
                return null;
            }
        }

        /// <summary>
        /// Handles three cases: a name containing #1, a name with another # suffix, and a plain
        /// name whose path contains #. The #1 test comes first because every #1 name also contains
        /// #. Matched entries are removed only after the loop, because removing them inside the
        /// indexed loop would shift later entries past i.
        /// </summary>
        private void CheckReplications()
        {
            List<Field> mustDeletedFields = new List<Field>();
            for (int i = 0; i < Fields.Count; i++)
            {
                Field field = Fields[i];
                if (field.FieldName.Contains("#1"))
                {
                        // The matching tree node registers itself as a replica and takes over the
                        // old field's connections and color, and the old entry is queued for
                        // removal.
                        Field replicatingField = FindFieldByRef_Replicate(RootField, field,1);
                        if (replicatingField != null)
                        {
                            FieldXSDComplex xsdField = (FieldXSDComplex)replicatingField;
                            xsdField.ReplicateMe(xsdField);
                            MapperParent.Connections.ReplaceField(field, replicatingField);
                            replicatingField.FieldColor = field.FieldColor;
                            replicatingField.SchemaParent = this;
                            mustDeletedFields.Add(field);
                        }
                }
                else if (field.FieldName.Contains("#"))
                {
                    // The text after # must parse as a 16-bit number, or Convert throws. The base
                    // node is cloned and the clone is inserted ReplicatedCount places past the
                    // base, so with the base at index 4 and ReplicatedCount 2 it lands at 6.
                    string numStr=field.FieldName.Substring(field.FieldName.IndexOf('#')+1);
                    int num = Convert.ToInt16(numStr);
                    FieldXSDComplex replicatingField = (FieldXSDComplex)FindFieldByRef_Replicate(RootField, field, num);
                    FieldXSDComplex newField = (FieldXSDComplex) replicatingField.Clone();
                    replicatingField.parentField.arrayFieldsSons.Insert(replicatingField.parentField.arrayFieldsSons.IndexOf(replicatingField) + replicatingField.ReplicatedCount, newField);
                    replicatingField.ReplicateMe(newField);
                    newField.SchemaParent = this;
                    mustDeletedFields.Add(field);   
                }
                else
                {
                    // A plain name under a replicated path: the node with the same identifier
                    // receives the connections and color, as in the #1 case.
                    if (field.FieldPath.Contains("#") == true )
                    {
                        Field replicatingField = FindFieldByRef(RootField, field);
                        if (replicatingField != null)
                        {
                            MapperParent.Connections.ReplaceField(field, replicatingField);
                            replicatingField.FieldColor = field.FieldColor;
                            replicatingField.SchemaParent = this;
                            mustDeletedFields.Add(field);
                        }
                    }
                }
            }


            foreach (Field field in mustDeletedFields)
            {
                Fields.Remove(field);
            }
            mustDeletedFields = null;
        }

        public override void Build(Visitor _Visitor)
        {
            _Visitor.Build(this);   
        }

        /// <summary>
        /// Goes through the property so that a null stored value reads as File.
        /// </summary>
        public override DataDestination GetDataDestination()
        {
            return this.DataDestination;
        }

        public override TorriMex.iBolt.Classes.iBExpression GetDataExpression()
        {
            return xsdData.DataExp;
        }

        public override bool isAppend()
        {
            return IsAppend;
        }
    }
}
