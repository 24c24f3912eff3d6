using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using TorriMex.Common.Controls.MgTreeMapper.Models;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Generate.MapperGenerate.Logic;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

namespace TorriMex.iBolt.MapperNS.Schemas
{
    /// <summary>
    /// A source or destination schema of a mapper. The field tree (RootField) is rebuilt by
    /// BuildFields from the schema definition; Fields is the saved flat list of fields that carry
    /// user data or connections, taken back by AddField while the tree is rebuilt.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(FlatFileNS.FlatFile)), XmlInclude(typeof(XsdNS.XSD)), XmlInclude(typeof(DataBaseNS.DataBase))]
    [XmlInclude(typeof(ODSNS.ODS)), XmlInclude(typeof(TemplateNS.Template)), XmlInclude(typeof(NodeTypes.Mapper.Schemas.UDSNS.UDS))]
    [XmlInclude(typeof(NodeTypes.Mapper.Schemas.VariableNS.Variable)), XmlInclude(typeof(NodeTypes.Mapper.Schemas.CallFlowNS.CallFlow))]
    public abstract class Schema : IMgMapperItem, INotifyPropertyChanged
    {
        [XmlIgnore]
        [Browsable(false)]
        public SchemaTypes _schemaType;
        private bool isDirtyValue;
        private Field rootField;

        #region Properties
        [ReadOnly(true)]
        [Category("Schema Definition")]
        public int SchemaID { get; set; }

        [Category("Schema Definition")]
        public string Name { get; set; }

        /// <summary>
        /// Not saved: the mapper file keeps source and destination schemas in separate lists.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public SchemaLocation SchemaLocation { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public SchemaTypes SchemaType
        {
            get { return _schemaType; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public Mapper MapperParent { get; set; }

        /// <summary>
        /// Setting the root of a rebuilt tree gives it the saved root's data and connections.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public Field RootField
        {
            get { return rootField; }
            set
            {
                rootField = value;
                if (value != null)
                    AddField(value, null);
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public SchemaGnerateInfo GenerateInfo { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public bool isDirty
        {
            get { return isDirtyValue; }
            set
            {
                isDirtyValue = value;
                if (value && MapperParent != null)
                    MapperParent.isDirty = true;
            }
        }

        /// <summary>
        /// Saved fields (user data and connected fields), by identifier.
        /// </summary>
        [Browsable(false)]
        [XmlArrayItem("Field")]
        public List<Field> Fields { get; set; }

        /// <summary>
        /// Prefix of the identifiers of fields read from a template ("<SchemaID>/").
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string SchemaRootPrefix
        {
            get { return SchemaID + "/"; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public IEnumerable Children
        {
            get { return RootField == null ? new Field[0] : new Field[] { RootField }; }
        }
        #endregion

        protected Schema()
        {
            Fields = new List<Field>();
        }

        #region Abstract
        public abstract Schema FactoryCreateSchema();
        public abstract void BuildFields();
        public abstract void Build(Visitor _Visitor);
        #endregion

        #region Methods
        /// <summary>
        /// Schemas without a data expression (ODS, UDS, variables, call-flow, database) have no
        /// data variable to set, so they report File; the file steps only act on file kinds.
        /// </summary>
        public virtual DataDestination GetDataDestination()
        {
            return DataDestination.File;
        }

        public virtual iBExpression GetDataExpression()
        {
            return null;
        }

        public virtual bool isAppend()
        {
            return false;
        }

        /// <summary>
        /// Hangs field under parent (none for the root) and gives it the user data and connections
        /// of the saved field of the same identifier and type, which leaves Fields.
        /// </summary>
        public Field AddField(Field field, Field parent)
        {
            field.SchemaParent = this;
            field.parentField = parent;
            if (parent != null && !parent.arrayFieldsSons.Contains(field))
                parent.arrayFieldsSons.Add(field);

            Field saved = Fields.Find(f => f != field && f.Identifier == field.Identifier && f.GetType() == field.GetType());
            if (saved != null)
            {
                saved.SchemaParent = this;
                field.GetUserData(saved);
                if (MapperParent != null && MapperParent.Connections.HasConnections(saved))
                    MapperParent.Connections.ReplaceField(saved, field);
                Fields.Remove(saved);
            }
            return field;
        }

        /// <summary>
        /// The field of the given identifier: in the tree, else among the saved fields.
        /// </summary>
        public Field GetField(string identifier)
        {
            Field found = FindField(RootField, identifier);
            if (found == null)
                found = Fields.Find(f => f.Identifier == identifier);
            if (found != null && found.SchemaParent == null)
                found.SchemaParent = this;
            return found;
        }

        private static Field FindField(Field field, string identifier)
        {
            if (field == null)
                return null;
            if (field.Identifier == identifier)
                return field;
            foreach (Field son in field.arrayFieldsSons)
            {
                Field found = FindField(son, identifier);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// All the fields of the tree, root first.
        /// </summary>
        public List<Field> GetAllFields()
        {
            List<Field> all = new List<Field>();
            if (RootField != null)
                AddAll(RootField, all);
            return all;
        }

        private static void AddAll(Field field, List<Field> all)
        {
            all.Add(field);
            foreach (Field son in field.arrayFieldsSons)
                AddAll(son, all);
        }

        /// <summary>
        /// Fills Fields with the fields of the tree that must be saved.
        /// </summary>
        public void SaveFields()
        {
            foreach (Field field in GetAllFields())
            {
                field.UpdateNeedToSave(_schemaType);
                if (field.NeedToSave && !Fields.Contains(field))
                    Fields.Add(field);
            }
        }

        /// <summary>
        /// Rebuilds the field tree after a change of the schema definition; the user data and
        /// connections of fields that still exist are kept, those of vanished fields are dropped.
        /// </summary>
        protected void _rePaintSchema()
        {
            if (MapperParent == null)
                return;
            isDirty = true;
            SaveFields();
            BuildFields();
            MapperParent.DropLostFields(this);
            OnPropertyChanged("Children");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? _schemaType + "_" + SchemaID : Name;
        }
        #endregion
    }
}
