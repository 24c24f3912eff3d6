/*
 * Base class for leaf fields of a mapper schema, each holding one typed value and an optional
 * expression that fills it. Type, picture, Unicode and nillable details describe the external
 * field and are read-only in the property grid. Expression and UserPicture hold the user's edits
 * and mark the field dirty. The expression's data-provider callback builds a
 * MapperExpressionManager for this field and returns the parent mapper's CommonData, so
 * SchemaParent must be linked before the expression asks for data.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.iBolt.ExpressionAssistor;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.NodeTypes.Mapper.Expressions;

namespace TorriMex.iBolt.MapperNS.Schemas.FieldNS
{
    [Serializable()]
    public abstract class SimpleField : Field
    {
        #region Fields
        /// <summary>
        /// Serialized as the Expression element; the Expression property works on its display text.
        /// </summary>
        [XmlElement("Expression")]
        public iBExpression expressionObj;
         private String userPicture;
         #endregion 

        #region Properties

         [Browsable(false)]
         public String magicFieldType
         {
             get
             {
                 return MagicFieldType.ToString();
             }
             set
             {
                 MagicFieldType = (MagicType)Enum.Parse(typeof(MagicType), value);
             }
         }

         [XmlIgnore]
         [Category("External Information")]
         [ReadOnly(true)]
         public MagicType MagicFieldType
         {
             get;
             set;
         }
         [Category("External Information")]
         [ReadOnly(true)]
         public String MagicPicture
         {
             get;
             set;
         }
         [Category("External Information")]
         [XmlElement("isUnicode")]
         [ReadOnly(true)]
         public Boolean Unicode
         {
             get;
             set;
         }
        
         [Category("ConnectionInformation")]
         [Editor(typeof(TorriMex.iBolt.ExpressionAssistor.UIExpressionEditor), typeof(UITypeEditor))]
         [XmlIgnore]
         public string Expression
         {
             get
             {
                 // Each read attaches the getDataProvider handler, removing any earlier copy
                 // first so only one stays attached.
                 if (expressionObj != null)
                 {
                     expressionObj.getDataProvider -= new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                     expressionObj.getDataProvider += new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                     return expressionObj.DisplayExpVal;
                 }
                 else
                     return null;
             }
             set
             {

                 // Exceptions are caught and dropped, so this setter never throws.
                 try
                 {
                     // The first assignment creates the expression with an empty display text and
                     // attaches the provider handler.
                     if (expressionObj == null)
                     {
                         expressionObj = new iBExpression();
                         expressionObj.getDataProvider += new iBExpression.getOBJDataProvider(expressionObj_getDataProvider);
                         expressionObj.DisplayExpVal = "";
                     }

                     // A null value always counts as a change, because it is compared before being
                     // stored as an empty string.
                     if (value != this.expressionObj.DisplayExpVal)
                     {
                         isDirty = true;
                         expressionObj.DisplayExpVal = (value != null) ? value : "";
                     }

                     // The expected type follows MagicFieldType as it is at this assignment; a
                     // later type change reaches the expression only on the next assignment.
                     expressionObj.ExpectedType = MagicFieldType;
                     expressionObj.Direction = "I";
                 }
                 catch (Exception)
                 {

                 }

             }

         }


         /// <summary>
         /// Replaces the manager in the shared CommonData on every call and returns that
         /// CommonData; SchemaParent.MapperParent must be set.
         /// </summary>
         private object expressionObj_getDataProvider()
         {
             var expMag = new MapperExpressionManager(this);
             this.SchemaParent.MapperParent.CommonData.SetMapperExpressionManager(expMag);

             return this.SchemaParent.MapperParent.CommonData;
         }

         [Category("External Information")]
         [ReadOnly(true)]
         public string ExternalFieldType
         {
             get;
             set;
         }
         [ReadOnly(true)]
         [Category("External Information")]
         public string ExternalFieldPic
         {
             get;
             set;
         }
         
         public string UserPicture
         {
             get
             {
                 return userPicture;
             }
             // Any assignment marks the field dirty, even one that repeats the current value.
             set
             {
                 this.userPicture = value;
                 this.isDirty = true;
             }
         }
         [XmlElement("isNillable")]
         [ReadOnly(true)]
         [Category("External Information")]
         public bool Nillable
         {
             get;
             set;
         }

        #endregion

        #region Constructors
        public SimpleField()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Can only raise NeedToSave: a non-empty stored expression forces it true, and otherwise
        /// the base result stands.
        /// </summary>
        public override void UpdateNeedToSave(SchemaTypes _SchemaType)
        {
            base.UpdateNeedToSave(_SchemaType);
            if (expressionObj != null && expressionObj.ExpressionVal != null && expressionObj.ExpressionVal != "")
                NeedToSave = true;

        }

        public override void GetUserData(Field Savedfield)
        {
            // The cast throws if the saved field is not a SimpleField.
            SimpleField sField = (SimpleField)Savedfield;
            // The expression is copied as text through the setter, which creates an expression
            // object here if none exists, uses this field's MagicFieldType, and sets isDirty when
            // the text differs. UserPicture always sets isDirty.
            this.Expression = sField.Expression;
            this.UserPicture = sField.UserPicture;

            base.GetUserData(Savedfield);
        }

        #endregion


        /// <summary>
        /// A simple field never has a condition.
        /// </summary>
        [XmlIgnore]
        public override bool HasCondition
        {
            get { return false; }
        }

        [XmlIgnore]
        public override bool HasExpression
        {
            get
            {
                // Reading Expression here also reattaches the provider handler.
                return !string.IsNullOrEmpty(Expression);
            }
        }

        [XmlIgnore]
        public override bool HasFilter
        {
            get { return false; }
        }
    }
}
