using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.ComponentModel;
using TorriMex.Common.Controls.MgTreeMapper.Models;
using TorriMex.iBolt.Generate.MapperGenerate.Logic;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields;

namespace TorriMex.iBolt.MapperNS.Schemas.FieldNS
{
    /// <summary>
    /// A node of a schema's field tree. Only fields that carry user data or connections are
    /// saved, as a flat list in Schema.Fields; the tree itself is rebuilt from the schema
    /// definition and takes the saved data back by Identifier (Schema.AddField).
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ComplexField)), XmlInclude(typeof(FieldXSDComplex)), XmlInclude(typeof(FieldXSD))]
    [XmlInclude(typeof(FieldDataBase)), XmlInclude(typeof(FieldFlatFile)), XmlInclude(typeof(FieldODS))]
    [XmlInclude(typeof(FieldTemplate)), XmlInclude(typeof(FieldCallFlow)), XmlInclude(typeof(FieldUDS))]
    [XmlInclude(typeof(FieldVariable))]
    public abstract class Field : IMgMapperItem
    {
        #region Fields
        [XmlIgnore]
        public NodeType nodeType;
        private bool isDirtyValue;
        #endregion

        #region Properties
        [ReadOnly(true)]
        [Category("FieldInformation")]
        public string FieldName { get; set; }

        [Browsable(false)]
        public string Identifier { get; set; }

        [Browsable(false)]
        public string FieldColor { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public Schema SchemaParent { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public Field parentField { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public ObservableCollection<Field> arrayFieldsSons { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public bool NeedToSave { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public FieldGnerateInfo GenerateInfo { get; set; }

        /// <summary>
        /// Setting it also marks the owning schema dirty.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool isDirty
        {
            get { return isDirtyValue; }
            set
            {
                isDirtyValue = value;
                if (value && SchemaParent != null)
                    SchemaParent.isDirty = true;
            }
        }

        /// <summary>
        /// The path of the field in its schema; the identifier doubles as the path.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string FieldPath
        {
            get { return Identifier; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public SchemaLocation SchemaLocation
        {
            get { return SchemaParent.SchemaLocation; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public int SchemaID
        {
            get { return SchemaParent.SchemaID; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public abstract bool HasCondition { get; }
        [XmlIgnore]
        [Browsable(false)]
        public abstract bool HasExpression { get; }
        [XmlIgnore]
        [Browsable(false)]
        public abstract bool HasFilter { get; }

        [XmlIgnore]
        [Browsable(false)]
        public IEnumerable Children
        {
            get { return arrayFieldsSons; }
        }
        #endregion

        #region Constructors
        protected Field()
        {
            arrayFieldsSons = new ObservableCollection<Field>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// A field is saved when it has connections; subclasses add their own user data.
        /// </summary>
        public virtual void UpdateNeedToSave(SchemaTypes _SchemaType)
        {
            NeedToSave = SchemaParent != null && SchemaParent.MapperParent != null
                && SchemaParent.MapperParent.Connections.HasConnections(this);
        }

        /// <summary>
        /// Takes the user data of the saved field of the same identifier.
        /// </summary>
        public virtual void GetUserData(Field Savedfield)
        {
            if (Savedfield.FieldColor != null)
                FieldColor = Savedfield.FieldColor;
        }

        /// <summary>
        /// Copy of the field and of its whole sub-tree; the copies point at their copied parents.
        /// </summary>
        public virtual object Clone()
        {
            Field copy = (Field)MemberwiseClone();
            copy.arrayFieldsSons = new ObservableCollection<Field>();
            foreach (Field son in arrayFieldsSons)
            {
                Field sonCopy = (Field)son.Clone();
                sonCopy.parentField = copy;
                copy.arrayFieldsSons.Add(sonCopy);
            }
            return copy;
        }

        /// <summary>
        /// Moves the field (and its sons) under a replicated parent: oldPath becomes newPath in
        /// the identifiers.
        /// </summary>
        public void ChangeReplicatedPath(string oldPath, string newPath, Field newParent)
        {
            if (Identifier != null && Identifier.StartsWith(oldPath))
                Identifier = newPath + Identifier.Substring(oldPath.Length);
            parentField = newParent;
            foreach (Field son in arrayFieldsSons)
                son.ChangeReplicatedPath(oldPath, newPath, this);
        }

        /// <summary>
        /// The default picture of a field of the given type.
        /// </summary>
        public string GetDefaultPirture(MagicType fieldType)
        {
            switch (fieldType)
            {
                case MagicType.Alpha: return "100";
                case MagicType.Numeric: return "N18.4";
                case MagicType.Logical: return "5";
                case MagicType.Date: return "##/##/####";
                case MagicType.Time: return "HH:MM:SS";
                default: return "";
            }
        }

        public override string ToString()
        {
            return FieldName;
        }
        #endregion
    }
}
