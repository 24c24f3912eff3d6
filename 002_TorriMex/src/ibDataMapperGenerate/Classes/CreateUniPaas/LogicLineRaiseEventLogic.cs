/*
 * Builds a raise-event line with event type P from a LogicLineRaiseEventStruct and gathers its
 * arguments. The constructor allocates the RaiseEvent and its children, sets fixed defaults, then
 * copies Event.Exp and Condition from the input. Arguments are attached afterwards through
 * AddLogicLineEventArg.
 */
using System.Collections.Generic;
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineRaiseEventLogic : LogicLineLogic
    {
       public RaiseEvent ItemField;

        /// <summary>
        /// Appends the argument and replaces ItemField.Arguments with a new array of the whole
        /// list. Arguments therefore stays null until the first call, then lists the arguments in
        /// call order, duplicates included.
        /// </summary>
        public void AddLogicLineEventArg(LogicLineRaiseEventArgLogic logicLineEventArg)
        {
            EventArgUniCollection.Add(logicLineEventArg.ArgumentsTypeArgumentUniPaas);
            ItemField.Arguments = EventArgUniCollection.ToArray();
        }

        /// <summary>
        /// Backing list for ItemField.Arguments. Direct changes to it appear in the array only at
        /// the next AddLogicLineEventArg call.
        /// </summary>
        public List<Argument> EventArgUniCollection = new List<Argument>();

        
        public LogicLineRaiseEventLogic( LogicLineRaiseEventStruct logicLineEventStructGet )
        {
            CreateClass();
            InitDefault();
            UpdateData(logicLineEventStructGet);
        }

     

        private void CreateClass()
        {
            ItemField = new RaiseEvent();
            LogicLinesLogicLineUniPaas.Item = ItemField;
            ItemField.Event = new Event();
            ItemField.Event.EventType = new VAL_STRING_TYPE();
            ItemField.Event.Exp = new VAL_INT_TYPE();
            ItemField.Event.PublicObject = new PUBLIC_OBJECT_TYPE();
            ItemField.Wait = new Y_N_EXP_TYPE();
            ItemField.Condition = new VAL_EXP_TYPE();
            ItemField.Modifier = new VAL_STRING_TYPE();
            ItemField.Direction = new VAL_STRING_TYPE();

        }

        private void InitDefault()
        {
            ItemField.Event.EventType.val = "P";
            // Wait is a fixed string here, not taken from the input.
            ItemField.Wait.val = "89";
            ItemField.Modifier.val = "S";
            ItemField.Direction.val = "C";
        }

        private void UpdateData(LogicLineRaiseEventStruct logicLineEventStructGet)
        {
            // An EventExpVal of 0 leaves Event.Exp allocated but without a value.
            if (logicLineEventStructGet.EventExpVal!=0)
            {
                ItemField.Event.Exp.val = logicLineEventStructGet.EventExpVal;
                ItemField.Event.Exp.valSpecified = true;
            }
            if (logicLineEventStructGet.CndisYes)
                ItemField.Condition.val = logicLineEventStructGet.ConditionVal;
            else
                ItemField.Condition.Exp = logicLineEventStructGet.ConditionExp;
        }
    }
    
}
