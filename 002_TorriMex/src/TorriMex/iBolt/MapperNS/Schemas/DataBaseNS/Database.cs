/*
 * DataBase is a schema kind whose settings live in a DatabaseData object, which is serialized as
 * the "DB" element. Its own properties are XmlIgnore pass-throughs to that object, so each value
 * is written only once. Every setter marks the schema dirty, and the Statement and DBResource
 * setters also repaint it. BuildFields installs a new complex root and then hands this schema to
 * DB_Parser to fill the field list.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
namespace TorriMex.iBolt.MapperNS.Schemas.DataBaseNS
{
    [Serializable]
   public class DataBase : Schema
    {
        [System.Xml.Serialization.XmlIgnore]
        public String Statement
        {
            get
            {
                // Reading goes through both databaseData and its SQLStatement, so both must be
                // non-null here.
                return databaseData.SQLStatement.ExpressionVal;
            }
            set
            {
                isDirty = true;
                databaseData.SQLStatement.ExpressionVal = value;
                _rePaintSchema();
            }
        }
        /// <summary>
        /// Unlike Statement and DBResource, a change to Operation, Disconnect or ExceptionflowInfo
        /// only marks the schema dirty and does not repaint it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public String Operation
        {
            get
            {
                return databaseData.Operation;
            }
            set
            {
                isDirty = true;
                databaseData.Operation = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.TypeConverter(typeof(TorriMex.iBolt.NodeTypes.Mapper.Schemas.DataBase.DB_ResourceTypeConvertor))]
        public String DBResource
        {
            get
            {
                return databaseData.DBResource;
            }
            set
            {
                isDirty = true;
                databaseData.DBResource = value;
                _rePaintSchema();
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool Disconnect
        {
            get
            {
                return databaseData.Disconnect;
            }
            set
            {
                isDirty = true;
                databaseData.Disconnect = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public int ExceptionflowInfo
        {
            get
            {
                return databaseData.ExceptionflowInfo;
            }
            set
            {
                isDirty = true;
                databaseData.ExceptionflowInfo = value;
            }
        }
        [System.Xml.Serialization.XmlElement("DB")]
        public DatabaseData databaseData = new DatabaseData();

        public DataBase()
        {
            _schemaType = SchemaTypes.DataBase;
            
        }

        /// <summary>
        /// Each call replaces RootField with a new, empty ComplexField before the parser runs, and
        /// the parser receives only this schema.
        /// </summary>
        public override void BuildFields()
        {
            Field rootField = new ComplexField(this);
            RootField = rootField;
            RootField.SchemaParent = this;

            DB_Parser dbParser = new DB_Parser();
            dbParser.GetFieldList(this);
            
        }

        private Schema rootField_GetSchema()
        {
            return this;
        }


        /// <summary>
        /// Returns a new DataBase with default settings; nothing from this instance, such as
        /// databaseData, is copied.
        /// </summary>
        public override Schema FactoryCreateSchema()
        {
            DataBase dataBase = new DataBase();
            return dataBase;
        }

        /// <summary>
        /// The call is made from the subclass, so the visitor receives this typed as DataBase.
        /// </summary>
        public override void Build(TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.Visitor _Visitor)
        {
            _Visitor.Build(this);
        }



    }
}
