/*
 * Builds an invoke argument from a LogicLineInvokeArgStruct, for use with
 * LogicLine_Invoke_Logic.add_LogicLine_InvokeArg. The argument is an Argument with id 0, Skip N
 * and a Variable child. Every argument built here is unskipped.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineInvokeArgLogic
    {
        public Argument ArgumentsTypeArgumentUniPaas;

        public LogicLineInvokeArgLogic(LogicLineInvokeArgStruct logicLineInvokeArgStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(logicLineInvokeArgStructGet);
        }

        private void CreateClass()
        {
            ArgumentsTypeArgumentUniPaas = new Argument();
            ArgumentsTypeArgumentUniPaas.id = new VAL_INT_TYPE();
            ArgumentsTypeArgumentUniPaas.Variable = new VAL_INT_TYPE();
            ArgumentsTypeArgumentUniPaas.Skip = new Skip();
        }

        private void InitDefault()
        {
            ArgumentsTypeArgumentUniPaas.id.val = 0;
            ArgumentsTypeArgumentUniPaas.id.valSpecified = true;
            ArgumentsTypeArgumentUniPaas.Skip.val = SkipVal.N;
        }

        private void UpdateData(LogicLineInvokeArgStruct logicLineInvokeArgStructGet)
        {
            // A VariableVal of 0 leaves Variable allocated but with no value.
            // LogicLineRaiseEventArgLogic instead does not allocate Variable at all in that case.
            if (logicLineInvokeArgStructGet.VariableVal != 0)
            {
                ArgumentsTypeArgumentUniPaas.Variable.val = logicLineInvokeArgStructGet.VariableVal;
                ArgumentsTypeArgumentUniPaas.Variable.valSpecified = true;
            }
        }

    }
}
