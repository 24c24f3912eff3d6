/*
 * Resolves expression references during generation into the text placed in generated expressions.
 * A reference has the form <schemaId>/<fieldId>. GetNodeInfo finds the schema among the mapper's
 * source and then destination schemas, finds the field, and returns the expression text with a
 * type letter.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.NodeTypes.Mapper.Expressions;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    class MapperGenerateExpressionManager : MapperExpressionManager
    {
        private Mapper Mapper;

        public MapperGenerateExpressionManager(Mapper mapper)
        {
            Mapper = mapper;
        }

        /// <summary>
        /// Returns four strings, of which only [1], the expression, and [3], the first letter of
        /// the field's MagicType name, are filled. For example, "3/12" looks up schema 3 and field
        /// "12". A non-hierarchical schema yields that field's generated id, wrapped as rTrim(...)
        /// for Alpha fields, while a hierarchical one yields 'xmlget(0,1,3/12)' in quotes. A
        /// missing schema or field throws, and input without '/' fails in Substring.
        /// </summary>
        public override string[] GetNodeInfo(string findWhat, bool byGUID)
        {
            string[] ret = new string[] { "", "", "", "" };

            //get schema
            int sid = Int32.Parse(findWhat.Substring(0, findWhat.IndexOf('/')));
            Schema schema = getSchema(sid);
            if (schema == null)
            {
                throw new Exception("Schema not found {generate->Expressions->GetNodeInfo}");

            }

            //get field 
            string fid = findWhat.Substring(findWhat.IndexOf('/') + 1);
            SimpleField field = (SimpleField)schema.GetField(fid);
            if (field == null)
            {
                throw new Exception("Field not found {generate->Expressions->GetNodeInfo}");
            }

            if (!MapperDefines.IsHyrarchyType(schema._schemaType))
            {
                string uniField = field.GenerateInfo.UniPaasFieldId;
                if (field.MagicFieldType == MagicType.Alpha)
                {
                    uniField = "rTrim(" + uniField + ")";
                }
                ret = new string[] { "", uniField, "", field.MagicFieldType.ToString().Substring(0, 1) };
            }
            else
            {
                string xmlGetString = "'xmlget(0,1," + findWhat + ")'";
                ret = new string[] { "", xmlGetString, "", field.MagicFieldType.ToString().Substring(0, 1) };
            }
            return ret;
        }

        private Schema getSchema(int id)
        {

            // Source schemas are searched first, so when a source and a destination share an ID,
            // the source is returned.
            foreach (Schema schem in Mapper.SourceSchemas)
            {
                if (schem.SchemaID == id)
                {
                    return schem;
                }
            }

            foreach (Schema schem in Mapper.DestinationSchemas)
            {
                if (schem.SchemaID == id)
                {
                    return schem;
                }
            }

            return null;
        }

    }
}
