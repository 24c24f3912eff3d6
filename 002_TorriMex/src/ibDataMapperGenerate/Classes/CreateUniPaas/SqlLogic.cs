/*
 * Builds the SQL form of a task and collects its input and output arguments. The constructor
 * creates the form, uses IsOutArg to decide whether an OUTARG section exists, fixes RESTAB, and
 * copies the DB and statement from the struct. Arguments are added through the two Add methods,
 * and each one rebuilds its section's array from its own list in call order.
 */
using System.Collections.Generic;
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class SqlLogic
    {
        #region Public Var

        public TaskTypeSQL_FORM SqlFromUniPaas;

        public List<TaskTypeSQL_FORMINARGArgument> SqlInArg_ArgUniCollection = new List<TaskTypeSQL_FORMINARGArgument>();
        public List<TaskTypeSQL_FORMOUTARGArgument> SqlOutArg_ArgUniCollection = new List<TaskTypeSQL_FORMOUTARGArgument>();

        #endregion
        public void AddSqlInArg_Arg(SqlInArgArgLogic sqlInArg_Arg)
        {
            SqlInArg_ArgUniCollection.Add(sqlInArg_Arg.SqlInargArgUniPaas);
            SqlFromUniPaas.INARG.Arguments = SqlInArg_ArgUniCollection.ToArray();
        }
        /// <summary>
        /// Precondition: the SqlStruct given to the constructor had IsOutArg set to true. Otherwise
        /// OUTARG is null and this line throws a NullReferenceException.
        /// </summary>
        public void AddSQLOutArgArg(SqlOutArgArgLogic sqlOutArg_Arg)
        {
            SqlOutArg_ArgUniCollection.Add(sqlOutArg_Arg.SqlOutArgArgUniPaas);
            SqlFromUniPaas.OUTARG.Arguments = SqlOutArg_ArgUniCollection.ToArray();
        }
        #region "utl"

        public SqlLogic(SqlStruct sqlStructGet)
        {
            CreateClass(sqlStructGet);
            InitDefault();
            UpdateData(sqlStructGet);
        }

        private void CreateClass(SqlStruct sqlStructGet)
        {
            SqlFromUniPaas = new TaskTypeSQL_FORM();
            #region sqlFrom
            SqlFromUniPaas.SQL_STMT_U = new VAL_STRING_TYPE();
            SqlFromUniPaas.INARG = new TaskTypeSQL_FORMINARG();
            ////OUTARG
            if (sqlStructGet.IsOutArg)
            {
                SqlFromUniPaas.OUTARG = new TaskTypeSQL_FORMOUTARG();
            }
            #endregion sqlFrom
        }
        private void InitDefault()
        {
            //SQL_FORM
            SqlFromUniPaas.RESTAB = "Memory";
        }
        /// <summary>
        /// Public, so the DB and statement text can be replaced later; it leaves OUTARG and both
        /// argument lists untouched.
        /// </summary>
        public void UpdateData(SqlStruct sqlStructGet)
        {
            SqlFromUniPaas.DB = sqlStructGet.Db;
            SqlFromUniPaas.SQL_STMT_U.val = sqlStructGet.SqlStmtUVal;
        }
        #endregion
    }
}
