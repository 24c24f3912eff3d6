/*
 * Wraps one output argument of an SQL form and takes its Variable from the struct;
 * SqlLogic.AddSQLOutArgArg attaches it.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class SqlOutArgArgLogic
    {
        public TaskTypeSQL_FORMOUTARGArgument SqlOutArgArgUniPaas;
        #region "utl"
        public SqlOutArgArgLogic(SqlOutArgArgStruct sqlOutArgStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(sqlOutArgStructGet);
        }

        private void CreateClass()
        {
            SqlOutArgArgUniPaas = new TaskTypeSQL_FORMOUTARGArgument();
        }
        private void InitDefault()
        {
        }
        private void UpdateData(SqlOutArgArgStruct sqlOutArgStructGet)
        {
            // An empty Variable leaves both Variable and VariableSpecified unset, so the argument
            // carries no variable at all.
            if (sqlOutArgStructGet.Variable != "")
            {
                SqlOutArgArgUniPaas.Variable = sqlOutArgStructGet.Variable;
                SqlOutArgArgUniPaas.VariableSpecified = true;
            }        
        }
        #endregion
    }
}
