/*
 * Builds a BLOCK logic line from a LogicLineBlockStruct and hangs it on the inherited
 * LogicLinesLogicLineUniPaas.Item. The constructor runs three steps in a fixed order: allocate the
 * nested value objects, write fixed defaults, then copy the input. The later steps dereference the
 * objects the first step creates, so that order has to hold.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineBlockLogic : LogicLineLogic
    {
        /// <summary>
        /// The BLOCK element this line wraps; the same object is also stored in
        /// LogicLinesLogicLineUniPaas.Item, so edits through either reference reach one instance.
        /// </summary>
        public BLOCK ItemField;

        public LogicLineBlockLogic(LogicLineBlockStruct logicLineBlockStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(logicLineBlockStructGet);
        }

        private void CreateClass()
        {
            ItemField = new BLOCK();
            LogicLinesLogicLineUniPaas.Item = ItemField;
            ItemField.Condition = new VAL_EXP_TYPE();
            ItemField.Modifier = new VAL_STRING_TYPE();
            ItemField.Direction = new VAL_STRING_TYPE();

        }

        private void InitDefault()
        {
            ItemField.EndBlock = 0;
            ItemField.EndBlockSpecified = true;
            ItemField.EndBlockSegment = 0;
            ItemField.EndBlockSegmentSpecified = true;
            ItemField.Modifier.val = "B";
            ItemField.Direction.val = "C";
        }

        private void UpdateData(LogicLineBlockStruct logicLineBlockStructGet)
        {
            // A Type of 0 counts as absent: neither Type nor TypeSpecified is written.
            if (logicLineBlockStructGet.Type != 0)
            {
                ItemField.Type = logicLineBlockStructGet.Type;
                ItemField.TypeSpecified = true;
            }

            if (logicLineBlockStructGet.CndisYes )
                ItemField.Condition.val = logicLineBlockStructGet.ConditionVal ;
            else
                ItemField.Condition.Exp = logicLineBlockStructGet.ConditionExp ;
        }
    }
}
