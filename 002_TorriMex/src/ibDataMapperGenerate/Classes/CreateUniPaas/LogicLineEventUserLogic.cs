/*
 * Builds a raise-event line with event type U from a LogicLineEventUserStruct, placing a
 * RaiseEvent object in the inherited LogicLinesLogicLineUniPaas.Item. Defaults go in first
 * (PublicObject.comp -1, Modifier B, Direction C), and UpdateData then fills Wait,
 * PublicObject.obj and Condition from the input. Unlike LogicLineRaiseEventLogic, it creates no
 * Event.Exp and has no way to add arguments.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineEventUserLogic : LogicLineLogic
    {
        public RaiseEvent itemField;

        public LogicLineEventUserLogic(LogicLineEventUserStruct logicLineEventUserStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(logicLineEventUserStructGet);
        }

        private void CreateClass()
        {
            itemField = new RaiseEvent();
            LogicLinesLogicLineUniPaas.Item = itemField;
            itemField.Event = new Event();
            itemField.Event.EventType = new VAL_STRING_TYPE();
            itemField.Event.PublicObject = new PUBLIC_OBJECT_TYPE();
            itemField.Wait = new Y_N_EXP_TYPE();
            itemField.Condition = new VAL_EXP_TYPE();
            itemField.Modifier = new VAL_STRING_TYPE();
            itemField.Direction = new VAL_STRING_TYPE();

        }

        private void InitDefault()
        {
            itemField.Event.EventType.val = "U";
            itemField.Event.PublicObject.comp = -1;
            itemField.Event.PublicObject.compSpecified = true;
            itemField.Modifier.val = "B";
            itemField.Direction.val = "C";
        }


        private void UpdateData(LogicLineEventUserStruct logicLineEventUserStructGet)
        {
            // Wait has no default of its own and is copied exactly as WaitVal holds it.
            itemField.Wait.val = logicLineEventUserStructGet.WaitVal;

            // An object number of 0 leaves obj unset, while comp stays at -1 from InitDefault.
            if (logicLineEventUserStructGet.EventPublicObjectObj!=0)
            {
                itemField.Event.PublicObject.obj = logicLineEventUserStructGet.EventPublicObjectObj;
                itemField.Event.PublicObject.objSpecified = true;
            }

            if (logicLineEventUserStructGet.CndisYes)
                itemField.Condition.val = logicLineEventUserStructGet.ConditionVal;
            else
                itemField.Condition.Exp = logicLineEventUserStructGet.ConditionExp;
        }

    }
}
