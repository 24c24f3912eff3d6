/*
 * Builds a call-task logic line from a LogicLineCallTaskStruct and collects its arguments. The
 * constructor allocates every child object, fills fixed defaults (Lock N, Wait Y, SyncData N,
 * Modifier S, Direction C), then copies the input. Arguments are added afterwards one at a time
 * through AddLogicLineCallTaskArg, which relies on ItemField.Arguments having been created by
 * CreateClass.
 */
using System.Collections.Generic;
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineCallTaskLogic : LogicLineLogic
    {
       public LogicLinesLogicLineCallTask ItemField;

        /// <summary>
        /// Appends the argument's ArgumentsTypeArgumentUniPaas and rebuilds Arguments.Argument from
        /// the whole list, so after three calls the array holds those three in call order. No
        /// duplicate check is made: adding the same argument twice lists it twice.
        /// </summary>
        public void AddLogicLineCallTaskArg(LogicLineCallTaskArgLogic logicLineCallTaskArg)
        {
            CalltaskArgUniCollection.Add(logicLineCallTaskArg.ArgumentsTypeArgumentUniPaas);
            ItemField.Arguments.Argument = CalltaskArgUniCollection.ToArray();
        }

        /// <summary>
        /// Backing list for Arguments.Argument. Changes made to it directly show up in the array
        /// only at the next AddLogicLineCallTaskArg call.
        /// </summary>
        public List<ArgumentsTypeArgument> CalltaskArgUniCollection = new List<ArgumentsTypeArgument>();

        
        public LogicLineCallTaskLogic( LogicLineCallTaskStruct logicLineCallTaskStructGet )
        {
            CreateClass();
            InitDefault(logicLineCallTaskStructGet);
            UpdateData(logicLineCallTaskStructGet);
        }

     

        private void CreateClass()
        {
            ItemField = new LogicLinesLogicLineCallTask();
            LogicLinesLogicLineUniPaas.Item = ItemField;
            ItemField.OperationType = new VAL_STRING_TYPE();
            ItemField.TaskID = new TaskID();
            ItemField.Lock = new Y_N_EXP_TYPE();
            ItemField.Arguments = new ArgumentsType();
            ItemField.Wait = new Y_N_EXP_TYPE();
            ItemField.SyncData = new Y_N_EXP_TYPE();
            ItemField.Condition = new VAL_EXP_TYPE();
            ItemField.Modifier = new VAL_STRING_TYPE();
            ItemField.Direction = new VAL_STRING_TYPE();

        }

        private void InitDefault(LogicLineCallTaskStruct logicLineCallTaskStructGet )
        {
            // When the task is not referenced by component, comp is fixed at -1; otherwise
            // UpdateData supplies it.
            if (!logicLineCallTaskStructGet.IsCalTaskComp)
            {
                ItemField.TaskID.comp = -1;
                ItemField.TaskID.compSpecified = true;
            }
            ItemField.Lock.val = "N";
            ItemField.Wait.val = "Y";
            ItemField.SyncData.val = "N";
            ItemField.Modifier.val = "S";
            ItemField.Direction.val = "C";
        }

        private void UpdateData( LogicLineCallTaskStruct logicLineCallTaskStructGet )
        {
            ItemField.OperationType.val = logicLineCallTaskStructGet.OperationTypeVal;

            // With IsCalTaskComp set but TaskIdComp 0, comp is left unset rather than -1, because
            // InitDefault skipped it.
            if (logicLineCallTaskStructGet.IsCalTaskComp && logicLineCallTaskStructGet.TaskIdComp != 0)
            {
                ItemField.TaskID.comp = logicLineCallTaskStructGet.TaskIdComp;
                ItemField.TaskID.compSpecified = true;
            }

            // A TaskIdObj of 0 leaves obj and objSpecified untouched.
            if (logicLineCallTaskStructGet.TaskIdObj != 0)
            {
                ItemField.TaskID.obj = logicLineCallTaskStructGet.TaskIdObj;
                ItemField.TaskID.objSpecified = true;
            }

            if (logicLineCallTaskStructGet.CndisYes )
                ItemField.Condition.val = logicLineCallTaskStructGet.ConditionVal ;
            else
                ItemField.Condition.Exp = logicLineCallTaskStructGet.ConditionExp ;
        }

    }
    
}
