/*
 * Builds a raise-event argument from a LogicLineRaiseEventArgStruct for
 * LogicLineRaiseEventLogic.AddLogicLineEventArg. Variable and Expression are allocated only when
 * their input value is non-zero. UpdateData repeats exactly those tests, so it never writes
 * through a child that CreateClass left null.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineRaiseEventArgLogic
    {
       public  Argument  ArgumentsTypeArgumentUniPaas;

        public LogicLineRaiseEventArgLogic( LogicLineRaiseEventArgStruct logicLineEventArgStructGet )
        {
            CreateClass(logicLineEventArgStructGet );
            InitDefault();
            UpdateData(logicLineEventArgStructGet );
        }

   
        /// <summary>
        /// For example, VariableVal 5 with ExpressionVal 0 gives an argument with id 0, Skip N,
        /// Variable 5 and a null Expression.
        /// </summary>
        private void CreateClass(LogicLineRaiseEventArgStruct logicLineEventArgStructGet )
        {
            ArgumentsTypeArgumentUniPaas = new Argument ();
            ArgumentsTypeArgumentUniPaas.id = new VAL_INT_TYPE();
            if (logicLineEventArgStructGet.VariableVal!=0)
            {
                ArgumentsTypeArgumentUniPaas.Variable = new VAL_INT_TYPE();
            }
            if (logicLineEventArgStructGet.ExpressionVal !=0)
            {
                ArgumentsTypeArgumentUniPaas.Expression = new Expression();
            }
            ArgumentsTypeArgumentUniPaas.Skip = new Skip();
        }

        private void InitDefault()
        {

            ArgumentsTypeArgumentUniPaas.id.val =0;
            ArgumentsTypeArgumentUniPaas.id.valSpecified = true;
            // There is no skip input here, unlike the call-task argument: every argument is marked
            // N.
            ArgumentsTypeArgumentUniPaas.Skip.val = SkipVal.N;
        }

        private void UpdateData( LogicLineRaiseEventArgStruct logicLineEventArgStructGet )
        {
            if (logicLineEventArgStructGet.VariableVal != 0)
            {
                ArgumentsTypeArgumentUniPaas.Variable.val = logicLineEventArgStructGet.VariableVal;
                ArgumentsTypeArgumentUniPaas.Variable.valSpecified = true;
            }

            if (logicLineEventArgStructGet.ExpressionVal!=0)
            {
                ArgumentsTypeArgumentUniPaas.Expression.val = logicLineEventArgStructGet.ExpressionVal;
                ArgumentsTypeArgumentUniPaas.Expression.valSpecified = true;
            }
        }
    }
}
