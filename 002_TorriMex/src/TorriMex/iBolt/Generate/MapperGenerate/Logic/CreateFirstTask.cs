/*
 * Builds the first, top-level task of a generated program from the mapper data and stores it as
 * the program's task. InsertFirstTask creates the task header and gives it the standard logic
 * units through CreateProg.InitGeneralTask. It then writes lines into those units through the
 * shared CreateProg fields: an xmlErr reset, a group of lines per lead schema, and a closing check
 * that copies xmlErr into the system error info. ErrorMsg adds a guarded error sequence that ends
 * in a call with a fixed argument list. Every helper reads CreateProg.LastExp as the expression
 * most recently inserted by AddExp.InsertExp, so each expression is inserted just before the line
 * or argument that uses it.
 */
using System;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    public static class CreateFirstTask
    {
        public static string callTaskCnd = "";
        public static string erorrCnd = "";
        public static string XsdValidate = "";
        /// <summary>
        /// Needs CreateProg.Prog to exist, since the finished task is stored in it at the end. The
        /// order matters: the task is created before InitGeneralTask gives it units, and the units
        /// must exist before any line is added to LogicUnitRS. An exception raised directly here
        /// ends the method and is only recorded in General.lastError. Each helper catches and
        /// records its own exceptions, so a failing helper does not stop the later steps.
        /// </summary>
        public static void InsertFirstTask(Mapper mapper)
        {
            try
            {
                // clear Last fld first task
                CreateProg.LastFldTask = 0;
                FirstTaskPropertyes(mapper.MapperData);
                CreateProg.InitGeneralTask(CreateProg.FirstTask);
                // set err mess with log
                // קריאה לקביעת הודעת שגיאה לפני משימת מספר 1
                SetPrmXmlErrorBefore();
                // With no lead schemas, only the xmlErr reset and the closing check are written.
                foreach (TaskSchema taskSchema in CreateSubSchema.LeadSchemasCollection)
                {
                    CreateProg.taskId++;
                    CreateFirstTask_Variabls.CreateFirstTaskVariabls(taskSchema);
                    CreateFirstTask_BeforeCallTask.CreateLinesBeforeCallTask(taskSchema, mapper);
                    CreateFirstTask_CallTask.CreateLinesCallTask(taskSchema, mapper);
                    CreateFirstTask_AterCallTask.CreateLinesAfterCallTask(taskSchema, mapper);
                }
                SetPrmXmlErrorAfter();
                // Both totals are the field count reached by this task's lines, kept in
                // LastFldTask since its reset at the top.
                CreateProg.LogicUnitRM.SetTotalVars(CreateProg.LastFldTask, CreateProg.LastFldTask);
                // CreateSubStep.InsertSubTask_General restarts LastFld_General from this snapshot
                // for every sub task, so sub tasks number their general fields after those of the
                // first task.
                CreateProg.LastFld_General_FirstTask = CreateProg.LastFld_General;
                CreateProg.Prog.Task = CreateProg.FirstTask;
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:InsertFirstTask: " + ex.Message;
            }
        }

        /// <summary>
        /// Fills a new CreateProg.TaskStructSet and builds CreateProg.FirstTask from it. The name
        /// joins BPID, FlowID and StepID with underscores: for example, 12, 3 and 7 give
        /// 'map_12_3_7'. The same text is used as the public name.
        /// </summary>
        private static void FirstTaskPropertyes(iBMapperData mapperData)
        {
            try
            {
                CreateProg.TaskStructSet = new TaskStruct();
                CreateProg.TaskStructSet.HeaderDescription = "map_" + mapperData.BPID + "_" + mapperData.FlowID + "_" + mapperData.StepID;
                CreateProg.TaskStructSet.HeaderPublicVal = CreateProg.TaskStructSet.HeaderDescription;
                CreateProg.TaskStructSet.IsProgram = true;
                CreateProg.TaskStructSet.HeaderSqlVal = "N";
                var dt = DateTime.Now;
                CreateProg.TaskStructSet.HeaderLastModified_Date = "734128"; // "שינוי אחרון"
                CreateProg.TaskStructSet.HeaderLastModified_Time = dt.TimeOfDay.ToString();
                CreateProg.TaskStructSet.HeaderLastModifiedDate = dt.Day + "//" + dt.Month + "//" + dt.Year;
                CreateProg.TaskStructSet.HeaderLastModifiedTime = dt.TimeOfDay.ToString();
                CreateProg.TaskStructSet.InformationTaskPropertiesTransactionModeVal = "P"; // מצב טרנזאקציה
                CreateProg.TaskStructSet.InformationTaskPropertiesTransactionBeginVal ="T";//אופן פתיחת טרנזאקציה
                CreateProg.TaskStructSet.InformationEndTaskConditionVal = "Y";
                CreateProg.FirstTask = new TaskLogic(CreateProg.TaskStructSet);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:FirstTaskPropertyes: " + ex.Message;
            }
        }

        /// <summary>
        /// Writes the first service-unit lines: an eval line for SetParam('xmlErr',' '), then an
        /// empty remark. This eval line uses the literal condition 'Y' with CndisYes set. The other
        /// eval lines here instead point to a condition expression by number.
        /// </summary>
        private static void SetPrmXmlErrorBefore()
        {
            try
            {
                // init err param set param("xmlErr"," ")
                AddExp.InsertExp("SetParam('xmlErr',' ')", "*", true);
                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp ;
                CreateProg.LogicLineEvalStructSet.CndisYes = true;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);
            }
             catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:SetPrmXmlErrorBefore: " + ex.Message;
            }
        }

        /// <summary>
        /// Adds one eval line that runs SetParam('C.sys.LastErrorInfo',GetParam('xmlErr')) only
        /// when xmlErr is not empty. The condition is found as LastExp - 1, which works only while
        /// the two InsertExp calls stay adjacent and in this order. For example, if the condition
        /// became expression 40 and the copy 41, the line gets condition '40' and expression 41.
        /// </summary>
        private static void SetPrmXmlErrorAfter()
        {
            try
            {
                AddExp.InsertExp("GetParam('xmlErr')<>''", "L", true);
                AddExp.InsertExp("SetParam('C.sys.LastErrorInfo',GetParam('xmlErr'))", "*", true);
                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionExp = string.Format("{0}", (CreateProg.LastExp - 1));
                CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineEvalStructSet.CndisYes = false;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:SetPrmXmlErrorAfter: " + ex.Message;
            }
        }

        /// <summary>
        /// Adds lines that run only when the expression errorCndVal holds. They set Error to
        /// setParamError, set the error description to sysErrorDescription wrapped in MlsTrans, set
        /// the component type, and then call the error task through ProgErrorMsg. The condition's
        /// number is saved once in errorCndExp because LastExp moves on with every later InsertExp,
        /// and all four lines share it. For example, setParamError 3 yields SetParam('Error',3).
        /// </summary>
        public static void ErrorMsg(string errorCndVal, string sysErrorDescription, int setParamError)
        {
            try
            {
                // ERROR CONDITION
                AddExp.InsertExp(errorCndVal,"L", true);
                var errorCndExp = CreateProg.LastExp;

                AddExp.InsertExp("SetParam('Error'," + setParamError + ")", "A", true);

                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionExp = errorCndExp.ToString();
                CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineEvalStructSet.CndisYes = false;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

                AddExp.InsertExp("SetParam ('C.sys.ErrorDescription',MlsTrans ('" + sysErrorDescription + "'))", "A", true);

                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionExp = errorCndExp.ToString();
                CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineEvalStructSet.CndisYes = false;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

                AddExp.InsertExp("SetParam ('C.sys.LastErrorComponentType',11)", "N", true);

                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionExp = errorCndExp.ToString();
                CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineEvalStructSet.CndisYes = false;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

                ProgErrorMsg(errorCndExp);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:ErrorMsg: " + ex.Message;
            }
        }

        /// <summary>
        /// Adds a call line guarded by errorCndExp, then appends its arguments in order. Position
        /// alone ties each value to the called task, so adding, removing or reordering a
        /// ProgArgErrorMsg call shifts every later argument. There are 13 arguments: four current
        /// P_ variables, the number 15, the message text, three skipped, the date, the time, 'txt'
        /// and one more skipped.
        /// </summary>
        private static void ProgErrorMsg(int errorCndExp)
        {
            try
            {
                CreateProg.LogicLineCallTaskStructSet = new LogicLineCallTaskStruct();
                CreateProg.LogicLineCallTaskStructSet.CndisYes = false;
                CreateProg.LogicLineCallTaskStructSet.ConditionExp = errorCndExp.ToString();
                CreateProg.LogicLineCallTaskStructSet.OperationTypeVal = "P";
                CreateProg.LogicLineCallTaskStructSet.IsCalTaskComp = true;
                CreateProg.LogicLineCallTaskStructSet.TaskIdComp = 2;
                CreateProg.LogicLineCallTaskStructSet.TaskIdObj = 17; //MLSW_ERROR
                CreateProg.LogicLineCallTask = new LogicLineCallTaskLogic(CreateProg.LogicLineCallTaskStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineCallTask);

                // Arg1 ===> Str[1]= "P_BPID"
                AddExp.InsertExp("VarCurrN ('P_BPID')", "*", true);
                ProgArgErrorMsg(false);

                // Arg2 ===> Str[1]= "P_FlowID"
                AddExp.InsertExp("VarCurrN ('P_FlowID')", "*", true);
                ProgArgErrorMsg(false);

                // Arg3 ===> Str[1]= "P_FSID"
                AddExp.InsertExp("VarCurrN ('P_FSID')", "*", true);
                ProgArgErrorMsg(false);

                // Arg4 ===> Str[1]= "P_StepID"
                AddExp.InsertExp("VarCurrN ('P_StepID')", "*", true);
                ProgArgErrorMsg(false);

                AddExp.InsertExp("15", "N", true);
                ProgArgErrorMsg(false);

                // The message joins MlsTrans('Error  '), the Error parameter as trimmed text, a
                // colon and the stored error description.
                AddExp.InsertExp("MlsTrans('Error  ')&Trim(Str(GetParam('Error'),'12'))&':'&GetParam ('C.sys.ErrorDescription')", "A", true);
                ProgArgErrorMsg(false);

                ProgArgErrorMsg(true);

                ProgArgErrorMsg(true);

                ProgArgErrorMsg(true);

                // Arg951-Str[0]= "Date()"
                AddExp.InsertExp("date()", "D", true);
                ProgArgErrorMsg(false);

                // Arg952-Str[0]= "mTime()"
                AddExp.InsertExp("mTime()", "T", true);
                ProgArgErrorMsg(false);

                //put Type of Trace
                AddExp.InsertExp("'txt'", "A", true);
                ProgArgErrorMsg(false);

                ProgArgErrorMsg(true);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:ProgErrorMsg: " + ex.Message;
            }
        }

        /// <summary>
        /// Appends one argument to CreateProg.LogicLineCallTask, the call line built most recently,
        /// so it must run after that line exists. With skip false it passes expression LastExp,
        /// which must be the one inserted just before. With skip true it adds a placeholder marked
        /// as skipped, with no expression.
        /// </summary>
        private static void ProgArgErrorMsg(bool skip)
        {
            try
            {
                CreateProg.LogicLineCallTaskArgStructSet = new LogicLineCallTaskArgStruct();
                if (skip)
                {
                    CreateProg.LogicLineCallTaskArgStructSet.IsNotSkip = false;
                }
                else
                {
                CreateProg.LogicLineCallTaskArgStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineCallTaskArgStructSet.IsNotSkip = true;
               }
                CreateProg.LogicLineCallTaskArgStructSet.IsCalTaskParentAndVar = false;
                CreateProg.LogicLineCallTaskArg = new LogicLineCallTaskArgLogic(CreateProg.LogicLineCallTaskArgStructSet);
                CreateProg.LogicLineCallTask.AddLogicLineCallTaskArg(CreateProg.LogicLineCallTaskArg);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:ProgArgErrorMsg: " + ex.Message;
            }
        }

    }
}
