/*
 * FlatFile is the schema kind for delimited or positional text files. Its public properties appear
 * in the property grid under "Schema Definition". They are XmlIgnore wrappers over a FlatFileData
 * object, which is serialized as the "FF" element. Most setters store the value and mark the
 * schema dirty; replacing Lines also repaints. BuildFields turns each configured line into a
 * FieldFlatFile under a new complex root. Whenever DataDestinationExp is read, the destination
 * expression is given a provider that returns the parent mapper's CommonData.
 */
using System;
using TorriMex.iBolt.Classes;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.FlatFile;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.ExpressionAssistor;
using System.Drawing.Design;
using Microsoft.VisualStudio.Shell;



namespace TorriMex.iBolt.MapperNS.Schemas.FlatFileNS
{
    public class FlatFile : Schema
    {
        #region Property
        [System.Xml.Serialization.XmlElement("FF")]
        public FlatFileData FlatFileData = new FlatFileData();
        #endregion
        #region Attribute
        [System.Xml.Serialization.XmlElement("FF")]
        bool dataChanged;
        #endregion
        #region Class_MEMBERS
        #endregion
        #region Constructor
        public FlatFile()
        {
            // This subscribes to the default FlatFileData instance. If deserialization later swaps
            // in another instance, the handler is not attached to it, which is why BuildFields
            // subscribes again.
            FlatFileData.OnDataChanged += new FlatFileData.DataChanged(FlatFileData_OnDataChanged);
            _schemaType = SchemaTypes.FlatFile;
        }

        void FlatFileData_OnDataChanged()
        {
            dataChanged = true;
        }
           
        #endregion

       
        #region Properties

        #region example comment
        /// <summary>
        /// Example file for FlatFile type
        /// </summary>
        /// <summary>
        /// Schema Example File
        /// </summary>
        /// <value>Schema Example File</value>
        [System.ComponentModel.Browsable(false),XmlIgnoreAttribute()]
        public String ExampleFile
        {
            get
            {

                return FlatFileData.ExampleFile;
                
            }

            set
            {
                // Like most setters here, this marks the schema dirty on every assignment, even
                // when the value is unchanged; DataDestinationExp is the only one that compares
                // first.
                isDirty = true;
                
                FlatFileData.ExampleFile = value;
   
            }
        }

        #endregion

        #region Destination comment

        /// <summary>
        /// Destination type Static/Dynamic for this Schema
        /// </summary>
        /// <value></value>

        [XmlIgnoreAttribute()]
        [System.ComponentModel.Category("Schema Definition")]
        public DataDestination DataDestination
        {
            get
            {
                return FlatFileData.DataDestination;
            }

            set
            {
                isDirty = true;

                // Only the enum is stored; the destination expression in DataExp is left
                // untouched.
                FlatFileData.DataDestination = value;
                

                 
                
            }
        }

        /// <summary>
        /// Expression to hold Expression for Dataa Destination
        /// </summary>
        /// <value></value>
        /// 
        [System.ComponentModel.Category("Schema Definition")]
        [System.ComponentModel.Editor(typeof(TorriMex.iBolt.ExpressionAssistor.UIExpressionEditor), typeof(UITypeEditor))]
        [XmlIgnoreAttribute()]
        [ExpectedType(MagicType.Alpha)]
        public String DataDestinationExp
        {
            get
            {
                // Each read attaches the provider, removing any earlier copy first so only one
                // stays attached.
                FlatFileData.DataExp.getDataProvider -= new iBExpression.getOBJDataProvider(DataExp_getDataProvider);
                FlatFileData.DataExp.getDataProvider += new iBExpression.getOBJDataProvider(DataExp_getDataProvider);
                return FlatFileData.DataExp.DisplayExpVal;
            }

            set
            {
               
                // Assigning the same text does nothing: the schema is not marked dirty, and
                // ExpectedType and Direction keep their current values.
                if (FlatFileData.DataExp.DisplayExpVal != value)
                {
                    isDirty = true;

                    FlatFileData.DataExp.DisplayExpVal = value;
                    // Every real change stamps the expression as an Alpha input with direction
                    // "I", matching the ExpectedType attribute on this property, whatever it held
                    // before.
                    FlatFileData.DataExp.ExpectedType = MagicType.Alpha;
                    FlatFileData.DataExp.Direction = "I";
                   
                  
                }
            }
        }

        private object DataExp_getDataProvider()
        {
            // Looked up on each call, so it returns the CommonData of whatever MapperParent is at
            // that moment.
            return MapperParent.CommonData;
        }

        /// <summary>
        /// Expression Object to hold Expression for Data Destination
        /// </summary>
        /// <value></value>
        [XmlIgnoreAttribute()]
        [System.ComponentModel.Browsable(false)]
        public iBExpression DataDestinationExpObj
        {
            get
            {
                // Returns the same DataExp that GetDataExpression returns. It is hidden from the
                // grid, where DataDestinationExp edits it as text.
                return FlatFileData.DataExp;
            }
             
        }
        #endregion

        #region IsUnicode thingy
        /// <summary>
        /// isUnicode - Flag to indicate if Flat File is unicode type
        /// </summary>
        /// <value></value>
        [XmlIgnoreAttribute()]
        [System.ComponentModel.Category("Schema Definition")]
        public bool isUnicode
        {
            get
            {
                return FlatFileData.isUnicode;

            }

            set
            {
                isDirty = true;

                FlatFileData.isUnicode = value;
                
            }


        }
        #endregion

        #region Append thingy
        /// <summary>
        /// isAppend - Flag to indicate if file is appended mode
        /// </summary>
        /// <value></value>
        [XmlIgnoreAttribute()]
        [System.ComponentModel.Category("Schema Definition")]
        public bool IsAppend
        {
            get
            {
                return FlatFileData.isAppend;

            }

            set
            {
                isDirty = true;

                FlatFileData.isAppend = value;
                
            }


        }
        #endregion

        #region  Delimited Positional thingy
        /// <summary>
        /// Flatfile Delimited_Positional Property - Indicates if Flatfile Type is "Delimited" or "Positional (Static)"
        /// </summary>
        /// <value></value>
        [XmlIgnoreAttribute()]
        [System.ComponentModel.Category("Schema Definition")]
        public Delimited_Positional Delimited_Positional
        {
            get
            {
                return FlatFileData.Delimited_Posi;
            }

            set
            {
                isDirty = true;
                FlatFileData.Delimited_Posi = value;
              
            }
        }

        /// <summary>
        /// Delimited - Flatfile Property  - Delimieter character
        /// </summary>
        /// <value></value>
        [XmlIgnoreAttribute()]
        [System.ComponentModel.Category("Schema Definition")]
        public String  Delimeter
        {
            get
            {
                return FlatFileData.Delimeter;
            }

            set
            {
                isDirty = true;

                FlatFileData.Delimeter = value;
            }
        }

        /// <summary>
        /// Delimited - Flatfile Property  - Record delimiter
        /// </summary>
        /// <value></value>
        [XmlIgnoreAttribute()]
        [System.ComponentModel.Category("Schema Definition")]
        public String RecordDelimter
        {
            get
            {
                return FlatFileData.RecordDelimter;
            }

            set
            {
                isDirty = true;

                FlatFileData.RecordDelimter = value;
            }
        }

        /// <summary>
        /// Delimited - Flatfile Property  - Delimieter in Data
        /// </summary>
        /// <value></value>
        [System.ComponentModel.Category("Schema Definition")]
        [XmlIgnoreAttribute()]
        public Boolean IncludeDelimterInData
        {
            get
            {
                return (Boolean)FlatFileData.IncludeDelimterInData;
            }

            set
            {
                isDirty = true;
                FlatFileData.IncludeDelimterInData = value;
            }
        }
        #endregion


        #region Titles thingy
        /// <summary>
        /// Create Titles in Header Row- Flatfile Property
        /// </summary>
        /// <value></value>
        [System.ComponentModel.Category("Schema Definition")]
        [XmlIgnoreAttribute()]
        public Boolean CreateTitles
        {
            get
            {
                return (Boolean)FlatFileData.CreateTitles;
            }

            set
            {
                isDirty = true;
                FlatFileData.CreateTitles = value;
            }
        }
        #endregion

        /// <summary>
        /// Lines of this Flatfile Schema
        /// </summary>
        /// <value></value>
        [System.ComponentModel.Editor(typeof(TorriMex.iBolt.NodeTypes.Mapper.Schemas.FlatFile.FlatFileLineEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [XmlIgnoreAttribute()]
        [System.ComponentModel.Category("Schema Definition")]
        public ObservableCollection<FlatFileLine> Lines
        {
            get
            {

                // Only the flag is reset here; either way the getter returns FlatFileData's own
                // collection.
                if (dataChanged)
                {



                    dataChanged = false;
                }
                return FlatFileData.FflatFileLineList;
            }


            set
            {
                isDirty = true;

                // Unlike the other setters, this one also calls _rePaintSchema after storing the
                // new collection.
                FlatFileData.FflatFileLineList = value;
                _rePaintSchema();
            }
        }
        #endregion

        #region Methods


        public override void BuildFields()
        { 
            // Subscribes again because deserialization may have replaced FlatFileData since the
            // constructor ran. If the same instance is already subscribed, the handler is attached
            // twice, which only sets the flag twice.
            FlatFileData.OnDataChanged+=new FlatFileData.DataChanged(FlatFileData_OnDataChanged);
            Field rootField = new ComplexField(this);
            rootField.SchemaParent = this;
            RootField = rootField;

            Field complexField;
            // One FieldFlatFile is added per line, in collection order. With an empty Lines
            // collection, only the new root exists after this call.
            foreach (FlatFileLine ff_Line in (FlatFileData.FflatFileLineList))
            {
                complexField = new FieldFlatFile(ff_Line, this);
                AddField(complexField, RootField);

            }
        }

        private Schema rootField_GetSchema()
        { 
            return this;
        }

        public override Schema FactoryCreateSchema()
        {
            // Returns a new FlatFile with default FlatFileData; no settings or lines are copied
            // from this instance.
            FlatFile flatFile = new FlatFile();
            return flatFile;
        }

  

        

        #endregion

        #region	Properties
        #endregion
        #region	Public Methods
        /// <summary>
        /// Get the Data Destination
        /// </summary>
        public override DataDestination GetDataDestination()
        {
            // Returns only the stored enum; GetDataExpression supplies the expression that goes
            // with it.
            return DataDestination;
        }

        /// <summary>
        /// Get Data Expression Object
        /// </summary>
        public override iBExpression GetDataExpression()
        {
            return FlatFileData.DataExp;
        }

        /// <summary>
        /// Gets the File Mode - Append or New.
        /// </summary>
        public override bool isAppend()
        {
            // Reads through IsAppend, so the value comes from FlatFileData.isAppend.
            return IsAppend;
        }
        #endregion

        #region	Internal Methods

        #endregion

        #region	Private Methods

        #endregion

      

        public override void Build(TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.Visitor _Visitor)
        {
            // The call is made from the subclass, so the visitor receives this typed as FlatFile.
            _Visitor.Build(this);
        }
    }
}
