/*
 * Emits the CallTask block for one task: a remark, lines for the mapper's error behavior, the call
 * line itself, a source-missing error message and a closing separator. The call line is gated by
 * CreateFirstTask.callTaskCnd, which CreateFirstTask_BeforeCallTask builds and which
 * CallTaskErrorBehavior may extend, so both must run first for the same task. CallTaskErorrCnd
 * then resets both shared condition strings. Failures are caught and stored in General.lastError.
 */
using System;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    /// <summary>
    /// Static helpers that share state with CreateFirstTask and CreateProg and are not meant to be
    /// instantiated.
    /// </summary>
    class CreateFirstTask_CallTask
    {
        /// <summary>
        /// CallTaskErrorBehavior must run before the call struct is built, because in
        /// SkipSourceRecord mode it rewrites callTaskCnd, which the condition below reads.
        /// </summary>
        public static void CreateLinesCallTask(TaskSchema tempSourceSubSchema, MapperNS.Mapper mapper)
        {
            try
            {
                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "CallTask";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                CreateFirstTask_CallTask.CallTaskErrorBehavior(tempSourceSubSchema, mapper);

                CreateProg.LogicLineCallTaskStructSet = new LogicLineCallTaskStruct();

                // A non-empty condition is registered as an "L" expression and referenced by
                // number through ConditionExp with CndisYes false; an empty one makes the call
                // unconditional via "Y".
                if (CreateFirstTask.callTaskCnd != "")
                {
                    AddExp.InsertExp(CreateFirstTask.callTaskCnd, "L", true);
                    CreateProg.LogicLineCallTaskStructSet.CndisYes = false;
                    CreateProg.LogicLineCallTaskStructSet.ConditionExp = CreateProg.LastExp.ToString();
                }
                else
                {
                    CreateProg.LogicLineCallTaskStructSet.ConditionVal = "Y";
                    CreateProg.LogicLineCallTaskStructSet.CndisYes = true;
                }
                // Operation type "T" and CreateProg.taskId tie this call line to the task named in
                // the BeginTask header remark.
                CreateProg.LogicLineCallTaskStructSet.IsCalTaskComp = false;
                CreateProg.LogicLineCallTaskStructSet.OperationTypeVal = "T";
                CreateProg.LogicLineCallTaskStructSet.TaskIdObj = CreateProg.taskId;
                CreateProg.LogicLineCallTask = new LogicLineCallTaskLogic(CreateProg.LogicLineCallTaskStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineCallTask);

                // Runs after the call line, so the error message check follows the call in the
                // generated logic.
                CreateFirstTask_CallTask.CallTaskErorrCnd(tempSourceSubSchema, mapper);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "------------------------------";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:CreateLinesCallTask: " + ex.Message;
            }
        }

        /// <summary>
        /// In SkipSourceRecord mode the error check is folded into the call condition. The old text
        /// is wrapped in parentheses so the new "and" applies to all of it: "A or B" becomes "(A or
        /// B) and getparam('Error')=0". In other modes it emits lines that copy a non-zero Error
        /// into MapperLastErrorCode and then reset Error to 0.
        /// </summary>
        private static void CallTaskErrorBehavior(TaskSchema tempSourceSubSchema, MapperNS.Mapper mapper)
        {
            try
            {
                if (mapper.Details.ErrorBehavior == ErrorBehavior.SkipSourceRecord) //SkipSourceRecord
                {
                    if (CreateFirstTask.callTaskCnd != "")
                    {
                        CreateFirstTask.callTaskCnd = "(" + CreateFirstTask.callTaskCnd + ") and getparam('Error')=0";
                    }
                    else
                    {
                        CreateFirstTask.callTaskCnd = "getparam('Error')=0";
                    }
                }
                else
                {
                    TorriMex.iBolt.Generate.MapperGenerate.Logic.Services.AddExp.InsertExp("getParam('Error')<>0", "L", true);
                    TorriMex.iBolt.Generate.MapperGenerate.Logic.Services.AddExp.InsertExp("setparam('MapperLastErrorCode',getparam('Error'))", "*", true);
                    CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                    // LastExp - 1 is the getParam('Error')<>0 expression inserted just before the
                    // setparam one, so no other InsertExp call may come between these two.
                    CreateProg.LogicLineEvalStructSet.ConditionExp = (CreateProg.LastExp - 1).ToString();
                    CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                    CreateProg.LogicLineEvalStructSet.CndisYes = false;
                    CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
                    // This reset line is unconditional, so Error is 0 whenever the call line is
                    // reached in this mode.
                    TorriMex.iBolt.Generate.MapperGenerate.Logic.Services.AddExp.InsertExp("setparam('Error',0)", "N", true);
                    CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                    CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                    CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                    CreateProg.LogicLineEvalStructSet.CndisYes = true;
                    CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:CallTaskErrorBehavior: " + ex.Message;
            }
        }

        /// <summary>
        /// erorrCnd is the or-joined set of "=0" size checks from BeforeCallTaskUpdateCallTaskCnd,
        /// so the message fires if any checked source is empty.
        /// </summary>
        private static void CallTaskErorrCnd(TaskSchema tempSourceSubSchema, MapperNS.Mapper mapper)
        {
            try
            {
                // Emits an error message with code 454 only when a source-data check was built,
                // then clears both conditions in every case so they do not leak into the next
                // task.
                if (CreateFirstTask.erorrCnd != "")
                {
                    CreateFirstTask.ErrorMsg(CreateFirstTask.erorrCnd, "Source data does not exist.", 454);
                }
                CreateFirstTask.callTaskCnd = "";
                CreateFirstTask.erorrCnd = "";
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:CallTaskErorrCnd: " + ex.Message;
            }
        }
    }
}
