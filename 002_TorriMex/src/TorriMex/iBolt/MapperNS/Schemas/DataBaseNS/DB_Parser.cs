/*
 * Fills a database schema with fields that describe the columns its SQL statement would produce.
 * GetFieldList runs the steps in order. Connect builds an OLE DB or ODBC connection from the named
 * resource. ParseSQL turns an INSERT or UPDATE into a SELECT over the same columns and gives
 * SELECT placeholders dummy values. The query then runs only so its schema table can be read,
 * BuildWhereFields adds a Where node for UPDATE where parameters, and Disconnect closes the
 * connection. Parsing stores SQL_Type, TableName, FieldListToShow and WhereFieldsList on the
 * instance, and field building reads them back by position through FieldCount.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data;
using System.Text.RegularExpressions;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.MapperNS.Schemas.DataBaseNS
{
    class DB_Parser
    {
        /// <summary>
        /// Connection defaults that initConnectionData overwrites from the named resource;
        /// ConnectionString stays empty unless the resource type matches one of its cases.
        /// </summary>
        private string provider = "SQLOLEDB.1";
        private string userName = "sa";
        private string password = "<password>";
        private string dataBaseName = "test";
        private string ServerName = @"dbserver.example\SQLEXPRESS";
        private string ConnectionString = "";
        /// <summary>
        /// Set by ParseSQL to SELECT, INSERT or UPDATE and read later by GetFieldList and
        /// getFieldDetail; it keeps its previous value when the statement starts with none of
        /// these.
        /// </summary>
        private string SQL_Type = "";
        /// <summary>
        /// Comma-separated names for the fields of an INSERT or UPDATE: the raw column list for
        /// INSERT, and the placeholder names from the SET clause for UPDATE.
        /// </summary>
        private string FieldListToShow = "";
        private string SqlWhereClause = "";
        private string TableName = "";
        private TorriMex.iBolt.RcToolWindow.iBResourceMainDef resource;
        /// <summary>
        /// One entry per column and placeholder pair in the UPDATE where clause; BuildWhereFields
        /// queries the dbName columns and names the resulting fields from ibName, matched by
        /// position.
        /// </summary>
        private List<IBWhereItem> WhereFieldsList = new List<IBWhereItem>();
    	private struct IBWhereItem
    	{
    		public string dbName { get; set; }
    		public string ibName { get; set; }
    		
    	}
    	private DbConnection ConnectionObj;
        private Schema schema;
        /// <summary>
        /// Position of the next name to take from FieldListToShowArray or WhereFieldsList; it is
        /// reset before each reader loop and advanced once per getFieldDetail call.
        /// </summary>
        int FieldCount;
        string[] FieldListToShowArray;

        /// <summary>
        /// Returns 1 when the schema has no statement, and -1 for a SELECT on a Destination schema
        /// or a data-changing statement on a Source schema. Otherwise it returns 0, even when the
        /// query fails, because that exception is caught and the method still disconnects.
        /// </summary>
        public int GetFieldList(DataBase pSchema)
        {
            schema = pSchema;
            Field root = pSchema.RootField;
            int retval = 0;
			
			if (pSchema.Statement == null)
			{
	            retval = 1; // not enough data
	            return retval;
			}
            
            // The connection is opened before the statement type is known, so both early returns
            // below have to call Disconnect.
            Connect();
            string selectSQL = ParseSQL(pSchema.Statement.Trim());
			
			if (SQL_Type == "SELECT" && schema.SchemaLocation == SchemaLocation.Destination)
			{
				Disconnect();
				return -1;
			}
			
			if ((SQL_Type == "UPDATE" || SQL_Type == "DELETE" || SQL_Type == "INSERT") && (schema.SchemaLocation == SchemaLocation.Source))
            {
                 Disconnect();
                 return -1;
            }
               

            // Split once here so getFieldDetail can index it by FieldCount; for example, x,y gives
            // the name x to the first column and y to the second.
            FieldListToShowArray = FieldListToShow.Split(',');

            try
            {
                FieldCount = 0;
                DbCommand command=null;
                // Same type test as in Connect, so the command class matches the connection class
                // that the cast expects.
                if (resource.ResourcePropertiesList[0].ExpressionValue == "20" || resource.ResourcePropertiesList[0].ExpressionValue == "2")
                {
                    command = new OdbcCommand(selectSQL, (OdbcConnection)ConnectionObj);
                }
                else
                {
                    command = new OleDbCommand(selectSQL, (OleDbConnection)ConnectionObj);

                }
                // Executed only to get GetSchemaTable, which has one row per result column with
                // ColumnName, ColumnSize, DataType and AllowDBNull; no data rows are read.
                DbDataReader reader = command.ExecuteReader(CommandBehavior.KeyInfo);
                DataTable schemaTable = reader.GetSchemaTable();
                Field fieldDB;

                foreach (DataRow row in schemaTable.Rows)
                {
                    fieldDB = new FieldDataBase();
                    getFieldDetail(schemaTable, row, (FieldDataBase)fieldDB, false);
                    pSchema.AddField(fieldDB, root);
                }

                // Closed before BuildWhereFields issues a second command on the same open
                // connection.
                reader.Close();
                if (WhereFieldsList.Count > 0)
                    BuildWhereFields();
            }
            catch (Exception ex)
            {
                string errorString = ex.Message;
            }

            
            Disconnect();
            return retval;

        }

        /// <summary>
        /// Disposes and clears the connection so the next Connect creates a new one; calling it
        /// again while the connection is null does nothing.
        /// </summary>
        private void Disconnect()
        {
            if (ConnectionObj != null)
                ConnectionObj.Dispose();
            ConnectionObj = null;
        }

        /// <summary>
        /// Matches the keyword case-insensitively, and only at the start. It records the keyword in
        /// SQL_Type and returns the query used to read columns; any other statement returns null
        /// and leaves SQL_Type unchanged.
        /// </summary>
        private string ParseSQL(string originalSQL)
        {
            if (originalSQL.ToUpper().StartsWith("SELECT"))
            {
                SQL_Type = "SELECT";
                return ParseSelect(originalSQL);
            }

            if (originalSQL.ToUpper().StartsWith("INSERT"))
            {
                SQL_Type = "INSERT";
                return ParseInsert(originalSQL);
            }
            if (originalSQL.ToUpper().StartsWith("UPDATE"))
            {
                SQL_Type = "UPDATE";
                return ParseUpdate(originalSQL);
            }

            return null;
        }

        private string ParseSelect(string OriginalSQL)
        {
            return ReplaceVariables(OriginalSQL);
        }

	    /// <summary>
	    /// Makes a SELECT runnable by swapping each &lt;?name?&gt; placeholder for a dummy literal:
	    /// 00:00:00 for a Time variable, and 0 for every other type and for names the mapper does
	    /// not know. Each pass replaces all copies of the first placeholder it finds, so the loop
	    /// ends once no &lt;? remains; for example, d=&lt;?t?&gt; and n=&lt;?k?&gt;, with t a Time
	    /// variable, becomes d=00:00:00 and n=0.
	    /// </summary>
	    private string ReplaceVariables(string OriginalSQL)
	    {
	        string retStr = OriginalSQL.ToString();
	        bool finished = false;
	        
	        while (!finished)
	        {
	            int startIndex = retStr.IndexOf("<?");
	            if (startIndex == -1)
	            {
	                finished = true;
	                continue;
	            }
	                
	            // Takes the first ?> anywhere in the string, so no ?> may appear before the first
	            // <?.
	            int endIndex = retStr.IndexOf("?>");
	            string varName = retStr.Substring(startIndex + 2, endIndex - startIndex - 2);
	            
	            VariableRepositoryItem variable = schema.MapperParent.GetVariableByName(varName);
	            if (variable != null)
	            {
	            	switch(variable.DataType.MagicType)
					{
						case MagicType.Alpha:
						case MagicType.Date:	
						case MagicType.Numeric:
		                    retStr = retStr.Replace("<?" + varName + "?>", "0");
							break;
						case MagicType.Time:
							retStr = retStr.Replace("<?" + varName + "?>", "00:00:00");
							break;
						default:
		                    retStr = retStr.Replace("<?" + varName + "?>", "0");
							break;
					}
		            
	            	continue;		
	            }

	            retStr = retStr.Replace("<?" + varName + "?>", "0");
	        }
	        return retStr;
	    }

	    /// <summary>
	    /// Turns INSERT INTO T (a,b) into Select a,b From T. The table name runs from after INTO to
	    /// the first space, +2 skips that space and the opening parenthesis, and the closing
	    /// parenthesis is dropped as the last character. The statement must therefore end right
	    /// after its column list, with exactly one space before the parenthesis.
	    /// </summary>
	    private string ParseInsert(string OriginalSQL)
        {
            string upperCasedSql = OriginalSQL.ToUpper();
            string signatureOnly = OriginalSQL.Substring(upperCasedSql.IndexOf("INTO")+5).Trim();
            TableName = signatureOnly.Substring(0, signatureOnly.IndexOf(" ")).Trim();
            string FieldList = signatureOnly.Substring(signatureOnly.IndexOf(" ") + 2);
            FieldList = FieldList.Substring(0, FieldList.Length - 1);
            FieldListToShow = FieldList;
            string sQl = "Select " + FieldList + " From " + TableName;
            return sQl;
        }

        /// <summary>
        /// Turns UPDATE T SET a=&lt;!?x?!&gt;,b=&lt;!?y?!&gt; WHERE c=&lt;!?z?!&gt; into Select a,b
        /// From T and appends x,y to FieldListToShow. Through ParseWhereClause it also records the
        /// pair c and z. The where clause is cut off first, so the SET loop sees only the
        /// assignments.
        /// </summary>
        private string ParseUpdate(string OriginalSQL)
        {
            string fieldList = "";
            string fieldName = "";
            string fieldIBName= "";

            OriginalSQL = ParseWhereClause(OriginalSQL);

            string upperCasedSql = OriginalSQL.ToUpper();
            var setMatch = Regex.Match(upperCasedSql, @"\sSET\s");
            string signatureOnly = OriginalSQL.Substring(setMatch.Index + setMatch.Length).Trim();
            // The table name is the text between the six letters of UPDATE and the matched SET; in
            // the example, index 6 up to the space at 8 gives T.
            TableName = OriginalSQL.Substring(6, setMatch.Index - 6).Trim();
            // Each pass takes the column left of = and the name inside the first <!? ?!>, then
            // drops the text up to the next comma. The last assignment has no comma, so it empties
            // signatureOnly and ends the loop.
            while (signatureOnly.IndexOf("=") > 0)
            {
                fieldName = signatureOnly.Substring(0, signatureOnly.IndexOf("="));
                fieldIBName = signatureOnly.Substring(signatureOnly.IndexOf("<!?") + 3);
                fieldIBName = fieldIBName.Substring(0, fieldIBName.IndexOf("?!>"));
                if (signatureOnly.IndexOf(",") > 0)
                {
                    signatureOnly = signatureOnly.Substring(signatureOnly.IndexOf(",") + 1);
                    fieldList = fieldList + fieldName + ",";
                    FieldListToShow = FieldListToShow + fieldIBName +",";
                }
                else
                {
                    fieldList += fieldName;
                    FieldListToShow += fieldIBName;
                    signatureOnly = "";
                }
            }
            
            string sQl = "Select " + fieldList + " From " + TableName;
            return sQl;
        }

        /// <summary>
        /// Loads the resource named by the schema's DBResource and builds a connection string from
        /// its property list. Index 0 selects the type and indexes 6 and 7 give the user and
        /// password. The server comes from index 4, 2 or 3 depending on the type, and index 1 is
        /// the catalog for type 21. With no matching resource it returns early and leaves the
        /// earlier values in place.
        /// </summary>
        private void initConnectionData()
        {
            TorriMex.iBolt.Classes.CommonDataProvider _commonData = schema.MapperParent.MapperData.CommonData;
            DataBase dbSchema = (DataBase)schema;
            string _resourceName = dbSchema.DBResource;
            resource = GetResourcesObj(_commonData, _resourceName);
            if (resource == null)
                return;

            string DBtype = resource.ResourcePropertiesList[0].ExpressionValue;
            userName = resource.ResourcePropertiesList[6].ExpressionValue;
            password = resource.ResourcePropertiesList[7].ExpressionValue;

            switch (DBtype)
            {
                case "14": //oracle
                    provider = "MSDAORA.1";
                    ServerName = resource.ResourcePropertiesList[4].ExpressionValue;
                    ConnectionString = "Provider=" + provider + ";Password=" + password + ";Persist Security Info=True;User ID=" + userName + ";Data Source=" + ServerName;
                    break;
                case "21": // sql
                    provider = "SQLOLEDB.1";
                    ServerName = resource.ResourcePropertiesList[2].ExpressionValue;
                    dataBaseName = resource.ResourcePropertiesList[1].ExpressionValue;
                    ConnectionString = "Provider=" + provider + ";Password=" + password + ";Persist Security Info=True;User ID=" + userName + ";Initial Catalog=" + dataBaseName + ";Data Source=" + ServerName;
                    break;
                case "20": // ODBC
                    provider = "MSDASQL.1";
                    ServerName = resource.ResourcePropertiesList[3].ExpressionValue;
                    provider = "MSDASQL.1";
                    ConnectionString = "Provider=" + provider + ";DSN=" + ServerName + ";Uid=" + userName + ";Pwd=" + password + ";";
                    break;
                
				case "2": //postgrs
					provider = "MSDASQL.1";
                    ServerName = resource.ResourcePropertiesList[3].ExpressionValue;
                    provider = "MSDASQL.1";
                    ConnectionString = "Provider=" + provider + ";DSN=" + ServerName + ";Uid=" + userName + ";Pwd=" + password + ";";
                    break;
            }
        }

        /// <summary>
        /// Creates an ODBC connection for types 20 and 2 and an OLE DB connection for any other
        /// type. Any failure shows and logs an error, runs getChshData and returns false; a missing
        /// resource counts as a failure because the type lookup throws. GetFieldList ignores the
        /// result, so its later command throws inside its own try block.
        /// </summary>
        private bool Connect()
        {
            initConnectionData();
            try
            {
                if (resource.ResourcePropertiesList[0].ExpressionValue == "20" || resource.ResourcePropertiesList[0].ExpressionValue == "2")
                {
                    ConnectionObj = new OdbcConnection(ConnectionString);
                }
                else
                {
                    ConnectionObj = new OleDbConnection(ConnectionString);

                }
                ConnectionObj.Open();
                return true;
            }
            catch (Exception ex)
            {
                Utility.iBMessageBox.ErrorMessage(string.Format("Error: Failed to create a database connection. \n{0}", ex.Message));
                Console.WriteLine("Error: Failed to create a database connection. \n{0}", ex.Message);
                getChshData();
                return false;
            }
        }

        
        /// <summary>
        /// Adds every field currently in schema.Fields under the root field again; the fields are
        /// copied to a separate list first because AddField may change schema.Fields while it is
        /// being walked.
        /// </summary>
        private void getChshData()
        {
            List<Field> oldFields = new List<Field>();
            foreach (Field field in schema.Fields)
            {
                oldFields.Add(field);
            }

            foreach (Field field in oldFields)
            {
                schema.AddField(field, schema.RootField);
            }
        }

        /// <summary>
        /// Fills one field from one schema-table row. The name comes from the column itself for
        /// SELECT, from WhereFieldsList for where fields, and otherwise from FieldListToShowArray
        /// with brackets and double quotes removed, so [Order Id] becomes Order Id. Size and
        /// database type are kept as external text, but every field gets the Alpha type with
        /// picture 30, whatever the column type.
        /// </summary>
        private void getFieldDetail(DataTable schemaTable, DataRow myField, FieldDataBase pField, bool isWhere)
        {
			pField.SchemaParent = schema;
            if (SQL_Type == "SELECT")
                pField.FieldName = myField["ColumnName"].ToString();
            else if (isWhere)
                pField.FieldName = WhereFieldsList[FieldCount].ibName;
            else
            {
                pField.FieldName = FieldListToShowArray[FieldCount];
                pField.FieldName = pField.FieldName.Replace("[", "").Replace("]", "").Replace("\"", "");
            }
            pField.ExternalFieldPic = myField["ColumnSize"].ToString();
            pField.ExternalFieldType = myField["DataType"].ToString();
            pField.Nillable = (bool)myField["AllowDBNull"];
            pField.Unicode = false;
            pField.MagicPicture = "30";
            pField.MagicFieldType = MagicType.Alpha;
            pField.nodeType = NodeType.Simple;
            pField.Identifier = pField.FieldName;
            FieldCount++;
            
        }

        /// <summary>
        /// Extracts the column from the text left of a comparison. Parentheses become spaces, and
        /// if the text contains and or or as a separate word, only what follows the first such word
        /// is kept; and is checked before or. For ) AND b this gives b, and text with neither word
        /// comes back whole, spaces included.
        /// </summary>
        private string getDBFieldName(string pdbName)
        {
            pdbName = pdbName.Replace("(", " ").Replace(")", " ");
            int pos = pdbName.IndexOf(" and ",StringComparison.OrdinalIgnoreCase);
            if (pos != -1)
                return pdbName.Substring(pos + 5);

            pos = pdbName.IndexOf(" or ", StringComparison.OrdinalIgnoreCase);
            if (pos != -1)
                return pdbName.Substring(pos + 4);

            return pdbName;

        }


        /// <summary>
        /// Splits SqlWhereClause on the placeholder markers and the comparison operators, drops
        /// empty pieces and reads the rest as column and name pairs. The multi-character separators
        /// come before &gt; and &lt;, so &lt;!? and &lt;&gt; are each removed as one unit. For
        /// (a=&lt;!?x?!&gt;) AND b=&lt;!?y?!&gt; the pieces are (a, x, ) AND b and y; an odd last
        /// piece is ignored.
        /// </summary>
        private string getWhereFieldList()
        {
            StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries;
            string[] stringSeparators = new string[] { "<!?", "?!>", "=", "<>", ">", "<"};
            string[] fieldList = SqlWhereClause.Split(stringSeparators, options);
            for (int i = 0; i < fieldList.Length / 2; i++)
            {
                string dbName = getDBFieldName(fieldList[i*2]);
                string ibName = fieldList[i*2 +1];
                IBWhereItem ibItem;
                ibItem = new IBWhereItem() { dbName = dbName, ibName = ibName };
                WhereFieldsList.Add(ibItem);
            }
            return null;
        }

        /// <summary>
        /// Moves everything after the first space-surrounded WHERE into SqlWhereClause and returns
        /// the statement before it. With no WHERE, the clause is empty, getWhereFieldList adds
        /// nothing and the statement comes back unchanged.
        /// </summary>
        private string ParseWhereClause(string OriginalSQL)
        {
            string upperCasedSql = OriginalSQL.ToUpper();
            string retval = OriginalSQL;
            SqlWhereClause = "";

            if (upperCasedSql.IndexOf(" WHERE ") > 0)
            {
                SqlWhereClause = OriginalSQL.Substring(upperCasedSql.IndexOf(" WHERE ") + 7).Trim(); //+7 beacuse length of where is 7 include spaces.
                retval = OriginalSQL.Substring(0, upperCasedSql.IndexOf(" WHERE ")).Trim();
                
            }

            getWhereFieldList();
            return retval;
        }

        /// <summary>
        /// Runs a query such as Select c From T over the where columns, adds a complex node named
        /// Where under the root, and places one field per returned column under that node, named by
        /// position from WhereFieldsList. It relies on the connection that GetFieldList still holds
        /// open.
        /// </summary>
        private void BuildWhereFields()
        {
            Field root = schema.RootField;
            string sqlStatement = "Select ";
            foreach (IBWhereItem item in WhereFieldsList)
            {
                sqlStatement = sqlStatement + item.dbName + ",";    
            }
			// Drops the trailing comma left by the loop.
			sqlStatement = sqlStatement.Substring(0, sqlStatement.Length - 1);
            sqlStatement = sqlStatement + " From " + TableName;


            Field whereField = new ComplexField();
            whereField.FieldName = "Where";
            whereField.Identifier = "Where";
            whereField.SchemaParent = schema;

            schema.AddField(whereField, root);


            try
            {
                // Reset so the first returned column takes WhereFieldsList[0].
                FieldCount = 0;
                DbCommand command = null;
                if (resource.ResourcePropertiesList[0].ExpressionValue == "20" || resource.ResourcePropertiesList[0].ExpressionValue=="2")
                {
                    command = new OdbcCommand(sqlStatement, (OdbcConnection)ConnectionObj);
                }
                else
                {
                    command = new OleDbCommand(sqlStatement, (OleDbConnection)ConnectionObj);

                }
                DbDataReader reader = command.ExecuteReader(CommandBehavior.KeyInfo);
                DataTable schemaTable = reader.GetSchemaTable();
                Field fieldDB;

                foreach (DataRow row in schemaTable.Rows)
                {
                    fieldDB = new FieldDataBase();
                    getFieldDetail(schemaTable, row, (FieldDataBase)fieldDB, true);
                    schema.AddField(fieldDB, whereField);
                }

                reader.Close();


            }
            catch (Exception ex)
            {
                string errorString = ex.Message;
            }

        }

        private DataTable getTables()
        {
            return null;
        }

        private DataTable getViews()
        {
            return null;
        }

        /// <summary>
        /// Reads the project's resource settings file, takes the resource group looked up below and
        /// returns its entry whose name matches; it returns null when no data provider is given.
        /// </summary>
        private TorriMex.iBolt.RcToolWindow.iBResourceMainDef GetResourcesObj(TorriMex.iBolt.Classes.CommonDataProvider dataProvider, string ResourceName)
        {
            List<string> resourceCollection = new List<string>();
            TorriMex.iBolt.RcToolWindow.iBResourceMainDef resource = null;
            if (dataProvider != null)
            {
                TorriMex.iBolt.RcToolWindow.iBResourceSettings myrc = Utility.iBUtility.FromXml<TorriMex.iBolt.RcToolWindow.iBResourceSettings>(dataProvider.ProjectNode.ResourceFilePath,false);
                TorriMex.iBolt.RcToolWindow.ResourceElement re = myrc.GetResourceByID("10000");   // 10000 is the key id of database type
                resource = re.GetMainDefElementByRsName(ResourceName);
            }
            return resource;
        }
    }
}
