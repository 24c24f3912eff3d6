/*
 * Builds a simple field for a call-flow variable from the variable repository. It takes the
 * variable's type, picture, Unicode flag, GUID identifier and name, and links the call flow as the
 * parent schema.
 */
using System;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields
{
    public class FieldCallFlow : SimpleField
    {
        public FieldCallFlow()
        { }


        /// <summary>
        /// All three type values are read from var.DataType, so a variable without a DataType
        /// cannot be built here.
        /// </summary>
        public FieldCallFlow(VariableRepositoryItem var, CallFlow cl)
        {
            this.MagicFieldType = var.DataType.MagicType;
            this.MagicPicture = var.DataType.MagicPicture;
            this.Unicode = var.DataType.IsUnicode;
            this.nodeType = NodeType.Simple;
            this.Identifier = var.GUID;
            this.FieldName = var.Name;
            this.SchemaParent = cl;

        }

        /// <summary>
        /// Maps a one-letter type code to a MagicType, so N gives Numeric and T gives Time. Any
        /// other code, including lowercase letters, an empty string or null, throws
        /// InvalidOperationException.
        /// </summary>
        private MagicType ConvertDataTypes(string typeStr)
        {
            string type_str = typeStr;
            switch (type_str)
            {
                case "A":
                    {
                        return MagicType.Alpha;
                    }
                case "N":
                    {
                        return MagicType.Numeric;
                    }
                case "B":
                    {
                        return MagicType.BLOB;
                    }
                case "L":
                    {
                        return MagicType.Logical;
                    }
                case "D":
                    {
                        return MagicType.Date;
                    }
                case "T":
                    {
                        return MagicType.Time;
                    }
                default:
                    throw new InvalidOperationException();
            }
        }
    }


}
