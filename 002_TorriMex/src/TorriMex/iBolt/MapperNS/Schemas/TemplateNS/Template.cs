/*
 * Represents a schema whose fields come from a template file. The file path, output destination,
 * destination expression, Unicode flag and append flag live in one serialized TemplateData object.
 * They are exposed through XmlIgnore properties whose setters mark the schema dirty. BuildFields
 * creates an empty root field and hands the schema to TemplateParse, which reads the file named by
 * TemplateFile and adds fields for the markers it finds. The overrides near the end expose the
 * destination, its expression and the append flag to code that works on the base Schema type.
 */
using System.ComponentModel;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors;
using System.IO;
using System;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.MapperNS.Schemas.TemplateNS
{
    public class Template: Schema
    {
        [XmlIgnore]
        [System.ComponentModel.Editor(typeof(TorriMex.iBolt.RcToolWindow.CustomUIEditors.UIFilenameEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [TorriMex.iBolt.RcToolWindow.CustomUIEditors.UIFilenameEditor.FileDialogFilterAttribute("Template files(*.tpl)|*.tpl")]
        [Category("Schema Definition")]
        public string TemplateFile
        {
            get
            {
                return templateData.TplFile;
            }
            // Unlike the other setters, this one also repaints the schema.
            set
            {
                isDirty = true;
                templateData.TplFile = value;
                _rePaintSchema();
            }
        }

        [XmlIgnore]
        [Category("Schema Definition")]
        public DataDestination DataDestination { get { return (DataDestination)Enum.Parse(typeof(DataDestination), templateData.DataDestination==null ? "File" : templateData.DataDestination); }
            set 
            {
                isDirty = true;
                // Stored as the member name, the same text the getter parses back.
                templateData.DataDestination = value.ToString(); 
            }
        }

        [Editor(typeof(TorriMex.iBolt.ExpressionAssistor.UIExpressionEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Schema Definition")]
        [XmlIgnore]
        [TorriMex.iBolt.ExpressionAssistor.ExpectedType(MagicType.Alpha)]
        public string DataDestinationExp
        {
            // Each read attaches the handler, removing any earlier copy first so only one stays
            // attached.
            get 
            { 
                templateData.DataExp.getDataProvider -=  new iBExpression.getOBJDataProvider(DataExp_getDataProvider);
                templateData.DataExp.getDataProvider +=  new iBExpression.getOBJDataProvider(DataExp_getDataProvider);
                return templateData.DataExp.ExpressionVal; 
            }
            // Each write also resets the expected type to Alpha and the direction to "I".
            set 
            { 
                isDirty = true;
                templateData.DataExp.ExpressionVal = value; 
                templateData.DataExp.ExpectedType = MagicType.Alpha;
                templateData.DataExp.Direction = "I";
            }
        }
  /// <summary>
  /// Handler attached in the getter above; it gives the expression MapperParent.CommonData when
  /// asked.
  /// </summary>
  object DataExp_getDataProvider()
        {
            return MapperParent.CommonData;
        }


        [XmlIgnore]
        [Browsable(false)]
        public iBExpression DataDestinationExpObj
        {
            get
            {
                return templateData.DataExp;
            }
        }

        [Category("Schema Definition")]
        [XmlIgnore]
        public bool isUnicode
        {
            get
            {
                return templateData.isUnicode;
            }
            set
            {
                isDirty = true;
                templateData.isUnicode = value;
            }
        }
        [Category("Schema Definition")]
        [XmlIgnore]
        public bool Append
        {
            get
            {
                return templateData.Append;
            }
            set
            {
                isDirty = true;
                templateData.Append = value;
            }
        }


        /// <summary>
        /// Serialized under the Template element; every property above reads and writes this
        /// object.
        /// </summary>
        [XmlElement("Template")]
        public TemplateData templateData = new TemplateData();
        public Template()
        {
            _schemaType = SchemaTypes.Template;
        }

        public override void BuildFields()
        {
            var rootField = new ComplexField(this);
            RootField = rootField;
            RootField.SchemaParent = this;
            // Fields are filled by the parser; if the template file does not exist, the root is
            // left with no children.
            TemplateParse templateParse = new TemplateParse();
            templateParse.Parse(this);
        }

        Schema rootField_GetSchema()
        {
            return this;
        }

        public override Schema FactoryCreateSchema()
        {
            var textNC = new Template();
            return textNC;
        }

        public override DataDestination GetDataDestination()
        {
            
                // Goes through the property, so a destination that was never set reports File.
                return DataDestination; 
            
        }
        public override iBExpression GetDataExpression()
        {
            return templateData.DataExp;
        }

        public override bool isAppend()
        {
            return Append;
        }

        public override void Build(Visitor _Visitor)
        {
           _Visitor.Build(this);

        }

    }

    public class TemplateData
    {
        public string TplFile;
        public string DataDestination;
        public bool isUnicode;
        public bool Append;
        public iBExpression DataExp = new iBExpression();
    }
}
