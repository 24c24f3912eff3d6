/*
 * Builds the generated expressions that assemble one row of a delimited flat-file destination in a
 * parameter named 'Dest_FF_' followed by the schema id. UpdateDestinationVars_ calls
 * SetTempDelimited and FirstSetParam once, before the first updated field. It then calls
 * SetParamUpdateDestinationVars for every updated field with that delimiter fragment, so fields
 * are appended in order. Positional files get no lines here.
 */
using FlatFileType = TorriMex.iBolt.MapperNS.Delimited_Positional;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.UpdateDestinationVars;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using System;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.UpdateDestinationVars
{
    class FlatFile_UpdateDestinationVars
    {
        /// <summary>
        /// Appends an Eval line that sets the parameter to its current value, a delimiter and the
        /// field's text; e.g. schema id 3, fragment ',' and an Alpha field with id V1 and picture
        /// 30 give SetParam('Dest_FF_3',GetParam('Dest_FF_3')&amp;','&amp;rTrim(Astr(V1,'30'))).
        /// </summary>
        public static void SetParamUpdateDestinationVars(FlatFile schema, SimpleField DestinationflatFileField, string tempDelimited)
        {
            try
            {
                string expStr = "";
                if (schema.Delimited_Positional == FlatFileType.Delimited)
                {

                    expStr = "SetParam('Dest_FF_" + schema.SchemaID + "',GetParam('Dest_FF_" + schema.SchemaID + "')";
                    expStr = expStr + "&" + tempDelimited + "&";
                    // When the delimiter may occur in data, the value is wrapped in double quotes
                    // and RepStr doubles any double quote inside it:
                    // ...&'"'&RepStr(rTrim(Astr(V1,'30')),'"','""')&'"').
                    if (schema.IncludeDelimterInData == true)
                    {
                        expStr = expStr + "'\"'" + "&" + "RepStr(";
                    }

                    // BLOB and any other type have no conversion function, so such a field adds
                    // no line to the row.
                    switch (DestinationflatFileField.MagicFieldType)
                    {
                        // Alpha and Time values are right-trimmed; Numeric, Date and Logical
                        // values are trimmed on both sides, and Numeric and Logical share the str
                        // function.
                        case MagicType.Alpha:
                            expStr = expStr + "rTrim(Astr"; break;
                        case MagicType.Numeric:
                            expStr = expStr + "Trim(str"; break;
                        case MagicType.Date:
                            expStr = expStr + "Trim(Dstr"; break;
                        case MagicType.Time:
                            expStr = expStr + "rTrim(Tstr"; break;
                        case MagicType.Logical:
                            expStr = expStr + "Trim(str"; break;
                        default:
                            return;
                    }
                    // Closes both the conversion call and the trim around the field id and its
                    // Magic picture.
                    expStr = expStr + "(" + DestinationflatFileField.GenerateInfo.UniPaasFieldId + ",'" + DestinationflatFileField.MagicPicture + "'))";

                    // Must test the same flag as the RepStr opening above, or the parentheses of
                    // the expression no longer balance.
                    if (schema.IncludeDelimterInData == true)
                    {
                        expStr = expStr + ",'\"','\"\"')" + "&" + "'\"'";
                    }
                    expStr = expStr + ")";

                    AddExp.InsertExp(expStr, "A", false);
                    CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                    CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                    CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                    CreateProg.LogicLineEvalStructSet.CndisYes = true;
                    CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
                }
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in FlatFile_UpdateDestinationVars:SetParamUpdateDestinationVars: " + ex.Message;
            }

        }

        /// <summary>
        /// Emits the Eval line that sets the parameter to a single space; every later append reads
        /// it back with GetParam, so this line must precede the first append.
        /// </summary>
        public static void FirstSetParam(FlatFile schema)
        {
            try
            {
                string expStr = "";
                expStr = "SetParam('Dest_FF_" + schema.SchemaID + "',' ')";

                AddExp.InsertExp(expStr, "A", false);
                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineEvalStructSet.CndisYes = true;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in FlatFile_UpdateDestinationVars:FirstSetParam: " + ex.Message;
            }

        }

        /// <summary>
        /// Turns the delimiter setting into an expression fragment: SPACE gives ' ', TAB gives
        /// ASCIIChr (9), and any other text is quoted as is, so ; becomes ';'. On an exception it
        /// returns an empty string, which puts &amp;&amp; between GetParam and the value.
        /// </summary>
        public static string SetTempDelimited(FlatFile schema)
        {
            try
            {
                string tempDelimited = "";
                // in this stage delimeter contains also TAB or SPACE
                if (schema.Delimeter == "SPACE")
                {
                    tempDelimited = "' '";
                }
                else if (schema.Delimeter == "TAB")
                {
                    tempDelimited = "ASCIIChr (9)";
                }
                else
                {
                    tempDelimited = "'" + schema.Delimeter + "'";
                }
                return tempDelimited;
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in FlatFile_UpdateDestinationVars:SetParamUpdateDestinationVars: " + ex.Message;
                return "";
            }

        }

    }
}
