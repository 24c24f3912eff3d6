/*
 * Serializable holder for a mapper Schema whose serialization writes no data. GetObjectData puts
 * the schema into the static MapperDefines.schemaDragged, and the deserializing constructor reads
 * nothing. A deserialized copy therefore has a null Ifd, and the schema must be taken from that
 * static field.
 */
using System;
using System.Runtime.Serialization;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS;

namespace TorriMex.iBolt.NodeTypes.Mapper.ToolBox
{
    [Serializable()]
    public class IBMapperToolBox : ISerializable
    {
        private Schema _mapperSchema;

        public IBMapperToolBox()
        {
        }
           
        public IBMapperToolBox(Schema mapperSchema)
        {
            this._mapperSchema = mapperSchema;
        }
      
        public Schema Ifd
        {
            get 
            {
                return _mapperSchema;
            }
            set
            {
                _mapperSchema = value;
            }
        }
   
        #region ISerializable Members
        internal IBMapperToolBox(SerializationInfo info, StreamingContext context) 
        {
      
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info != null)
            {
                MapperDefines.schemaDragged = _mapperSchema;
            }
        }    

        #endregion
    }
}
