/*
 * Builds a simple field from a template tag, taking the tag's name and identifier as its own.
 */
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;

namespace TorriMex.iBolt.MapperNS.Schemas.FieldNS
{
    public class FieldTemplate : SimpleField
    {
        public FieldTemplate()
        {
        }

        public FieldTemplate(MgTags tag, Schema schema)
        {
            this.SchemaParent = schema;
            this.nodeType = NodeType.Simple;
            this.FieldName = tag.tagName;
            this.Identifier = tag.tagIdentifier;

            // TAG gives an Alpha field with picture 1000 and IF a Logical one with picture 1;
            // other tag kinds leave type and picture at their defaults.
            if (tag.tagType == MG_TAG_TYPE.TAG)
            {
                this.MagicFieldType = MagicType.Alpha;
                this.MagicPicture = "1000";
            }

            if (tag.tagType == MG_TAG_TYPE.IF)
            {
                this.MagicFieldType = MagicType.Logical;
                this.MagicPicture = "1";
            }
        }
    }
}
