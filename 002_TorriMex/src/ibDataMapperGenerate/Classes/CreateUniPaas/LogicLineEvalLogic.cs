/*
 * Builds an evaluate logic line from a LogicLineEvalStruct. It allocates Expression, Condition,
 * Modifier and Direction, sets Modifier B and Direction C, then copies the expression and
 * condition from the input, which must come after allocation.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineEvalLogic : LogicLineLogic
    {
        public LogicLinesLogicLineEvaluate ItemField;

        public LogicLineEvalLogic(LogicLineEvalStruct logicLineEvalStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(logicLineEvalStructGet);
        }

        private void CreateClass()
        {
            ItemField = new LogicLinesLogicLineEvaluate();
            LogicLinesLogicLineUniPaas.Item = ItemField;
            ItemField.Expression = new Expression();
            ItemField.Condition = new VAL_EXP_TYPE();
            ItemField.Modifier = new VAL_STRING_TYPE();
            ItemField.Direction = new VAL_STRING_TYPE();

        }

        private void InitDefault()
        {
            ItemField.Modifier.val = "B";
            ItemField.Direction.val = "C";
        }

        private void UpdateData(LogicLineEvalStruct logicLineEvalStructGet)
        {
            // An ExpressionVal of 0 leaves Expression allocated but without a value, and its
            // valSpecified flag untouched.
            if (logicLineEvalStructGet.ExpressionVal != 0)
            {
                ItemField.Expression.val = logicLineEvalStructGet.ExpressionVal;
                ItemField.Expression.valSpecified = true;
            }
            // Only one side of Condition is written: val when CndisYes is true, otherwise Exp.
            if (logicLineEvalStructGet.CndisYes )
                ItemField.Condition.val = logicLineEvalStructGet.ConditionVal ;
            else
                ItemField.Condition.Exp = logicLineEvalStructGet.ConditionExp ;
        }
    }
}
