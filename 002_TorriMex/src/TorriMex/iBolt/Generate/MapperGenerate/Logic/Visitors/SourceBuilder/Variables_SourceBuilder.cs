/*
 * Fills a Variable schema's fields from flow variables. For each non-element child of RootField it
 * inserts the expression VarSetGet.VarGet builds from the field name, BPID and FlowID, then adds
 * an update line that always sets that field's uniPaaS field id to the expression.
 */
using System;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.SourceBuilder
{
    class Variables_SourceBuilder
    {
        public static void InsertVariablesSourceBuilder(TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS.Variable schema)
        {
            try
            {
                foreach (Field fld in schema.RootField.arrayFieldsSons)
                {
                    if (fld.nodeType != NodeType.Element)
                    {
                        AddExp.InsertExp(VarSetGet.VarGet(fld.FieldName,
                            schema.MapperParent.MapperData.BPID, schema.MapperParent.MapperData.FlowID), "*", false);

                        CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                        CreateProg.LogicLineUpdtStructSet.VariableVal = fld.GenerateInfo.UniPaasFieldId;
                        // WithValueVal takes LastExp, so the update must follow its InsertExp with
                        // no other expression inserted in between.
                        CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                        CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                        CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                        CreateProg.LogicLineUpdt = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                        CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineUpdt);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so the remaining fields are not processed, and the
                // message is stored in General.lastError.
                General.lastError = "Error in Variables_SourceBuilder:InsertVariablesSourceBuilder: " + ex.Message;
            }
        }
    }
}
