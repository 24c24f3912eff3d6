/*
 * Builds a simple mapper field from a variable repository item: type, picture and Unicode flag
 * come from the item's data type, the identifier is its GUID, and the schema variable becomes the
 * field's parent.
 */
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using SchemaVariable = TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS.Variable;
using VariableRepoItem = TorriMex.iBolt.Repositories.VariableRepositoryItem;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields
{
    public class FieldVariable : SimpleField
    {
        public FieldVariable() : base() { }
        public FieldVariable(VariableRepoItem var, SchemaVariable varRef)
            : base()
        {
            this.MagicFieldType = var.DataType.MagicType;
            this.MagicPicture = var.DataType.MagicPicture;

            this.Unicode = var.DataType.IsUnicode; 

            this.nodeType = TorriMex.iBolt.MapperNS.NodeType.Simple;
            this.Identifier = var.GUID;
            this.FieldName = var.Name;
            this.SchemaParent = varRef;
        }
    }
}
