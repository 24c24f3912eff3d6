/*
 * Builds an invoke logic line from a LogicLine_Invoke_Struct and gathers its arguments built by
 * LogicLineInvokeArgLogic. The constructor allocates the Invoke object and its children, then
 * fixes defaults (OperationType B, Lock N, Wait Y, SyncData N, Modifier S, Direction C). It then
 * copies the cabinet name, program name and condition from the input.
 */
using System.Collections.Generic;
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLine_Invoke_Logic : LogicLineLogic
    {
        public Invoke itemField;

        /// <summary>
        /// Each call adds one argument and rebuilds itemField.Arguments from the whole list, so
        /// Arguments stays null until the first call. Adding the same argument twice lists it
        /// twice.
        /// </summary>
        public void add_LogicLine_InvokeArg(LogicLineInvokeArgLogic _logicLine_invokeArg)
        {
            invoke_arg_List_uni.Add(_logicLine_invokeArg.ArgumentsTypeArgumentUniPaas);
            itemField.Arguments = invoke_arg_List_uni.ToArray();
        }

        /// <summary>
        /// Backing list for itemField.Arguments. Changes made to it directly reach the array only
        /// at the next add_LogicLine_InvokeArg call.
        /// </summary>
        public List<Argument> invoke_arg_List_uni = new List<Argument>();


        public LogicLine_Invoke_Logic(LogicLine_Invoke_Struct LogicLine_Invoke_Struct_Get)
        {
            Create_Class();
            Init_Default();
            Update_Data(LogicLine_Invoke_Struct_Get);
        }



        private void Create_Class()
        {
            itemField = new Invoke();
            LogicLinesLogicLineUniPaas.Item = itemField;
            itemField.OperationType = new VAL_STRING_TYPE();
            itemField.TaskID = new TaskID();
            itemField.Lock = new Y_N_EXP_TYPE();
            itemField.Wait = new Y_N_EXP_TYPE();
            itemField.SyncData = new Y_N_EXP_TYPE();
            itemField.CabinetName = new VAL_EXP_TYPE();
            itemField.ProgramName = new VAL_EXP_TYPE();
            itemField.Condition = new VAL_EXP_TYPE();
            itemField.Modifier = new VAL_STRING_TYPE();
            itemField.Direction = new VAL_STRING_TYPE();

        }

        private void Init_Default()
        {
            itemField.OperationType.val = "B";
            itemField.Lock.val = "N";
            itemField.Wait.val = "Y";
            itemField.SyncData.val = "N";
            itemField.Modifier.val = "S";
            itemField.Direction.val = "C";
        }

        private void Update_Data(LogicLine_Invoke_Struct LogicLine_Invoke_Struct_Get)
        {
            // Cabinet and program names are always written as expressions, never as plain values,
            // and are copied without the zero checks other fields get.
            itemField.CabinetName.Exp = LogicLine_Invoke_Struct_Get.CabinetName_Exp;
            itemField.ProgramName.Exp = LogicLine_Invoke_Struct_Get.ProgramName_Exp;
            if (LogicLine_Invoke_Struct_Get.CndisYes)
                itemField.Condition.val = LogicLine_Invoke_Struct_Get.Condition_val;
            else
                itemField.Condition.Exp = LogicLine_Invoke_Struct_Get.Condition_Exp;
        }

    }
}
