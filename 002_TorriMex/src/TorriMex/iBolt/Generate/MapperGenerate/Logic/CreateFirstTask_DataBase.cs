/*
 * Generates the database-related lines of the first task. These are an INIPut expression that
 * registers a database entry for a schema, a debug log event announcing the connection attempt,
 * and an optional expression that records the entry for disconnect. Each public method inserts
 * expressions through AddExp.InsertExp and then builds a logic line in CreateProg's shared static
 * fields from CreateProg.LastExp, so each expression has to be inserted just before the line that
 * uses it. GetIniput and GetResourceProp supply the strings by reading the schema's resource from
 * the project's resource file and turning its name into placeholders. Failures are caught and
 * stored in General.lastError instead of being thrown.
 */
using System;
using System.Windows;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    class CreateFirstTask_DataBase
    {
        /// <summary>
        /// Builds the INIPut expression with GetIniput and emits it as an Eval line with condition
        /// Y. If GetIniput fails it returns an empty string, and that empty expression is still
        /// inserted.
        /// </summary>
        public static void DataBaseIniput(Schema schema, Mapper mapper, string iniput)
        {
            try
            {
                //Exp - IniPut
                iniput =GetIniput(schema, mapper);

                //Exp - iniput
                AddExp.InsertExp(iniput, "L", true);

                //Logic - Eval
                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                CreateProg.LogicLineEvalStructSet.ExpressionVal = (CreateProg.LastExp);
                CreateProg.LogicLineEvalStructSet.CndisYes = true;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

            }
            catch (Exception e)
            {
                // Errors are recorded, not rethrown, so any lines added before the failure stay in
                // the generated program.
                General.lastError = "Error in CreateFirstTask:DataBaseIniput: " + e.Message;
            }
        }

        /// <summary>
        /// Emits a Raise Event of 'MainWriteLog', guarded by the IBDebugMapper shared value. Its
        /// single argument is a message naming the database entry, its type label and its
        /// placeholders, with the password shown as asterisks.
        /// </summary>
        public static void DataBaseDebugConnect(Schema schema, Mapper mapper)
        {
            try
            {
                // Initialized to empty so the message still builds when GetResourceProp finds no
                // resource; the type then falls through to the Unknown label.
                string dataBaseType = "";
                string db = "";
                string server = "";
                string user = "";
                string pass = "";

                //Get dataBaseType,db,server,user,pass
                GetResourceProp(schema, mapper, out dataBaseType, out db, out server, out user, out pass);

                //Exp - val
                AddExp.InsertExp("sharedvalget('IBDebugMapper')='true'log", "L", true);

                //Exp - MainWriteLog
                AddExp.InsertExp("'MainWriteLog'", "L", true);
                CreateProg.LogicLineRaiseEventStructSet = new LogicLineRaiseEventStruct();
                CreateProg.LogicLineRaiseEventStructSet.EventExpVal = (CreateProg.LastExp);
                CreateProg.LogicLineRaiseEventStructSet.CndisYes = false;
                // The condition is the expression numbered one below the event expression, which
                // here is the sharedvalget('IBDebugMapper') check inserted just before
                // 'MainWriteLog'. The event is therefore conditioned on that check.
                CreateProg.LogicLineRaiseEventStructSet.ConditionExp = ((CreateProg.LastExp) - 1) + "";
                CreateProg.LogicLineRaiseEvent = new LogicLineRaiseEventLogic(CreateProg.LogicLineRaiseEventStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRaiseEvent);

                // The entry name uses the same SourceDB/DestinationDB_<FullBpFlowStep>_<SchemaID>
                // form as GetIniput, so the log names the entry that INIPut registers. For
                // example, a source schema with ID 3 starts the text as 'SourceDB_<step>_3. Trying
                // to connect, '.
                string expStr = "TranslateNR('" + (schema.SchemaLocation == SchemaLocation.Source ? "SourceDB" : "DestinationDB") + "_" + CreateMapperStep.FullBpFlowStep + "_" + schema.SchemaID + ". Trying to connect, ";
                // Maps the type code taken from the resource's first property to a label. Only
                // ODBC also appends the server placeholder, and any unlisted code, including the
                // empty default, yields Unknown.
                switch (dataBaseType)
                {
                    case "21":
                        expStr += "MS-SQL";
                        break;
                    case "7":
                        expStr += "DB2/400";
                        break;
                    case "14":
                        expStr += "ORACLE";
                        break;
                    case "19":
                        expStr += "DB2";
                        break;
                    case "20":
                        expStr += "ODBC - " + server;
                        break;
                    case "4":
                        expStr += "MySql";
                        break;
                    case "2":
                        expStr += "Pervasive";
                        break;
                    default:
                        expStr += "Unknown";
                        break;
                }
                // The Pass field is written as literal asterisks rather than the pass fragment, so
                // the message does not contain the SharedValGet password expression.
                expStr += ",DB=" + db + ",Server=" + server + ", User=" + user + ",Pass=**********')";

                //Exp - msg
                AddExp.InsertExp(expStr, "L", true);

                //Logic - DebugConnect
                CreateProg.LogicLineRaiseEventArgStructSet = new LogicLineRaiseEventArgStruct();
                CreateProg.LogicLineRaiseEventArgStructSet.ExpressionVal = (CreateProg.LastExp);
                CreateProg.LogicLineRaiseEventArg = new LogicLineRaiseEventArgLogic(CreateProg.LogicLineRaiseEventArgStructSet);
                // Attaches the message to CreateProg.LogicLineRaiseEvent, the event line created
                // above. This must come after that assignment, because the shared field would
                // otherwise hold a different line.
                CreateProg.LogicLineRaiseEvent.AddLogicLineEventArg(CreateProg.LogicLineRaiseEventArg);

            }
            catch (Exception e)
            {
                General.lastError = "Error in CreateFirstTask:DataBaseDebugConnect: " + e.Message;
            }
        }

        /// <summary>
        /// When Disconnect is set, takes the entry key (the text between ']' and '=') and emits a
        /// setparam line that appends it to IB_DBDSCNCT.
        /// </summary>
        public static void DbDisconnectEval(Schema schema, Mapper mapper)
        {
            // The INIPut text is rebuilt here only so the entry name can be cut out of it.
            try
            {
                //Get iniput
                var iniput = GetIniput(schema, mapper);

                var dbSchema = (DataBase)schema;
                // Nothing is emitted when Disconnect is false. A schema that is not a DataBase
                // makes the cast above throw, and that exception lands in the catch.
                if (dbSchema.databaseData.Disconnect)
                {
                    string tempStr = (iniput.Split(']')[1]);//=DBMS, SQLServer, .
                    // Trace: from '...[MAGIC_DATABASES]SourceDB_S_3 =* DBMS,...', index 1 after
                    // splitting on ']' is 'SourceDB_S_3 =* DBMS,...'. Index 0 after splitting that
                    // on '=' is 'SourceDB_S_3 ', trailing space included. If GetIniput returned an
                    // empty string, index 1 does not exist and the exception is caught below.
                    tempStr = tempStr.Split('=')[0];

                    //Exp - val
                    string val = ("setparam('IB_DBDSCNCT',getparam('IB_DBDSCNCT')&'@'&'");
                    // Appends '@' and the entry name to the current IB_DBDSCNCT value, so repeated
                    // schemas build up an @-separated list. For example, an empty parameter
                    // becomes '@SourceDB_S_3 '.
                    val += tempStr + "')";
                    AddExp.InsertExp(val, "L", true);

                    //Logic - Eval
                    CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                    CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                    CreateProg.LogicLineEvalStructSet.ExpressionVal = (CreateProg.LastExp);
                    CreateProg.LogicLineEvalStructSet.CndisYes = true;
                    CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
                }

            }
            catch (Exception e)
            {
                General.lastError = "Error in CreateFirstTask:DbDisconnectEval: " + e.Message;
            }
        }

        #region helper funcions
        /// <summary>
        /// Deserializes the resource settings XML at ProjectNode.ResourceFilePath, takes the
        /// resource element with ID "10000" and returns its main definition matching resourceName.
        /// Returns null when dataProvider is null, and the file is read again on every call.
        /// </summary>
        private static TorriMex.iBolt.RcToolWindow.iBResourceMainDef GetResourcesObj(TorriMex.iBolt.Classes.CommonDataProvider dataProvider, string resourceName)
        {
            TorriMex.iBolt.RcToolWindow.iBResourceMainDef resourceObj = null;

            if (dataProvider != null)
            {
                //read resource filt info
                TorriMex.iBolt.RcToolWindow.iBResourceSettings resource = TorriMex.iBolt.Utility.iBUtility.FromXml<TorriMex.iBolt.RcToolWindow.iBResourceSettings>(dataProvider.ProjectNode.ResourceFilePath, false);
                TorriMex.iBolt.RcToolWindow.ResourceElement resourcesList = resource.GetResourceByID("10000");
                resourceObj = resourcesList.GetMainDefElementByRsName(resourceName);
            }
            return resourceObj;
        }

        /// <summary>
        /// All outputs are set to empty first, so callers get empty strings when the resource is
        /// not found or an exception is caught. Only dataBaseType comes from the resource, from its
        /// first property's ExpressionValue. The db, server and user values are the resource name
        /// wrapped in % signs with the suffix _db, _server or _user; for example, resource 'Orders'
        /// gives '%Orders_db%'.
        /// </summary>
        private static void GetResourceProp(Schema schema, Mapper mapper, out string dataBaseType, out string db, out string server, out string user, out string pass)
        {
            dataBaseType = "";
            db = "";
            server = "";
            user = "";
            pass = "";
            try
            {
                var dbSchema = (TorriMex.iBolt.MapperNS.Schemas.DataBaseNS.DataBase)schema;
                TorriMex.iBolt.RcToolWindow.iBResourceMainDef resourceObj;
                resourceObj = GetResourcesObj(mapper.MapperData.CommonData, dbSchema.DBResource);
                if (resourceObj != null)
                {
                    dataBaseType = (resourceObj.ResourcePropertiesList[0].ExpressionValue);
                    db = "%" + dbSchema.DBResource + "_db" + "%";
                    server = "%" + dbSchema.DBResource + "_server" + "%";
                    user = "%" + dbSchema.DBResource + "_user" + "%";
                    // Starts with '& and ends with &', so inside the quoted INIPut string it
                    // closes the literal, concatenates SharedValGet('IBDatabase_1_pass') and
                    // reopens the literal.
                    pass = "'&" + "SharedValGet('IBDatabase_1_pass')&'" + " ";
                }
            }
            catch (Exception e)
            {
                General.lastError = "Error in CreateFirstTask:GetresourceProp: " + e.Message;
            }
        }

        /// <summary>
        /// Assembles the INIPut expression: a [MAGIC_DATABASES] entry named after the schema side,
        /// the flow step and the schema ID. Its value lists DBMS, the type code, db, server, user,
        /// the password fragment and fixed options, then the isolation or blob setting and trailing
        /// fields. Returns an empty string on any failure.
        /// </summary>
        private static string GetIniput(Schema schema, Mapper mapper)
        {
            try
            {
                string dataBaseType = "";
                string db = "";
                string server = "";
                string user = "";
                string pass = "";

                //Get dataBaseType,db,server,user,pass
                GetResourceProp(schema, mapper, out dataBaseType, out db, out server, out user, out pass);

                #region Iniput
                //Iniput - val
                var dbSchema = (TorriMex.iBolt.MapperNS.Schemas.DataBaseNS.DataBase)schema;

                string iniPutVal = "";
                iniPutVal = "DBMS," + dataBaseType + ", " + db + ", ," + server + ",  ," + user + ", " + pass + ", NoMagicRecordLock, DontChangeFileInToolkit, NoCheckDefinition, NoCheckKey, NoFileLocks,  ";

                // RuntimeExpression is read in the condition below, so setRuntimeExpression has to
                // run first.
                dbSchema.databaseData.SQLStatement.setRuntimeExpression(General.DataProvider);
                // The isolation option is used only when three things hold: the mapper is
                // AutoCommit, the SQL statement starts with INSERT in any letter case, and the
                // type code is "7". In every other case the SQLBLOB size placeholder is appended
                // instead.
                if (mapper.Details.DBTransactionLevel == DBTransactionLevel.AutoCommit &&
                    dbSchema.databaseData.SQLStatement.RuntimeExpression.ToUpper().StartsWith("INSERT") &&
                    dataBaseType == "7")
                {
                    iniPutVal += "SQL_ISOLATION_LEVEL=NC";
                }
                else
                {
                    iniPutVal += "SQLBLOB=%sql_blobsize%";
                }


                string iniput = "";
                iniput = "INIPut (Translate('[MAGIC_DATABASES]" + (schema.SchemaLocation == SchemaLocation.Source ? "SourceDB" : "DestinationDB") + "_" + CreateMapperStep.FullBpFlowStep + "_" + schema.SchemaID;
                iniput += " =* " + iniPutVal + " , , NoCheckExist, 0, " + db + ", NoAS400SrvrSort, '),'FALSE'LOG)";
                #endregion

                return iniput;
            }
            catch (Exception e)
            {
                General.lastError = "Error in CreateFirstTask:DataBaseIniput: " + e.Message;
                return "";
            }
        }
        #endregion

    }
}
