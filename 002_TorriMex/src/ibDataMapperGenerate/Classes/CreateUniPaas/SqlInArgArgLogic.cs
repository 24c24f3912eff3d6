/*
 * Wraps one input argument of an SQL form with an id of 0, and sets Exp only when the struct
 * supplies a nonzero ExpVal. SqlLogic.AddSqlInArg_Arg attaches the wrapped object through
 * SqlInargArgUniPaas.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class SqlInArgArgLogic
    {
        public TaskTypeSQL_FORMINARGArgument SqlInargArgUniPaas;
        #region "utl"
        public SqlInArgArgLogic(SqlInArgArgStruct sqlInArgStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(sqlInArgStructGet);
        }

        private void CreateClass()
        {
            SqlInargArgUniPaas = new TaskTypeSQL_FORMINARGArgument();
            SqlInargArgUniPaas.id = new VAL_INT_TYPE();
            SqlInargArgUniPaas.Exp = new VAL_INT_TYPE();
        }
        private void InitDefault()
        {
            SqlInargArgUniPaas.id.val = 0;
            SqlInargArgUniPaas.id.valSpecified = true;
        }
        private void UpdateData(SqlInArgArgStruct sqlInArgStructGet)
        {
            // An ExpVal of 0 leaves Exp without a value and with valSpecified unset.
            if (sqlInArgStructGet.ExpVal != 0)
            {
                SqlInargArgUniPaas.Exp.val = sqlInArgStructGet.ExpVal;
                SqlInargArgUniPaas.Exp.valSpecified = true;
            }
        }
        #endregion
    }
}
