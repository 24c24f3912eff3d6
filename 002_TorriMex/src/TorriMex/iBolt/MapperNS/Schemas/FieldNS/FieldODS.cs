using System;
using System.Xml.Serialization;
using System.Windows;

using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

namespace TorriMex.iBolt.MapperNS.Schemas.FieldNS
{
    /// <summary>
    /// Simple field of one value type, whose identifier is its name.
    /// </summary>
    public class FieldODS : SimpleField
    {
        public FieldODS()
        { }

        public FieldODS(MagicType fieldType, Schema schema, String FieldName = null)
        {
            // Without an explicit name the type name is used, e.g. MagicType.Date gives a field
            // named "Date".
            if (FieldName == null)
                FieldName = fieldType.ToString();
            this.MagicFieldType = fieldType;
            this.MagicPicture = GetDefaultPirture(fieldType);
            this.Unicode = false;
            this.nodeType = NodeType.Simple;
            // Identifier is the name, so Index and Numeric, both of type Numeric, stay apart.
            this.Identifier = FieldName;
            this.FieldName = FieldName;
            this.SchemaParent = schema;
        }


    }
}
