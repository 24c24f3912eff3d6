/*
 * Emits one Eval line per updated field of a variable destination schema, built by
 * VarSetGet.VarSet; BPID and FlowID come from the owning mapper's data rather than from the
 * schema.
 */
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.UpdateDestinationVars
{
    class Variabels_UpdateDestinationVars
    {
        public static void UpdateDestinationVar(Variable schema, SimpleField fields)
        {
            try
            {

                // Same line shape as the call-flow helper: the expression is inserted, read back
                // through CreateProg.LastExp and appended under a fixed Yes condition; a missing
                // MapperParent ends in General.lastError.
                var expStr = VarSetGet.VarSet(fields.FieldName, fields.GenerateInfo.UniPaasFieldId, fields.MagicFieldType.ToString().Substring(0, 1), schema.MapperParent.MapperData.BPID, schema.MapperParent.MapperData.FlowID);


                AddExp.InsertExp(expStr, "*", false);
                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineEvalStructSet.CndisYes = true;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in Variabels_UpdateDestinationVars:UpdateDestinationVar: " + ex.Message;
            }

        }

    }
}
