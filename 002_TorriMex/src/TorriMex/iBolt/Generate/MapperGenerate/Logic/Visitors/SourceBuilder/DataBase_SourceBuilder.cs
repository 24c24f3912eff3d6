/*
 * Turns a database schema's SQL statement into a SQL step of the generated program, with the
 * static CreateProg holder as shared state. InsertDataBaseSourceBuilder creates a fresh SqlStruct
 * and SqlLogic, flattens and quote-escapes the statement, then runs InitWhere, SqlInArg, SqlWhere
 * and SqlOutArg in that order before storing the placeholder list and attaching the SQL to
 * CreateProg.Task. The statement is cut at its WHERE clause; each comma-separated piece before it,
 * and then the WHERE clause, becomes an input-argument expression, and each database field of the
 * schema becomes an output argument. Each method catches its own exceptions and only records the
 * message in General.lastError.
 */
using System;
using TorriMex.iBolt.Generate.MapperGenerate.Logic;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using ibDataMapperGenerate.Classes.CreateUniPaas;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.SourceBuilder
{
    class DataBase_SourceBuilder
    {
        public static void InsertDataBaseSourceBuilder(TorriMex.iBolt.MapperNS.Schemas.DataBaseNS.DataBase schema)
        {
            try
            {
                string sqlStatement;
                string[] sqlStatementField = null;
                string @where = "";
                string selectStatement = "";
                string tempSelectStatement = "";
                // The SqlStruct and SqlLogic must exist before the helpers run, because they add
                // their arguments through CreateProg.Sql.
                CreateProg.SqlStructSet = new SqlStruct();
                CreateProg.SqlStructSet.Db = "SourceDB_" + CreateMapperStep.FullBpFlowStep;
                CreateProg.SqlStructSet.IsOutArg = true;
                CreateProg.Sql = new SqlLogic(CreateProg.SqlStructSet);
                schema.databaseData.SQLStatement.setRuntimeExpression(General.DataProvider);
                sqlStatement = schema.databaseData.SQLStatement.RuntimeExpression;
                // Single quotes are doubled because every piece is later wrapped in a quoted
                // Translatenr('...') literal; line breaks become spaces so the " WHERE " search
                // and the comma split see one line.
                sqlStatement = sqlStatement.Replace("'", "''");
                sqlStatement = sqlStatement.Replace('\r', ' ');
                sqlStatement = sqlStatement.Replace('\n', ' ');
                InitWhere(ref sqlStatement, ref @where);
                SqlInArg(ref sqlStatement, ref sqlStatementField, ref selectStatement, ref tempSelectStatement);
                SqlWhere(ref @where, sqlStatementField, ref selectStatement, ref tempSelectStatement);
                SqlOutArg(schema);
                CreateProg.SqlStructSet.SqlStmtUVal = tempSelectStatement;
                CreateProg.Sql.UpdateData(CreateProg.SqlStructSet);
                CreateProg.Task.Sql = CreateProg.Sql;
            }
            catch (Exception error)
            {
                // Exceptions are not rethrown, so a failure leaves CreateProg partly filled and
                // the caller carries on; a later error overwrites this message.
                General.lastError = "Error in  DataBase_SourceBuilder:Insert DataBaseSourceBuilder: " + error.Message;
            }
        }

        private static void InitWhere(ref string sqlStatement, ref string @where)
        {
            try
            {
                // The search is case-insensitive, but a match at position 0 counts as no WHERE
                // clause.
                if (sqlStatement.ToUpper().IndexOf(" WHERE ") > 0)
                {
                    // Every occurrence of the matched text, e.g. " where ", is rewritten to "
                    // WHERE " so the case-sensitive IndexOf calls below find it. Example: "a, b
                    // where x=1" leaves sqlStatement "a, b" and @where " WHERE x=1".
                    sqlStatement = sqlStatement.Replace(sqlStatement.Substring(sqlStatement.ToUpper().IndexOf(" WHERE "), 7),
                        " WHERE ");
                    @where = sqlStatement.Substring(sqlStatement.IndexOf(" WHERE "));
                    sqlStatement = sqlStatement.Substring(0, sqlStatement.IndexOf(" WHERE "));
                }
                else
                {
                    // Null, not an empty string, is what tells SqlWhere to add no WHERE argument.
                    @where = null;
                }
            }
            catch (Exception error)
            {
                General.lastError = "Error in  DataBase_SourceBuilder:InitWhere: " + error.Message;
            }
        }

        private static void SqlInArg(ref string sqlStatement, ref string[] sqlStatementField, ref string selectStatement, ref string tempSelectStatement)
        {
            try
            {
                string temp = "";
                // Splitting an empty statement still gives one empty element, so at least one
                // input argument and placeholder are always added.
                sqlStatementField = sqlStatement.Split(',');
                for (int i = 0; i < sqlStatementField.Length; i++)
                {
                    temp = "Translatenr('" + sqlStatementField[i] + "')";
                    AddExp.InsertExp(temp, "A", false);
                    selectStatement = (selectStatement + selectStatement != "") ? "&',' & " : (temp ?? "");
                    // Placeholders are 1-based and follow the order the input arguments are added;
                    // two pieces build " ,:1 ,:2".
                    tempSelectStatement += " ,:" + (i + 1);
                    CreateProg.SqlInArgArgStructSet = new SqlInArgArgStruct();
                    // The expression is taken from CreateProg.LastExp right after InsertExp, so
                    // these steps must stay in this order.
                    CreateProg.SqlInArgArgStructSet.ExpVal = CreateProg.LastExp;
                    CreateProg.SqlInArgArg = new SqlInArgArgLogic(CreateProg.SqlInArgArgStructSet);
                    CreateProg.Sql.AddSqlInArg_Arg(CreateProg.SqlInArgArg);
                }
                // Removes the leading space and comma: " ,:1 ,:2" becomes ":1 ,:2".
                tempSelectStatement = tempSelectStatement.TrimStart().Substring(1);
            }
            catch (Exception error)
            {
                General.lastError = "Error in  DataBase_SourceBuilder:SqlInArg: " + error.Message;
            }
        }

        private static void SqlWhere(ref string @where, string[] sqlStatementField, ref string selectStatement, ref string tempSelectStatement)
        {
            try
            {
                if (where != null)
                {
                    where = where.Substring(1);
                    if (where.Substring(where.Length) == "'")
                    {
                        where = where.Substring(0, where.Length - 1);
                    }
                    string temp;
                    // Split gives one more piece than there are quote characters, so an even piece
                    // count means an odd number of quotes; then no closing quote is appended.
                    // Example: "WHERE a=''x''" has 4 quotes, 5 pieces, and gets "')".
                    if (where.Split("'".ToCharArray()[0]).Length%2 == 0)
                    {
                        temp = "Translatenr(' " + where + ")";
                    }
                    else
                    {
                        temp = "Translatenr(' " + where + "')";
                    }
                    AddExp.InsertExp(temp, "A", false);
                    if (selectStatement != "")
                    {
                        selectStatement = selectStatement + "&'','' & " + temp;
                    }
                    else
                    {
                        selectStatement = temp;
                    }
                    // The WHERE argument is numbered after all field arguments; with two fields
                    // the placeholder text becomes ":1 ,:2 :3".
                    tempSelectStatement += " :" + (sqlStatementField.Length + 1);
                    CreateProg.SqlInArgArgStructSet = new SqlInArgArgStruct();
                    CreateProg.SqlInArgArgStructSet.ExpVal = CreateProg.LastExp;
                    CreateProg.SqlInArgArg = new SqlInArgArgLogic(CreateProg.SqlInArgArgStructSet);
                    CreateProg.Sql.AddSqlInArg_Arg(CreateProg.SqlInArgArg);
                }
            }
            catch (Exception error)
            {
                General.lastError = "Error in  DataBase_SourceBuilder:SqlWhere: " + error.Message;
            }
        }

        private static void SqlOutArg(TorriMex.iBolt.MapperNS.Schemas.DataBaseNS.DataBase schema)
        {
            try
            {
                // Children are added as output arguments in their stored order.
                foreach (var t in schema.RootField.arrayFieldsSons)
                {
                    // An exact type match, so objects of classes derived from FieldDataBase are
                    // skipped.
                    if (t.GetType() == typeof(TorriMex.iBolt.MapperNS.Schemas.FieldNS.FieldDataBase))
                    {
                        TorriMex.iBolt.MapperNS.Schemas.FieldNS.FieldDataBase field = (TorriMex.iBolt.MapperNS.Schemas.FieldNS.FieldDataBase)t;
                        CreateProg.SqlOutArgArgStructSet = new SqlOutArgArgStruct();
                        CreateProg.SqlOutArgArgStructSet.Variable = field.GenerateInfo.UniPaasFieldId;
                        CreateProg.SqlOutArgArg = new SqlOutArgArgLogic(CreateProg.SqlOutArgArgStructSet);
                        CreateProg.Sql.AddSQLOutArgArg(CreateProg.SqlOutArgArg);
                    }
                }
            }
            catch (Exception error)
            {
                General.lastError = "Error in  DataBase_SourceBuilder:SqlOutArg: " + error.Message;
            }
        }
    }
}
