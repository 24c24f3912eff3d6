/*
 * Builds one call-task argument (ArgumentsTypeArgument) from a LogicLineCallTaskArgStruct, ready
 * for LogicLineCallTaskLogic.AddLogicLineCallTaskArg. Which child objects exist depends on the
 * input flags. UpdateData tests the same flags that CreateClass tests, so it only writes into
 * objects that were allocated.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineCallTaskArgLogic
    {
       public  ArgumentsTypeArgument ArgumentsTypeArgumentUniPaas;

        public LogicLineCallTaskArgLogic( LogicLineCallTaskArgStruct logicLineCallTaskArgStructGet )
        {
            CreateClass(logicLineCallTaskArgStructGet );
            InitDefault(logicLineCallTaskArgStructGet );
            UpdateData(logicLineCallTaskArgStructGet );
        }


   

        /// <summary>
        /// Parent exists only when IsCalTaskParentAndVar is set. Var exists only for a non-skipped
        /// argument with a VariableVal other than "", and Expression only for a non-skipped
        /// argument with a non-zero ExpressionVal. Skip is always created; the other children stay
        /// null.
        /// </summary>
        private void CreateClass(LogicLineCallTaskArgStruct logicLineCallTaskArgStructGet )
        {
            ArgumentsTypeArgumentUniPaas = new ArgumentsTypeArgument();
            ArgumentsTypeArgumentUniPaas.id = new VAL_INT_TYPE();
            if (logicLineCallTaskArgStructGet.IsCalTaskParentAndVar)
                ArgumentsTypeArgumentUniPaas.Parent = new VAL_INT_TYPE();

            if (logicLineCallTaskArgStructGet.IsNotSkip)
            {
                if (logicLineCallTaskArgStructGet.VariableVal != "")
                    ArgumentsTypeArgumentUniPaas.Var = new VAL_STRING_TYPE();
                if (logicLineCallTaskArgStructGet.ExpressionVal != 0)
                    ArgumentsTypeArgumentUniPaas.Expression = new Expression();
            }
            ArgumentsTypeArgumentUniPaas.Skip = new Skip();
        }

        private void InitDefault(LogicLineCallTaskArgStruct logicLineCallTaskArgStructGet )
        {

            ArgumentsTypeArgumentUniPaas.id.val =0;
            ArgumentsTypeArgumentUniPaas.id.valSpecified = true;
            // A skipped argument gets Skip Y and a kept one gets N. For example, IsNotSkip false
            // with VariableVal "x" yields Skip Y and no Var object at all.
            if (logicLineCallTaskArgStructGet.IsNotSkip)
                ArgumentsTypeArgumentUniPaas.Skip.val = SkipVal.N;
            else
                ArgumentsTypeArgumentUniPaas.Skip.val = SkipVal.Y;
        }

        private void UpdateData( LogicLineCallTaskArgStruct logicLineCallTaskArgStructGet )
        {
            if (logicLineCallTaskArgStructGet.IsCalTaskParentAndVar)
            {
                // A ParentVal of 0 leaves Parent allocated but its val and valSpecified untouched.
                if (logicLineCallTaskArgStructGet.ParentVal != 0)
                {
                    ArgumentsTypeArgumentUniPaas.Parent.val = logicLineCallTaskArgStructGet.ParentVal;
                    ArgumentsTypeArgumentUniPaas.Parent.valSpecified = true;
                }
            }

            if (logicLineCallTaskArgStructGet.IsNotSkip)
            {
                if (logicLineCallTaskArgStructGet.VariableVal != "")
                    ArgumentsTypeArgumentUniPaas.Var.val = logicLineCallTaskArgStructGet.VariableVal;
            }

            // Like Var, this is guarded by IsNotSkip; with a skipped argument Expression was
            // never allocated.
            if (logicLineCallTaskArgStructGet.IsNotSkip && logicLineCallTaskArgStructGet.ExpressionVal != 0)
            {
                ArgumentsTypeArgumentUniPaas.Expression.val = logicLineCallTaskArgStructGet.ExpressionVal;
                ArgumentsTypeArgumentUniPaas.Expression.valSpecified = true;
            }
        }
    }
}
