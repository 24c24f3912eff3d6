/*
 * Lets a mapper schema be built from a UDS model chosen from the project repository. The
 * property-grid properties show display names for the model and the index field, while the
 * matching GUIDs, the destination variable, the dynamic name expression and the append flag are
 * kept in udsData, the only member of this class written to XML. Setting a name turns it into a
 * GUID through UDSListDataProvider. BuildFields goes the other way after load: it restores the
 * names from the stored GUIDs, then builds one field per repository field under a complex root.
 * The nested UDSComboBox supplies the drop-down choices for each property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields;
using TorriMex.iBolt.Repositories;


namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS
{
    public class UDS : Schema
    {

        #region Properties

        /// <summary>
        /// Display name of the selected model, shown by UdsModelGUID; the GUID itself is stored in
        /// udsData.UdsModelGUID and BuildFields restores this name from it.
        /// </summary>
        private string udsName;
        /// <summary>
        /// Despite its name, this property reads and takes the model's name from the UDSComboBox
        /// list, not a GUID.
        /// </summary>
        [DisplayName("UDS Model")]
        [TypeConverter(typeof(UDSComboBox))]
        [XmlIgnore]
        public string UdsModelGUID
        {
            get
            {
                return udsName;
            }
            set
            {
                // Setting a model marks the schema dirty, turns the name into a GUID through
                // GetUDSGUID and repaints the schema.
                udsName = value;
                isDirty = true;
                udsData.UdsModelGUID = GetUDSGUID(value);
                _rePaintSchema();
            }
        }


        [TypeConverter(typeof(UDSComboBox))]
        [DisplayName("UDS Variable")]
        [XmlIgnore]
        public string DataDestination
        {
            get
            {
                return udsData.DatDestination;
            }
            set
            {
                udsData.DatDestination = value;
            }
        }


        /// <summary>
        /// The text is kept in udsData.NameExp, so it is saved with the schema.
        /// </summary>
        [DisplayName("Dynamic UDS")]
        [XmlIgnore]
        public string NameExp
        {
            get { return udsData.NameExp.ExpressionVal; }
            set { udsData.NameExp.ExpressionVal = value; }
        }


        /// <summary>
        /// Display name of the index field, while udsData.IndexfieldGUID keeps its GUID.
        /// </summary>
        private string udsIndexName;
        [XmlIgnore]
        [TypeConverter(typeof(UDSComboBox))]
        [DisplayName("UDS Index")]
        public string IndexFieldGUID
        {
            get
            {
                return udsIndexName;
            }
            set
            {
                udsIndexName = value;
                isDirty = true;
                // The GUID is looked up among the fields of the model currently in udsData, so the
                // model has to be set before the index; a name that matches no field stores null.
                udsData.IndexfieldGUID = GetUdsIndexGUID(value);

            }
        }

        [DisplayName("Append UDS")]
        [XmlIgnore]
        public bool Append
        {
            get
            {
                return udsData.Append;
            }
            set
            {
                udsData.Append = value;
            }
        }

        /// <summary>
        /// The only member in this class serialized to XML: every property above is XmlIgnore and
        /// reads or writes through this object, so what a saved schema keeps is what this object
        /// holds.
        /// </summary>
        [XmlElement("UDS")]
        public UDSData udsData = new UDSData();

        #endregion

        public UDS()
        {
            _schemaType = SchemaTypes.UDS;
        }

        #region Overrides

        public override Schema FactoryCreateSchema()
        {
            // Returns a new, empty UDS; nothing from the current instance's udsData is carried
            // over.
            UDS uds = new UDS();
            return uds;
        }

        public override void BuildFields()
        {
            // The model name is restored first, because GetUdsIndexName looks up fields in the
            // model given by udsData.UdsModelGUID.
            udsName = GetUDSName(udsData.UdsModelGUID);
            udsIndexName = GetUdsIndexName(udsData.IndexfieldGUID);
            // The root is a ComplexField with one FieldUDS child per repository field, in the
            // repository's order; if the model is not found, the root stays without children.
            Field uds = new ComplexField(this);
            RootField = uds;
            RootField.SchemaParent = this;

            UDSListDataProvider udsp = new UDSListDataProvider(MapperParent.CommonData);
            UDSRepositoryItem udsrepositoryitem = (UDSRepositoryItem)udsp.GetItem(new iBGUID(udsData.UdsModelGUID));
            if (udsrepositoryitem != null)
            {
                List<UDSRepositoryField> v = udsrepositoryitem.UDSFieldList;
                foreach (UDSRepositoryField r in v)
                {
                    Field field = new FieldUDS(r, this);
                    AddField(field, RootField);

                }
            }
        }

        public override void Build(Visitor _Visitor)
        {
            // The visitor picks its Build overload for UDS, so generation logic for this schema
            // type lives in the visitor.
            _Visitor.Build(this);
        }

        private string GetUDSName(string udsToFind)
        {
            UDSListDataProvider udsp = new UDSListDataProvider(MapperParent.CommonData);
            UDSRepositoryItem udsrepositoryitem = (UDSRepositoryItem)udsp.GetItem(udsToFind);
            // Returns an empty string instead of null when no item matches, so the model property
            // shows a blank entry.
            if (udsrepositoryitem != null) return udsrepositoryitem.Name;
            return "";
        }

        /// <summary>
        /// Turns a model name from the combo list into its GUID through GetItem.
        /// </summary>
        private string GetUDSGUID(string udsToFind)
        {
            UDSListDataProvider udsp = new UDSListDataProvider(MapperParent.CommonData);
            UDSRepositoryItem udsrepositoryitem = (UDSRepositoryItem)udsp.GetItem(udsToFind);
            return udsrepositoryitem.GUID;
        }


        /// <summary>
        /// Scans the current model's fields comparing names; the first match wins, and null comes
        /// back when either the model or the name is not found.
        /// </summary>
        private string GetUdsIndexGUID(string udsindexName)
        {
            UDSListDataProvider udsp = new UDSListDataProvider(MapperParent.CommonData);
            UDSRepositoryItem udsrepositoryitem = (UDSRepositoryItem)udsp.GetItem(udsData.UdsModelGUID);

            string fieldGUID;
            if (udsrepositoryitem != null)
            {
                foreach (UDSRepositoryField field in udsrepositoryitem.UDSFieldList)
                {
                    if (field.Name == udsindexName)
                    {
                        fieldGUID = field.GUID;
                        return fieldGUID;
                    }
                }
            }
         
            return null;
        }


        /// <summary>
        /// Reverse of GetUdsIndexGUID: matches by GUID within the current model's fields and
        /// returns that field's name, or null if there is none.
        /// </summary>
        private string GetUdsIndexName(string udsindexGUID)
        {
            UDSListDataProvider udsp = new UDSListDataProvider(MapperParent.CommonData);
            UDSRepositoryItem udsrepositoryitem = (UDSRepositoryItem)udsp.GetItem(new iBGUID(udsData.UdsModelGUID));

            string fieldName;
            if (udsrepositoryitem != null)
            {
                foreach (UDSRepositoryField field in udsrepositoryitem.UDSFieldList)
                {
                    if (field.GUID == udsindexGUID)
                    {
                        fieldName = field.Name;
                        return fieldName;
                    }
                }
            }

            return null;
        }

        #endregion

        #region UDS ComboBox

        /// <summary>
        /// Supplies the drop-down lists for the property grid; because the values are exclusive,
        /// users can only pick listed entries, not type free text.
        /// </summary>
        public class UDSComboBox : StringConverter
        {
            #region Variables

            private string[] _comboboxValue;
            #endregion
            #region Overrides

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                UDS uds = (UDS)context.Instance;

                // The list offered depends on which property is being edited, chosen by the
                // descriptor's property name.
                switch (context.PropertyDescriptor.Name)
                {
                    case "UdsModelGUID":
                        _comboboxValue = GetUDSNames(context.Instance);
                        break;
                    case "DataDestination":
                        _comboboxValue = GetUDSVariableList(context.Instance);
                        break;
                    case "IndexFieldGUID":
                        _comboboxValue = GetUDSIndexList(context.Instance);
                        break;    
                }
                return new System.ComponentModel.TypeConverter.StandardValuesCollection(_comboboxValue);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                return base.ConvertFrom(context, culture, value);
            }
            #endregion


            /// <summary>
            /// Lists the names of all UDS models in the repository; a null list from the provider
            /// gives null, and an empty one gives an empty array.
            /// </summary>
            private string[] GetUDSNames(object context)
            {
                List<string> udsList = new List<string>();

                Schema s = (Schema)context;

                iBProjectNode project = s.MapperParent.MapperData.CommonData.ProjectNode;

                List<RepositoryBaseItem> udsl = new UDSListDataProvider(s.MapperParent.CommonData).GetList();

                if (udsl == null)
                    return null;
                foreach (UDSRepositoryItem u in udsl)
                {
                    udsList.Add(u.Name);
                }

                return udsList.ToArray();
            }


            /// <summary>
            /// Collects flow, then global, then context variables whose UDSTypeGUID equals the
            /// selected model's GUID, so only variables of this model's type are offered as the
            /// destination. One provider is reused by switching RepositoryType before each GetList.
            /// </summary>
            private string[] GetUDSVariableList(object context)
            {
                List<string> vl = new List<string>();

                UDS udsmodel = (UDS)context;
                VariableListDataProvider pvr = new VariableListDataProvider(udsmodel.MapperParent.CommonData);

                pvr.RepositoryType = RepositoryType.FlowVariables;
                List<RepositoryBaseItem> fl = pvr.GetList();
                
                foreach (VariableRepositoryItem myvar in fl)
                {
                    if (myvar.UDSTypeGUID == udsmodel.udsData.UdsModelGUID)                     
                        vl.Add(myvar.Name);
                }


                pvr.RepositoryType = RepositoryType.GlobalVariable;
                fl = pvr.GetList();

                foreach (VariableRepositoryItem myvar in fl)
                {
                    if (myvar.UDSTypeGUID == udsmodel.udsData.UdsModelGUID)
                        vl.Add(myvar.Name);
                }

                pvr.RepositoryType = RepositoryType.ContextVariable;
                fl = pvr.GetList();

                foreach (VariableRepositoryItem myvar in fl)
                {
                    if (myvar.UDSTypeGUID == udsmodel.udsData.UdsModelGUID)
                        vl.Add(myvar.Name);
                }  

                return vl.ToArray();

            }

            /// <summary>
            /// Offers only the key fields of the selected model, and returns null when no model is
            /// set or it cannot be found.
            /// </summary>
            private string[] GetUDSIndexList(object context)
            {
                List<string> fl = new List<string>();
                UDS udsmodel = (UDS) context;
                if (udsmodel.udsData.UdsModelGUID == null)
                    return null;
                UDSListDataProvider udsp = new UDSListDataProvider(udsmodel.MapperParent.CommonData);
                UDSRepositoryItem udsrepositoryitem = (UDSRepositoryItem) udsp.GetItem(udsmodel.udsData.UdsModelGUID);
                if (udsrepositoryitem == null)
                    return null;
 
                foreach (UDSRepositoryField u in udsrepositoryitem.UDSFieldList)
                {
                    if (u.IsKey)
                        fl.Add(u.Name);
                }
                return fl.ToArray();
            }
        }
        #endregion

    }
}
