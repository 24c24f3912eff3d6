/*
 * Builds a logic line whose item is a LogicLinesLogicLineUpdate holding Variable, WithValue and
 * Condition from the struct. Defaults set Incremental N, ForcedUpdate Y, Modifier B and Direction
 * C.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineUpdtLogic : LogicLineLogic
    {
        public XmlSerializationHowTo.LogicLinesLogicLineUpdate ItemField;

        public LogicLineUpdtLogic(LogicLineUpdtStruct logicLineUpdtStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(logicLineUpdtStructGet);
        }

        private void CreateClass()
        {
            this.ItemField = new XmlSerializationHowTo.LogicLinesLogicLineUpdate();
            this.LogicLinesLogicLineUniPaas.Item = this.ItemField;
            this.ItemField.Variable = new XmlSerializationHowTo.VAL_STRING_TYPE();
            this.ItemField.WithValue = new XmlSerializationHowTo.VAL_INT_TYPE();
            this.ItemField.Incremental = new XmlSerializationHowTo.VAL_STRING_TYPE();
            this.ItemField.ForcedUpdate = new XmlSerializationHowTo.Y_N_EXP_TYPE();
            this.ItemField.Condition = new XmlSerializationHowTo.VAL_EXP_TYPE();
            this.ItemField.Modifier = new XmlSerializationHowTo.VAL_STRING_TYPE();
            this.ItemField.Direction = new XmlSerializationHowTo.VAL_STRING_TYPE();
        }

        private void InitDefault()
        {
            this.ItemField.Incremental.val = "N";
            this.ItemField.ForcedUpdate.val = "Y";
            this.ItemField.Modifier.val = "B";
            this.ItemField.Direction.val = "C";
        }

        /// <summary>
        /// Variable is always copied; WithValue is copied only when nonzero, along with its
        /// Specified flag. CndisYes picks the form of Condition: true copies ConditionVal into val,
        /// and false copies ConditionExp into Exp. Example: with CndisYes false, only Condition.Exp
        /// is set and Condition.val stays unassigned.
        /// </summary>
        private void UpdateData(LogicLineUpdtStruct logicLineUpdtStructGet)
        {
            this.ItemField.Variable.val = logicLineUpdtStructGet.VariableVal;
            if (0 != logicLineUpdtStructGet.WithValueVal)
            {
                this.ItemField.WithValue.val = logicLineUpdtStructGet.WithValueVal;
                this.ItemField.WithValue.valSpecified = true;
            }
            if (logicLineUpdtStructGet.CndisYes)
            {
                this.ItemField.Condition.val = logicLineUpdtStructGet.ConditionVal;
            }
            else
            {
                this.ItemField.Condition.Exp = logicLineUpdtStructGet.ConditionExp;
            }
        }
    }
}
