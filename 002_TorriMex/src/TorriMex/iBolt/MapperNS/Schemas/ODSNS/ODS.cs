/*
 * Represents a schema backed by an ODS repository entry. Only the entry's GUID is serialized; the
 * display name and scope are looked up again on each access from the list that ODSListDataProvider
 * returns. ODSName shows an entry as its name plus "_Global" or "_Local". The nested converter
 * offers the same strings in a property-grid drop-down, and the setter maps a chosen string back
 * to a GUID, marks the schema dirty and repaints it. BuildFields creates a root complex field
 * holding one ODS field per data type, with an extra numeric Index field first when the schema is
 * on the source side.
 */
using System.Xml.Serialization;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors;
using System.ComponentModel;
using System.Collections.Generic;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Repositories;
using System;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.MapperNS.Schemas.ODSNS
{
    public class ODS: Schema
    {
        /// <summary>
        /// The converter supplies the drop-down values; XmlIgnore keeps this computed name out of
        /// serialization, so only odsData.OdsGUID is saved.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(ODSNameComboBox))]
        [XmlIgnore]
        public string ODSName
        {
            // An empty GUID, or one that matches no entry, yields an empty string.
            get
            {
                return getODSName(odsData.OdsGUID);
            }
            set
            {
                // Text that matches no entry stores an empty GUID, after which the getter returns
                // an empty name.
                isDirty = true;
                odsData.OdsGUID = getODSGUID(value);

                _rePaintSchema();
            }
        }

        /// <summary>
        /// Property-grid converter that turns the ODS list into a fixed drop-down. Its values use
        /// the same Name_Scope format that getODSName produces, so a picked value parses back in
        /// getODSGUID.
        /// </summary>
        private class ODSNameComboBox : System.ComponentModel.StringConverter
        {
            private string[] _comboboxValue;

            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                // this method informs the grid that it should display arrow button
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                // this method informs the grid that the user can only select values from the combo box
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // this method returns values that needs to be displayed in the combo box		

                _comboboxValue = GetODSNames(context.Instance);

                return new StandardValuesCollection(_comboboxValue);
            }
            private string[] GetODSNames(object context)
            {
                List<string> inSchema = new List<string>();
                Schema s = (Schema)context;
                var datap = new ODSListDataProvider(s.MapperParent.CommonData);
                List<RepositoryBaseItem> list = datap.GetList();
                foreach (RepositoryBaseItem Row in list)
                {
                    ODSRepositoryItem Odsi = (ODSRepositoryItem)Row;
                    // GlobalLocal 1 shows as Global, and any other value shows as Local.
                    inSchema.Add(Odsi.Name + "_" + (Odsi.GlobalLocal == 1 ? "Global" : "Local"));
                }

                return inSchema.ToArray();
            }
        }

        [XmlIgnore]
        public string ODSNameWithoutScope
        {
            get
            {
                var scopeSeparator = '_';
                // Splits at the last underscore, so names that contain underscores keep them:
                // "My_Orders_Local" gives "My_Orders". An empty ODSName, as when the GUID matches
                // no entry, has no separator and throws.
                if (ODSName.LastIndexOf(scopeSeparator) < 0)
                {
                    throw new ArgumentException(string.Format("ODS name does not contain scope separator ({0}) as expected", scopeSeparator));
                }
                return ODSName.Substring(0, ODSName.LastIndexOf(scopeSeparator));  
            }
        }

        [XmlIgnore]
        public int globalLocal
        {
            get
            {
                // Returns 0 when no entry matches the GUID, which the name format would show as
                // Local.
                return getODSGlobalLocal(odsData.OdsGUID);
            }
        }

        /// <summary>
        /// The only persisted part of this schema; the properties above are XmlIgnore and computed
        /// from it.
        /// </summary>
        [XmlElement("ODS")]
        public ODSData odsData = new ODSData();


        public ODS()
        {
            _schemaType = SchemaTypes.ODS;
        }

        public override void BuildFields()
        {
            var rootField = new ComplexField(this);
            RootField = rootField;
            RootField.SchemaParent = this;
            // add a single index field
            Field newField;
            // Only source-side schemas get the Index field, placed first under the root; the six
            // unnamed typed fields follow in both cases.
            if (SchemaLocation == SchemaLocation.Source)
            {
                newField = new FieldODS(MagicType.Numeric, this, "Index");
                AddField(newField, RootField);
            }

            newField = new FieldODS(MagicType.Alpha, this, null);
            AddField(newField, RootField);
            newField = new FieldODS(MagicType.Numeric, this, null);
            AddField(newField, RootField);
            newField = new FieldODS(MagicType.Logical, this, null);
            AddField(newField, RootField);
            newField = new FieldODS(MagicType.Date, this, null);
            AddField(newField, RootField);
            newField = new FieldODS(MagicType.Time, this, null);
            AddField(newField, RootField);
            newField = new FieldODS(MagicType.BLOB, this, null);
            AddField(newField, RootField);
        }

        Schema rootField_GetSchema()
        {
            return this;
        }

        public override Schema FactoryCreateSchema()
        {
            var odsNC = new ODS();
            return odsNC;
        }

        private string getODSName(string ODSGUID)
        {
            // Builds a new provider and fetches the whole list on every call; the foreach casts
            // each item to ODSRepositoryItem.
            ODSListDataProvider datap = new ODSListDataProvider(MapperParent.CommonData);
            List<RepositoryBaseItem> list = datap.GetList();
            foreach (ODSRepositoryItem Odsi in list)
            {
                if (Odsi.GUID == ODSGUID)
                {
                    return Odsi.Name + "_" + (Odsi.GlobalLocal == 1 ? "Global" : "Local");
                }
            }
            return "";
        }

        private int getODSGlobalLocal(string ODSGUID)
        {
            ODSListDataProvider datap = new ODSListDataProvider(MapperParent.CommonData);
            List<RepositoryBaseItem> list = datap.GetList();
            foreach (ODSRepositoryItem Odsi in list)
            {
                if (Odsi.GUID == ODSGUID) 
                {
                    return Odsi.GlobalLocal;
                }
            }
            return 0;
        }

        private string getODSGUID(string ODSName)
        {
            ODSListDataProvider datap = new ODSListDataProvider(MapperParent.CommonData);
            List<RepositoryBaseItem> list = datap.GetList();
            // Accepts both "Name (Scope)" and "Name_Scope". "Orders (Local)" splits at the
            // parenthesis into "Orders" and "Local". "Orders_Global" splits at the last underscore
            // into "Orders" and "Global" once brackets, underscores and spaces are trimmed.
            int scopePos = ODSName.IndexOf("(");
            if (scopePos < 0)
            {
                scopePos = ODSName.LastIndexOf('_');
            }
            // With no separator, the whole trimmed text is the name and the scope is empty.
            string nameOnly = scopePos < 0 ? ODSName.Trim() : ODSName.Substring(0, scopePos).Trim();
            string scopeOnly = scopePos < 0 ? "" : ODSName.Substring(scopePos).Trim('(', ')', '_', ' ');
            foreach (ODSRepositoryItem Odsi in list)
            {
                // The name is matched, and the scope too when one is given.
                if (Odsi.Name == nameOnly && (scopeOnly == "" || scopeOnly == (Odsi.GlobalLocal == 1 ? "Global" : "Local"))) 
                {
                    // The first match in list order wins, so an unscoped name that matches both a
                    // Global and a Local entry gets whichever comes first.
                    return Odsi.GUID;
                }
            }
            // Returned when nothing matches; the setter stores it as the GUID.
            return "";
        }

        public override void Build(Visitor _Visitor)
        {
            // Double dispatch: the visitor overload taking ODS is chosen from this type at compile
            // time.
            _Visitor.Build(this);
        }
    }

    public class ODSData
    {
        public string OdsGUID;
    }
}
