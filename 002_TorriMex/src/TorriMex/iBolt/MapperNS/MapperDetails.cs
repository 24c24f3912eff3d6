/*
 * Holds a mapper's settings, schemas and connections in a form that XmlSerializer writes under a
 * Mapper root element. Setting the transaction level or the error behaviour raises
 * onMapperDetailsChanged so listeners can react, while the schema and connection lists change
 * without any notification. GetSchema looks a schema up by ID, searching the source schemas before
 * the destination schemas.
 */
#region using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas;
#endregion

namespace TorriMex.iBolt.MapperNS
{
    /// <summary>
    /// Holds the details of the mapping contains the conenctions ,
    /// schemas etc.
    /// </summary>
    [Serializable]
    [XmlRoot("Mapper")]
    [XmlInclude(typeof(Schema))]
    public class MapperDetails
    {
        public delegate void MapperDetailsChanged();
        /// <summary>
        /// Raised after either setting property is assigned, even when the new value equals the old
        /// one; changes to the schema or connection lists never raise it.
        /// </summary>
        public event MapperDetailsChanged onMapperDetailsChanged;
        private DBTransactionLevel dbTransactionLevel;
        private ErrorBehavior errorBehavior;
        [XmlElement("DBTransLevel")]
        public DBTransactionLevel DBTransactionLevel
        {
            get
            {
                return dbTransactionLevel;
            }
            set
            {
                dbTransactionLevel = value;
                // The null check skips the raise when nobody has subscribed; invoking an event
                // with no subscribers would throw NullReferenceException.
                if(onMapperDetailsChanged!=null)
                    onMapperDetailsChanged();
            }
        }

        [XmlElement("ErrorHandling")]
        public ErrorBehavior ErrorBehavior
        {
            get
            {
                return errorBehavior;
            }
            set
            {
                errorBehavior = value;
                if (onMapperDetailsChanged != null)
                    onMapperDetailsChanged();
            }
        }
        
        /// <summary>
        /// These lists are hidden from the property grid, and the constructor leaves them null, so
        /// they must be assigned before ToString or GetSchema is called.
        /// </summary>
        [Browsable(false)]
        public List<Schema> SourceSchemas { get; set; }
        [Browsable(false)]
        public List<Schema> DestinationSchemas { get; set; }
        [Browsable(false)]
        public List<ConnectionData> Connections { get; set; }
        
        public MapperDetails()
        {
            
        }
        public override string ToString()
        {
            return String.Format("TransLevel=[{0}] ErrorHandling=[{1}] SourceSchemaCount=[{2}] DestinationSchemaCount=[{3}]",
                                 this.DBTransactionLevel,this.ErrorBehavior,SourceSchemas.Count,DestinationSchemas.Count);
        }
        /// <summary>
        /// Source schemas take precedence: if the same ID exists in both lists, the source schema
        /// is returned, and null means neither list holds the ID.
        /// </summary>
        public Schema GetSchema(int schemaId)
        {
            Schema foundSchema = null;
            foundSchema = SourceSchemas.Find(x => x.SchemaID ==schemaId);
            if (foundSchema != null)
            {
                return foundSchema;
            }
            foundSchema = DestinationSchemas.Find(x => x.SchemaID == schemaId);
            if (foundSchema != null)
            {
                return foundSchema;
            }
            
            return null;
        }
    }
}
