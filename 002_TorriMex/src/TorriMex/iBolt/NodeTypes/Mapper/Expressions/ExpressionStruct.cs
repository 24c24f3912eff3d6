using System.Collections.Generic;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

namespace TorriMex.iBolt.NodeTypes.Mapper.Expressions
{
    /// <summary>
    /// A source field an expression can name: its display name, its reference
    /// ("schemaID/fieldIdentifier", what generation resolves) and its type.
    /// </summary>
    public class ExpressionStruct
    {
        public string displayName;
        public string uniqeIdentifire;
        public MagicType fieldType;
    }

    public static class BuildExpressionStructList
    {
        /// <summary>
        /// The simple fields of the source schemas of the field's mapper, shown as
        /// "Schema.Field".
        /// </summary>
        public static List<ExpressionStruct> getExpressionFieldList(Field field)
        {
            List<ExpressionStruct> list = new List<ExpressionStruct>();
            if (field == null || field.SchemaParent == null || field.SchemaParent.MapperParent == null)
                return list;
            foreach (Schema schema in field.SchemaParent.MapperParent.SourceSchemas)
            {
                foreach (Field sourceField in schema.GetAllFields())
                {
                    SimpleField simple = sourceField as SimpleField;
                    if (simple == null)
                        continue;
                    list.Add(new ExpressionStruct
                    {
                        displayName = schema + "." + simple.FieldName,
                        uniqeIdentifire = schema.SchemaID + "/" + simple.Identifier,
                        fieldType = simple.MagicFieldType
                    });
                }
            }
            return list;
        }
    }
}
