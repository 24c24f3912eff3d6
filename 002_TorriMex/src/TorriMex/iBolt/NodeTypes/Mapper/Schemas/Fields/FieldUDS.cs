/*
 * Builds a simple field from a field of a user-defined structure in the repository, taking its
 * name, GUID, type and picture; Unicode is always set to false.
 */
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.MapperNS.Schemas;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields
{
    public class FieldUDS:SimpleField
    {
        public FieldUDS()
        {   
        }

        public FieldUDS(UDSRepositoryField udsField, Schema schema)
        {
            this.FieldName = udsField.Name;
            this.MagicFieldType = udsField.iBUDSType.MagicType;
            this.MagicPicture = udsField.iBUDSType.MagicPicture;
            this.Unicode = false;
            this.nodeType = MapperNS.NodeType.Simple;
            this.Identifier = udsField.GUID;
            this.SchemaParent = schema;

        }

    }
}
