/*
 * Emits logic that stores the database entry name, fetches the SQL statement and logs it for a
 * database schema. GetSqlStmt inserts each expression with AddExp.InsertExp, passing FirstTask
 * through, and then builds a line from CreateProg.LastExp. Every line therefore refers to the
 * expression inserted just before it.
 */
using System;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.RcToolWindow;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Services.DataBase
{
    class DataBaseServices
    {
        /// <summary>
        /// Emits, in order: an Eval storing the entry name in IB_SqlDBName, an Eval calling
        /// GetSqlStmt(), and a MainWriteLog event guarded by the IBDebugMapper check whose argument
        /// is getparam('IB_SqlStmt'). The name is set before the GetSqlStmt() line and the log
        /// comes after it. An exception is stored in General.lastError and skips the remaining
        /// lines.
        /// </summary>
        public static void GetSqlStmt(Schema schema, bool FirstTask)
        {
            try
            {
                //exp setparam('IB_SqlDBName', <database name>)
                string val = "setparam('IB_SqlDBName','" + (schema.SchemaLocation == SchemaLocation.Source ? "SourceDB" : "DestinationDB") + "_" + CreateMapperStep.FullBpFlowStep + "_" + schema.SchemaID + "')";
                AddExp.InsertExp(val, "L", FirstTask);
                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                CreateProg.LogicLineEvalStructSet.ExpressionVal = (CreateProg.LastExp);
                CreateProg.LogicLineEvalStructSet.CndisYes = true;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

                //getSqlStmt Task:
                AddExp.InsertExp("GetSqlStmt()", "L", FirstTask);
                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                CreateProg.LogicLineEvalStructSet.ExpressionVal = (CreateProg.LastExp);
                CreateProg.LogicLineEvalStructSet.CndisYes = true;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

                #region MainWriteLog
                //exp
                AddExp.InsertExp("sharedvalget('IBDebugMapper')='true'log", "L", FirstTask);
                //logLine
                AddExp.InsertExp("'MainWriteLog'", "L", FirstTask);
                CreateProg.LogicLineRaiseEventStructSet = new LogicLineRaiseEventStruct();
                CreateProg.LogicLineRaiseEventStructSet.EventExpVal = (CreateProg.LastExp);
                CreateProg.LogicLineRaiseEventStructSet.CndisYes = false;
                // The condition is the expression one below 'MainWriteLog', which is the
                // IBDebugMapper check inserted just before it.
                CreateProg.LogicLineRaiseEventStructSet.ConditionExp = ((CreateProg.LastExp) - 1) + "";
                CreateProg.LogicLineRaiseEvent = new LogicLineRaiseEventLogic(CreateProg.LogicLineRaiseEventStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRaiseEvent);



                AddExp.InsertExp("getparam('IB_SqlStmt')", "L", FirstTask);
                CreateProg.LogicLineRaiseEventArgStructSet = new LogicLineRaiseEventArgStruct();
                CreateProg.LogicLineRaiseEventArgStructSet.ExpressionVal = (CreateProg.LastExp);
                CreateProg.LogicLineRaiseEventArg = new LogicLineRaiseEventArgLogic(CreateProg.LogicLineRaiseEventArgStructSet);
                // Attaches the argument to the event line created just above, so it must follow
                // that line's creation.
                CreateProg.LogicLineRaiseEvent.AddLogicLineEventArg(CreateProg.LogicLineRaiseEventArg);



                #endregion
            }
            catch (Exception e)
            {
                General.lastError = "Error in CreateFirstTask:GetSqlStmt: " + e.Message;
            }
        }
    }
}
