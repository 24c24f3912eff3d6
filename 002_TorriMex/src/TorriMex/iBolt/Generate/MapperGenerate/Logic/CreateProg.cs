/*
 * Holds the shared static state of one program generation. This covers the program, its first
 * task, the task being built, the logic units that lines go into, the latest object built for each
 * kind of line, and running counters for fields, expressions, I/O entries and forms. Builders
 * create a struct in one of these fields, build its object, and add it to whichever unit the
 * fields point to, so the latest assignment decides where a line lands. Insert_Prog clears objects
 * and counters for a new program, and InitGeneralTask equips a task with its standard units and a
 * form.
 */
using System;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    public static class CreateProg {
    // ---------------------------------------Prog Objs for save and send, change yb CreateProg newProg-------------------------------
    // ----------------------------------------Objs-----------------------------------------
        public static ProgLogic Prog = null;
        /// <summary>
        /// Top-level task; CreateSubStep adds every sub task under it.
        /// </summary>
        public static TaskLogic FirstTask;
        /// <summary>
        /// Task currently being built by CreateSubStep, replaced for each sub task, so callers keep
        /// their own reference when they need it later.
        /// </summary>
        public static TaskLogic Task = null;
        public static TaskStruct TaskStructSet;
    // LogicLineDeclareCTRL
        public static LogicUnitLogic LogicUnitRM;
        public static LogicUnitLogic LogicUnitRS;
        public static LogicUnitLogic LogicUnitTP;
        public static LogicUnitStruct LogicUnitStructSet;
        public static LogicLineDeclareCtrl_D_R_M_Logic LogicLineDeclareCtrl_D_R_M = null;
        public static LogicLineDeclareCtrl_D_R_M_Struct LogicLineDeclareCtrl_D_R_M_StructSet;
        public static FormLogic Form = null;
        public static FormStruct FormStructSet;
        public static FormIfromFldLogic FormIformFld = null;
        public static FormIfromFldStruct FormIformFldStructSet;
        public static FormIfromObjLogic FormIformObj = null;
        public static FormIfromObjStruct FormIformObjStructSet;
    // LogicLineCallTask
        public static LogicLineCallTaskLogic LogicLineCallTask = null;
        public static LogicLineCallTaskStruct LogicLineCallTaskStructSet;
        public static LogicLineCallTaskArgLogic LogicLineCallTaskArg;
        public static LogicLineCallTaskArgStruct LogicLineCallTaskArgStructSet;
    // LogicLineFld_R_M
        public static FldLogic Fld;
        public static FldStruct FldStructSet;
        public static LogicLineFld_RM_Logic LogicLineFld_R_M = null;
        public static LogicLineFld_RM_Struct LogicLineFld_R_M_StructSet;
    //LogicLineRemark
        public static LogicLineRemarkLogic  LogicLineRemark;
        public static LogicLineRemarkStruct LogicLineRemarkStructSet;
    // LogicLineBlock
        public static LogicLineBlockLogic LogicLineBlock;
        public static LogicLineBlockStruct LogicLineBLOCKStructSet;
        public static LogicLineEndBlkLogic LogicLineEndBlock;
    // IO
        public static IoLogic Io = null;
        public static IoStruct IoStructSet;
    // LogicLineRead
        public static LogicLineReadLogic LogicLineRead = null;
        public static LogicLineReadStruct LogicLineReadStructSet;
    //LogicLineWrite
        public static LogicLineWriteLogic LogicLineWrite;
        public static LogicLineWriteStruct LogicLineWriteStructSet;
    // LogicLineUpdt
        public static LogicLineUpdtLogic LogicLineUpdt = null;
        public static LogicLineUpdtStruct LogicLineUpdtStructSet;
    // LogicLineEval
        public static LogicLineEvalLogic LogicLineEval = null;
        public static LogicLineEvalStruct LogicLineEvalStructSet;
    // LogicLineRaiseEvent
        public static LogicLineRaiseEventLogic LogicLineRaiseEvent;
        public static LogicLineRaiseEventStruct LogicLineRaiseEventStructSet;
        public static LogicLineRaiseEventArgLogic LogicLineRaiseEventArg;
        public static LogicLineRaiseEventArgStruct LogicLineRaiseEventArgStructSet;
    // Exp
        public static ExpLogic Exp = null;
        public static ExpStruct ExpStructSet;
    //sql statment 
        public static SqlLogic Sql;
        public static SqlStruct SqlStructSet;
        public static SqlInArgArgLogic SqlInArgArg;
        public static SqlInArgArgStruct SqlInArgArgStructSet;
        public static SqlOutArgArgLogic SqlOutArgArg;
        public static SqlOutArgArgStruct SqlOutArgArgStructSet;
    //DataSource
        public static DataSourceLogic DataSource;
        public static DataSourceStruct DataSourceStruct;
    //others
        public static FieldGnerateInfo FieldGenerateInfo;
        public static SchemaGnerateInfo SchemaGnerateInfo;
        /// <summary>
        /// Incremented once per lead schema in CreateFirstTask.InsertFirstTask.
        /// </summary>
        public static int taskId = 0;
        /// <summary>
        /// LastFld_General is reset for each sub task to LastFld_General_FirstTask, the value saved
        /// when the first task ends.
        /// </summary>
        public static int LastFld_General = 0;
        public static int LastFld_General_FirstTask = 0;
        /// <summary>
        /// Restarts at zero for each task and ends up as that task's variable total.
        /// </summary>
        public static int LastFldTask = 0;
        /// <summary>
        /// Number of the expression most recently inserted; lines and call arguments refer to it
        /// right after an insert. It restarts at zero for each sub task.
        /// </summary>
        public static int LastExp = 0;
        public static int LastIo = 0;
        public static int LastForm = 0;
    // function
        public static void Insert_Prog()
        {
        // prog
            Prog = null;
        // FirstTask
            FirstTask = null;
        // task
            Task = null;
        //LogicLine  CtrlLogicUnitRunMode
            LogicUnitRM = null;
        //LogicLine  CtrlLogicUnitService
            LogicUnitRS = null;
        //LogicLine  CtrlLogicUnitTransactionProperties
            LogicUnitTP= null;
        //LogicLine  LogicLineDeclareCtrl_D_R_M
            LogicLineDeclareCtrl_D_R_M = null;
        //form
            Form = null;
        //form IformFld
            FormIformFld = null;
        //form IformObj
            FormIformObj = null;
        //LogicLineCallTask
            LogicLineCallTask = null;
        //fld
            Fld = null;
        //LogicLineFld_R_M
            LogicLineFld_R_M = null;
        //Remark
            LogicLineRemark = null;
        //IO
            Io = null;
        //LogicLineRead
            LogicLineRead = null;
        //LogicLineWrite
            LogicLineWrite = null;
        //LogicLineUpdt
            LogicLineUpdt = null;
        //LogicLineEval
            LogicLineEval = null;
        // exp
            Exp = null;

            // Counters restart at zero and a new empty program is created. The struct fields and
            // several objects, such as the block, raise-event, SQL and data-source ones, keep
            // their earlier values.
            taskId = 0;
            LastFld_General = 0;
            LastFld_General_FirstTask = 0;
            LastFldTask = 0;
            LastExp = 0;
            LastIo = 0;
            LastForm = 0;
            Prog = new ProgLogic();
        }

        // Init general obj task
        public static void InitGeneralTask(TaskLogic task) {
            // Adds three logic units to the task in this order: run mode, service, then
            // transaction properties. It repoints LogicUnitRM, LogicUnitRS and LogicUnitTP to
            // them, so later lines added through these fields go to this task until the next call.
            // The run-mode unit also gets a declare-control line with dataview source M, and the
            // task gets one form. On an exception the remaining parts are not added, and the
            // message goes to General.lastError.
            try{
                //LogicLine  CtrlLogicUnitRunMode
                CreateProg.LogicUnitStructSet = new LogicUnitStruct();
                CreateProg.LogicUnitStructSet.LevelVal = XmlSerializationHowTo.LevelVal.R;// "R";
                CreateProg.LogicUnitStructSet.TypeVal = "M"; // LogicUnitType M-RunMode, S-Service, P-Property
                CreateProg.LogicUnitStructSet.EngineDirectiveVal = "S"; // LogicUnitEngineDirectives S-Skip, C-Chain, P-Paging
                CreateProg.LogicUnitStructSet.EventEventTypeVal = "S"; // LogicUnitEventEventType S-NotServer, B-Server
                CreateProg.LogicUnitStructSet.EventPublicObjectObj = -1;
                CreateProg.LogicUnitRM = new LogicUnitLogic(CreateProg.LogicUnitStructSet);
                task.AddlogicUnit(CreateProg.LogicUnitRM);

                //LogicLine  ProgramCtrlLogicUnitService
                LogicUnitStructSet = new LogicUnitStruct();
                LogicUnitStructSet.LevelVal = XmlSerializationHowTo.LevelVal.R;// "R";
                LogicUnitStructSet.TypeVal = "S"; // LogicUnitType M-RunMode, S-Service, P-Property
                LogicUnitStructSet.EngineDirectiveVal = "S"; // LogicUnitEngineDirectives S-Skip, C-Chain, P-Paging
                LogicUnitStructSet.EventEventTypeVal = "S"; // LogicUnitEventEventType S-NotServer, B-Server
                LogicUnitStructSet.EventPublicObjectObj = -1;
                CreateProg.LogicUnitRS = new LogicUnitLogic(LogicUnitStructSet);
                task.AddlogicUnit(CreateProg.LogicUnitRS);

                //LogicLine  CtrlLogicUnitTransactionProperties
                LogicUnitStructSet = new LogicUnitStruct();
                LogicUnitStructSet.LevelVal = XmlSerializationHowTo.LevelVal.T;// "T";
                LogicUnitStructSet.TypeVal = "P"; // LogicUnitType M-RunMode, S-Service, P-Property
                LogicUnitStructSet.EngineDirectiveVal = "S"; // LogicUnitEngineDirectives S-Skip, C-Chain, P-Paging
                LogicUnitStructSet.EventEventTypeVal = "S"; // LogicUnitEventEventType S-NotServer, B-Server
                LogicUnitStructSet.EventPublicObjectObj = -1;
                LogicUnitTP = new LogicUnitLogic(LogicUnitStructSet);
                task.AddlogicUnit(LogicUnitTP);

                LogicLineDeclareCtrl_D_R_M_StructSet = new LogicLineDeclareCtrl_D_R_M_Struct();
                LogicLineDeclareCtrl_D_R_M_StructSet.Type = XmlSerializationHowTo.DATAVIEW_SRCType.M;
                LogicLineDeclareCtrl_D_R_M = new LogicLineDeclareCtrl_D_R_M_Logic(LogicLineDeclareCtrl_D_R_M_StructSet);
                CreateProg.LogicUnitRM.AddLogicLinesLogicLine(LogicLineDeclareCtrl_D_R_M);

                //form - insert form model to logic Unit
                FormStructSet = new FormStruct();
                // Increments LastForm and uses the new value as the form's class number. For
                // example, with LastForm at 0, as after a sub-task reset, the form gets 1 and
                // LastForm becomes 1.
                FormStructSet.FormEntryClss =  LastForm=LastForm+1;
                FormStructSet.FormEntryPropertyListModel = "FORM_GUI0";
                FormStructSet.FormEntryPropertyListFormNameValUniCode = "nb + Upd * 2 + Io*2";
                Form = new FormLogic(FormStructSet);
                task.AddForm(Form);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateProg:InitGeneralTask: " + ex.Message;
            }
        }
    }

    /// <summary>
    /// Holds one field's id as a string, the type of CreateProg.FieldGenerateInfo.
    /// </summary>
    public class FieldGnerateInfo
    {
        public string UniPaasFieldId;
    }
    /// <summary>
    /// Holds three id strings for a schema, the type of CreateProg.SchemaGnerateInfo.
    /// </summary>
    public class SchemaGnerateInfo
    {
        public string VarDataUniPaasFieldId;
        public string FlatFileDelimterDataUniPaasFieldId;
        public string FlatFileRecordDelimterDataUniPaasFieldId;
    }
}
