/*
 * Builds one task object and the parts attached to it: resource DB entries, columns, IO, an SQL
 * form, logic units, forms, expressions, events and nested tasks. Each Add method appends to its
 * own list and reassigns the matching array on TaskUniPaas, so every array reflects all additions
 * so far, in call order. The TaskStruct constructor creates the nested object tree and then
 * applies defaults and struct values. The parameterless constructor only creates the tree, and
 * UpdateObj applies the values later without discarding anything already added. A finished task is
 * attached through AddTask on a parent or through ProgLogic.Task.
 */
using System.Collections.Generic;
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class TaskLogic
    {
        #region Public Var
        public TaskType TaskUniPaas;

        public List<TaskType> SubTaskUniPaasCollection = new List<TaskType>();

        /// <summary>
        /// Each list below backs one array on TaskUniPaas and is copied into it only by the
        /// matching Add method; editing a list directly leaves that array stale.
        /// </summary>
        public List<DB> DbUniCollection = new List<DB>();
        public List<ColumnType> FldUniCollection = new List<ColumnType>();
        public List<IO> IoUniCollection = new List<IO>();
        public List<LogicUnit> logicUnitUniCollection = new List<LogicUnit>();
        public List<TaskForms> formUniCollection = new List<TaskForms>();
        public List<Expression> ExpUniCollection = new List<Expression>();
        public List<EVNT> EventUniCollection = new List<EVNT>();

        public List<TaskType> TaskUniCollection = new List<TaskType>();

        #endregion

        #region "Fun"
        /// <summary>
        /// Appends the DB entry and rebuilds Resource.DB, so after two calls Resource.DB holds two
        /// entries. Resource exists only because CreateClass created it.
        /// </summary>
        public void AddCtrlD(DeclareCtrl_D_Logic db)
        {
            DbUniCollection.Add(db.DbUniPaas);
            TaskUniPaas.Resource.DB = DbUniCollection.ToArray();
        }

        /// <summary>
        /// Same pattern for Resource.Columns: the array lists the columns in the order of the
        /// calls.
        /// </summary>
        public void AddFld(FldLogic fld)
        {
            FldUniCollection.Add(fld.ColumnTypeUniPaas);
            TaskUniPaas.Resource.Columns = FldUniCollection.ToArray();
        }

        /// <summary>
        /// Same pattern for Resource.IO.
        /// </summary>
        public void AddIo(IoLogic io)
        {
            IoUniCollection.Add(io.IoUniPaas);
            TaskUniPaas.Resource.IO = IoUniCollection.ToArray();
        }

        #region Pro

        private SqlLogic localSql;

        /// <summary>
        /// Setting the SQL form also assigns its SqlFromUniPaas to TaskUniPaas.SQL_FORM, and a
        /// later assignment replaces that form. Assigning null throws, because the setter reads
        /// SqlFromUniPaas from the new value.
        /// </summary>
        public SqlLogic Sql
        {
            get { return localSql; }
            set
            {
                localSql = value;
                TaskUniPaas.SQL_FORM = Sql.SqlFromUniPaas;
            }
        }
        #endregion Pro
        /// <summary>
        /// Logic units go into TaskUniPaas.TaskLogic in call order.
        /// </summary>
        public void AddlogicUnit(LogicUnitLogic logicUnit)
        {
            logicUnitUniCollection.Add(logicUnit.LogicUnitUniPaas);
            TaskUniPaas.TaskLogic = logicUnitUniCollection.ToArray();
        }
        /// <summary>
        /// Shares formUniCollection with AddFormMerge, so plain and merged forms end up in one
        /// TaskForms array in the order both methods are called. For example, AddForm,
        /// AddFormMerge, AddForm gives three entries in that order.
        /// </summary>
        public void AddForm(FormLogic form)
        {
            formUniCollection.Add(form.FormsUniPaas);
            TaskUniPaas.TaskForms = formUniCollection.ToArray();
        }

        public void AddFormMerge(FormMergeLogic formMerge)
        {
            formUniCollection.Add(formMerge.FormsUniPaas);
            TaskUniPaas.TaskForms = formUniCollection.ToArray();
        }
        /// <summary>
        /// An expression's position in the Expressions array follows the order of the calls.
        /// </summary>
        public void AddExp(ExpLogic exp)
        {
            ExpUniCollection.Add(exp.ExpressionUniPaas);
            TaskUniPaas.Expressions = ExpUniCollection.ToArray();
        }
        /// <summary>
        /// Events are rebuilt into EVNT the same way.
        /// </summary>
        public void AddEvent(EventLogic evnt)
        {
            EventUniCollection.Add(evnt.EventUniPaas);
            TaskUniPaas.EVNT = EventUniCollection.ToArray();
        }

        /// <summary>
        /// Adds the child's TaskUniPaas to TaskUniCollection and rebuilds the nested Task array
        /// from that list.
        /// </summary>
        public void AddTask(TaskLogic task)
        {
            TaskUniCollection.Add(task.TaskUniPaas);
            TaskUniPaas.Task = TaskUniCollection.ToArray();
        }
        #endregion

        #region "utl"
        /// <summary>
        /// Creates the object tree only: until UpdateObj runs, every wrapper exists but none of
        /// them holds a value.
        /// </summary>
        public TaskLogic()
        {
            CreateClass();
        }

        public TaskLogic(TaskStruct taskStructGet)
        {
            CreateClass();
            InitDefault(taskStructGet);
            UpdateData(taskStructGet);
        }

        /// <summary>
        /// Reapplies defaults and struct values to the existing tree without recreating it, so
        /// attached columns, forms, child tasks and the SQL form stay in place. Conditional fields
        /// such as Key.Column, DB.obj and Header.Public keep their earlier value when the new
        /// struct fails the condition.
        /// </summary>
        public void UpdateObj(TaskStruct taskStructGet)
        {
            InitDefault(taskStructGet);
            UpdateData(taskStructGet);

        }

        /// <summary>
        /// Creates every nested wrapper that InitDefault and UpdateData write into; both
        /// constructors run this first, and a missing wrapper would make those steps throw a
        /// NullReferenceException.
        /// </summary>
        private void CreateClass()
        {
            TaskUniPaas = new TaskType();
            TaskUniPaas.Header = new ProgramHeaderType();
            TaskUniPaas.Header.Public = new VAL_EXP_TYPE();
            TaskUniPaas.Header.ExecutionRight = new PUBLIC_OBJECT_TYPE();
            TaskUniPaas.Header.Resident = new Y_N_EXP_TYPE();
            TaskUniPaas.Header.SQL = new Y_N_EXP_TYPE();
            TaskUniPaas.Header.ReturnValue = new ReturnValue();
            TaskUniPaas.Header.ReturnValue.ParametersAttributes = new ReturnValueParametersAttributes();
            TaskUniPaas.Header.SqlWhereExist = new Y_N_EXP_TYPE();
            TaskUniPaas.Header.TaskType = new VAL_EXP_TYPE();
            TaskUniPaas.Header.External = new Y_N_EXP_TYPE();
            TaskUniPaas.Header.LastModified = new ProgramHeaderTypeLastModified();
            TaskUniPaas.Resource = new TaskTypeResource();
            TaskUniPaas.Information = new TaskTypeInformation();
            TaskUniPaas.Information.Key = new TaskTypeInformationKey();
            TaskUniPaas.Information.Key.Column = new ColumnType();
            TaskUniPaas.Information.Key.Mode = new VAL_STRING_TYPE();
            TaskUniPaas.Information.DB = new DB();
            TaskUniPaas.Information.Sort = new TaskTypeInformationSort();
            TaskUniPaas.Information.Sort.CLS = new VAL_STRING_TYPE();
            TaskUniPaas.Information.ForceRecordDelete = new TaskTypeInformationForceRecordDelete();
            TaskUniPaas.Information.EndTaskCondition = new VAL_EXP_TYPE();
            TaskUniPaas.Information.EvaluateEndCondition = new VAL_STRING_TYPE();
            TaskUniPaas.Information.InitialMode = new VAL_EXP_TYPE();
            TaskUniPaas.Information.Locate = new Locate();
            TaskUniPaas.Information.Range = new Range();
            TaskUniPaas.Information.VarRange = new TaskTypeInformationVarRange();
            TaskUniPaas.Information.TaskProperties = new TaskTypeInformationTaskProperties();
            TaskUniPaas.Information.TaskProperties.SelectionTable = new VAL_EXP_TYPE();
            TaskUniPaas.Information.TaskProperties.ConfirmUpdate = new TaskTypeInformationTaskPropertiesConfirmUpdate();
            TaskUniPaas.Information.TaskProperties.ConfirmCancel = new VAL_EXP_TYPE();
            TaskUniPaas.Information.TaskProperties.ErrorStrategy = new VAL_STRING_TYPE();
            TaskUniPaas.Information.TaskProperties.LockingStrategy = new VAL_STRING_TYPE();
            TaskUniPaas.Information.TaskProperties.CacheStrategy = new VAL_STRING_TYPE();
            TaskUniPaas.Information.TaskProperties.ForceRecordSuffix = new VAL_EXP_TYPE();
            TaskUniPaas.Information.TaskProperties.TransactionMode = new VAL_STRING_TYPE();
            TaskUniPaas.Information.TaskProperties.TransactionBegin = new VAL_STRING_TYPE();
            TaskUniPaas.Information.TaskProperties.PreloadView = new VAL_STRING_TYPE();
            TaskUniPaas.Information.TaskProperties.KeepCreatedContext = new Y_N_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN = new TaskTypeInformationSIDE_WIN();
            TaskUniPaas.Information.SIDE_WIN.AllowOptions = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowQuery = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowModify = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowCreate = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowDelete = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowLocate = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowRange = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowIndexChange = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowSorting = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowIOFiles = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.RecordCycle = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowEvents = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowIndexOptimization = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowLocationInQuery = new VAL_EXP_TYPE();
            TaskUniPaas.Information.SIDE_WIN.AllowPrintingData = new VAL_EXP_TYPE();
            TaskUniPaas.Information.WIN = new TaskTypeInformationWIN();
            TaskUniPaas.Information.WIN.OpenTaskWindow = new VAL_EXP_TYPE();
            TaskUniPaas.Information.WIN.CloseTaskWindow = new VAL_EXP_TYPE();
            TaskUniPaas.Information.WIN.ForegroundWindow = new VAL_EXP_TYPE();
            TaskUniPaas.Information.WIN.FlipFld = new VAL_EXP_TYPE();
            TaskUniPaas.Information.WIN.RefreshTaskWindow = new TaskTypeInformationWINRefreshTaskWindow();
            TaskUniPaas.Information.BOX = new TaskTypeInformationBOX();
            TaskUniPaas.Information.BOX.Direction = new VAL_STRING_TYPE();

        }
        /// <summary>
        /// Sets fixed values for the header, information and window sections; only ErrorStrategy
        /// and LockingStrategy depend on the struct.
        /// </summary>
        private void InitDefault(TaskStruct taskStruct_Get)
        {
            TaskUniPaas.MainProgram = TaskTypeMainProgram.N;
            TaskUniPaas.Header.Resident.val = "N";
            TaskUniPaas.Header.SqlWhereExist.val = "N";
            TaskUniPaas.Header.TaskType.val = "B";
            TaskUniPaas.Header.External.val = "Y";
            TaskUniPaas.Information.Key.Mode.val = "N";
            TaskUniPaas.Information.Sort.CLS.val = "A";
            TaskUniPaas.Information.ForceRecordDelete.DEL = "N";
            TaskUniPaas.Information.EvaluateEndCondition.val = "A";
            TaskUniPaas.Information.InitialMode.val = "M";
            TaskUniPaas.Information.Locate.Direction = "A";
            TaskUniPaas.Information.Range.Direction = "A";
            TaskUniPaas.Information.TaskProperties.SelectionTable.val = "N";
            TaskUniPaas.Information.TaskProperties.ConfirmUpdate.CNFU = "N";
            TaskUniPaas.Information.TaskProperties.ConfirmCancel.val = "N";
            TaskUniPaas.Information.TaskProperties.CacheStrategy.val = "T";
            TaskUniPaas.Information.TaskProperties.ForceRecordSuffix.val = "N";
            TaskUniPaas.Information.TaskProperties.PreloadView.val = "N";
            TaskUniPaas.Information.TaskProperties.KeepCreatedContext.val = "N";
            TaskUniPaas.Information.SIDE_WIN.AllowOptions.val = "N";
            TaskUniPaas.Information.SIDE_WIN.AllowQuery.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowModify.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowCreate.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowDelete.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowLocate.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowRange.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowIndexChange.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowSorting.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowIOFiles.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.RecordCycle.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowEvents.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowIndexOptimization.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowLocationInQuery.val = "Y";
            TaskUniPaas.Information.SIDE_WIN.AllowPrintingData.val = "N";
            TaskUniPaas.Information.WIN.OpenTaskWindow.val = "N";
            TaskUniPaas.Information.WIN.CloseTaskWindow.val = "Y";
            TaskUniPaas.Information.WIN.ForegroundWindow.val = "Y";
            TaskUniPaas.Information.WIN.FlipFld.val = "N";
            TaskUniPaas.Information.WIN.RefreshTaskWindow.ReturnValue = "N";
            TaskUniPaas.Information.BOX.Direction.val = "V";

            //on Run time
            if (taskStruct_Get.ErrorExit)
            {
                // Chosen by ErrorExit: true gives "A" here, and false gives "R" below.
                TaskUniPaas.Information.TaskProperties.ErrorStrategy.val = "A";
            }
            else
            {
                TaskUniPaas.Information.TaskProperties.ErrorStrategy.val = "R";
            }
            if (taskStruct_Get.Locking)
            {
                // Chosen by Locking: true gives "I" here, and false gives "M" below.
                TaskUniPaas.Information.TaskProperties.LockingStrategy.val = "I";
            }
            else
            {
                TaskUniPaas.Information.TaskProperties.LockingStrategy.val = "M";
            }
        }
        private void UpdateData(TaskStruct taskStructGet)
        {
            TaskUniPaas.Header.Description = taskStructGet.HeaderDescription;
            if (taskStructGet.IsProgram)
            {
                // Public is set only for programs; for other tasks it keeps whatever it held,
                // which after a fresh CreateClass is no value.
                TaskUniPaas.Header.Public.val = taskStructGet.HeaderPublicVal;
            }
            TaskUniPaas.Header.SQL.val = taskStructGet.HeaderSqlVal;
            TaskUniPaas.Header.LastModified._date = taskStructGet.HeaderLastModified_Date;
            TaskUniPaas.Header.LastModified._time = taskStructGet.HeaderLastModified_Time;
            TaskUniPaas.Header.LastModified.date = taskStructGet.HeaderLastModifiedDate;
            TaskUniPaas.Header.LastModified.time = taskStructGet.HeaderLastModifiedTime;
            // Both conditions are needed. If IsMainTblHaveIndex is true but
            // InformationKeyColumnVal is 0, Key.Column gets no val and valSpecified stays false,
            // or keeps an earlier value after UpdateObj.
            if (taskStructGet.IsMainTblHaveIndex && taskStructGet.InformationKeyColumnVal != 0)
            {
                TaskUniPaas.Information.Key.Column.val = taskStructGet.InformationKeyColumnVal;
                TaskUniPaas.Information.Key.Column.valSpecified = true;
            }
            // Same rule for the main data source: a nonzero InformationDbObj is written only when
            // IsMainTblSource is true, and objSpecified then marks it as set.
            if (taskStructGet.IsMainTblSource && taskStructGet.InformationDbObj != 0)
            {
                TaskUniPaas.Information.DB.obj = taskStructGet.InformationDbObj;
                TaskUniPaas.Information.DB.objSpecified = true;
            }
            // The end condition is either an expression reference or a direct value. The other
            // member is not cleared, so if UpdateObj switches modes, the earlier member remains
            // set.
            if (taskStructGet.IsEndExp)
            {
                TaskUniPaas.Information.EndTaskCondition.Exp = taskStructGet.InformationEndTaskConditionExp;
            }
            else
            {
                TaskUniPaas.Information.EndTaskCondition.val = taskStructGet.InformationEndTaskConditionVal;               
            }
            // Transaction mode and transaction begin are copied without any condition.
            TaskUniPaas.Information.TaskProperties.TransactionMode.val = taskStructGet.InformationTaskPropertiesTransactionModeVal;
            TaskUniPaas.Information.TaskProperties.TransactionBegin.val = taskStructGet.InformationTaskPropertiesTransactionBeginVal;
        }
        #endregion"utl"
    }
}
