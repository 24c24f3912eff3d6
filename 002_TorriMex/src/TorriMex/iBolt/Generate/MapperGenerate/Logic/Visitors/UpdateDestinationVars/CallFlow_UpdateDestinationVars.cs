/*
 * Emits logic lines for a call-flow destination schema into the shared logic unit held in
 * CreateProg. Each step first registers an expression with AddExp.InsertExp. It then fills a line
 * struct that reads that expression back through CreateProg.LastExp, and appends the resulting
 * line to CreateProg.LogicUnitRS, so the insert has to come first. BeforeRaiseEvent runs once per
 * schema, before the field loop in UpdateDestinationVars_, and UpdateDestinationCallFlow runs once
 * per updated field.
 */
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.UpdateDestinationVars
{
    internal class CallFlow_UpdateDestinationVars
    {
        /// <summary>
        /// Appends one Eval line, under a fixed Yes condition, for an updated destination field;
        /// the expression comes from VarSetGet.VarSet, which receives the field name, its generated
        /// field id, a one-letter type code and the call flow's BPID and FlowID.
        /// </summary>
        public static void UpdateDestinationCallFlow(CallFlow schema, SimpleField fields)
        {
            try
            {

                // Substring(0, 1) keeps only the first letter of the MagicType name, so Logical
                // becomes "L" and Time becomes "T".
                var expStr = VarSetGet.VarSet(fields.FieldName, fields.GenerateInfo.UniPaasFieldId, fields.MagicFieldType.ToString().Substring(0, 1), schema.callFlowData.BPID, schema.callFlowData.FlowID);


                AddExp.InsertExp(expStr, "*", false);
                // The struct is replaced rather than reused, so no setting from an earlier line
                // carries over to this one.
                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineEvalStructSet.CndisYes = true;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval );

            }
            catch (System.Exception ex)
            {
                // An exception leaves the logic unit without this field's line but lets generation
                // continue; the message overwrites General.lastError.
                General.lastError = "Error in CallFlow_UpdateDestinationVars:UpdateDestinationCallFlow: " + ex.Message;
            }

        }

        /// <summary>
        /// Adds a Raise Event line for the quoted name 'MainMap_InitiVars', attaches BPID and then
        /// FlowID as its arguments in that order, and ends with a blank remark.
        /// </summary>
        public static void BeforeRaiseEvent(CallFlow schema)
        {
            try
            {
                // Insert MainMap_InitiVars to Raise Event
                // ----------------------------------------
                AddExp.InsertExp("'MainMap_InitiVars'", "A", false);
                CreateProg.LogicLineRaiseEventStructSet = new LogicLineRaiseEventStruct();
                CreateProg.LogicLineRaiseEventStructSet.EventExpVal = CreateProg.LastExp;
                CreateProg.LogicLineRaiseEventStructSet.CndisYes = true;
                CreateProg.LogicLineRaiseEventStructSet.ConditionVal = "Y";
                CreateProg.LogicLineRaiseEvent = new LogicLineRaiseEventLogic(CreateProg.LogicLineRaiseEventStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRaiseEvent );

                // Insert BP_ID to Raise Event
                // ----------------------------------------
                AddExp.InsertExp(schema.callFlowData.BPID.ToString(), "*", false);
                CreateProg.LogicLineRaiseEventArgStructSet = new LogicLineRaiseEventArgStruct();
                CreateProg.LogicLineRaiseEventArgStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineRaiseEventArg = new LogicLineRaiseEventArgLogic(CreateProg.LogicLineRaiseEventArgStructSet);
                // The argument goes to CreateProg.LogicLineRaiseEvent, which at this point is the
                // line created just above.
                CreateProg.LogicLineRaiseEvent.AddLogicLineEventArg(CreateProg.LogicLineRaiseEventArg);

                // Insert Flow_ID to Raise Event
                // ----------------------------------------
                AddExp.InsertExp(schema.callFlowData.FlowID.ToString(), "*", false);
                CreateProg.LogicLineRaiseEventArgStructSet = new LogicLineRaiseEventArgStruct();
                CreateProg.LogicLineRaiseEventArgStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineRaiseEventArg = new LogicLineRaiseEventArgLogic(CreateProg.LogicLineRaiseEventArgStructSet);
                CreateProg.LogicLineRaiseEvent.AddLogicLineEventArg(CreateProg.LogicLineRaiseEventArg);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

            }
            catch (System.Exception ex)
            {
                // If an argument step fails, the event line already appended stays in the logic
                // unit with fewer arguments.
                General.lastError = "Error in CallFlow_UpdateDestinationVars:BeforeRaiseEvent: " + ex.Message;
            }

        }
    }
}
