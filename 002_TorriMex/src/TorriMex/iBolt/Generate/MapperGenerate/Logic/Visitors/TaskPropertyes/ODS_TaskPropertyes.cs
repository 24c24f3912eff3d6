/*
 * Sets ODS task properties and decides how the ODS is walked. DestinationDBinsertOrUDSExisting
 * checks whether this source feeds a UDS or an INSERT database destination. The result, kept in
 * DestinationDBOrUDSExisting, picks the end-task condition here and the looping done in
 * ODS_SourceBuilder.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS.Schemas;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes
{
    class ODS_TaskPropertyes
    {
        /// <summary>
        /// Set on each InsertPropertyes call and read by ODS_SourceBuilder, so it reflects the ODS
        /// schema processed most recently.
        /// </summary>
        public static bool DestinationDBOrUDSExisting;
        public static void InsertPropertyes(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                DestinationDBOrUDSExisting = DestinationDBinsertOrUDSExisting(schema);

                if (!DestinationDBOrUDSExisting)
                {
                    // With no matching destination, the task gets a fixed Y end condition, and its
                    // entries are walked by the loop block the source builder opens.
                    CreateProg.TaskStructSet.InformationEndTaskConditionVal = "Y";
                    CreateProg.TaskStructSet.IsEndExp = false;
                }
                else
                {
                    // With a matching destination, the task ends on error or when Counter(0)
                    // equals the count stored under 'ODSArrayCnt_<SchemaID>', e.g. when Counter(0)
                    // reaches 3 for a count of 3.
                    AddExp.InsertExp("getparam('Error')<>0 or Counter (0)=getparam('ODSArrayCnt_" + schema.SchemaID + "')", "L", false);
                    CreateProg.TaskStructSet.InformationEndTaskConditionExp = CreateProg.LastExp.ToString();
                    CreateProg.TaskStructSet.IsEndExp = true;
                }

                CreateProg.TaskStructSet.HeaderSqlVal = "N";
                CreateProg.TaskStructSet.InformationTaskPropertiesTransactionModeVal = "P";
                CreateProg.TaskStructSet.InformationTaskPropertiesTransactionBeginVal = "T";
            }
            catch (Exception ex)
            {
                General.lastError = "Error in ODS_TaskPropertyes:InsertPropertyes: " + ex.Message;
            }
        }
        /// <summary>
        /// Returns true on the first destination of a lead schema whose source has this SchemaID,
        /// if that destination is a UDS or a database whose runtime SQL, trimmed and upper-cased,
        /// starts with INSERT; "  insert into t" qualifies. It returns false otherwise, and also on
        /// any exception, which is recorded in General.lastError.
        /// </summary>
        static bool DestinationDBinsertOrUDSExisting(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                foreach (TaskSchema leadSchema in CreateSubSchema.LeadSchemasCollection)
                {
                    if (leadSchema.SourceSchema.SchemaID == schema.SchemaID)
                    {
                        foreach (Schema destinationSchema in leadSchema.DestinationsSchemasListCollection)
                        {
                            if (destinationSchema._schemaType == TorriMex.iBolt.MapperNS.SchemaTypes.UDS)
                                return true;
                            if (destinationSchema._schemaType == TorriMex.iBolt.MapperNS.SchemaTypes.DataBase)
                            {
                                DataBase destinationSchemaDB = (DataBase)destinationSchema;
                                // setRuntimeExpression must run first, with General.DataProvider,
                                // so that RuntimeExpression holds the text tested below.
                                destinationSchemaDB.databaseData.SQLStatement.setRuntimeExpression(General.DataProvider);
                                if (destinationSchemaDB.databaseData.SQLStatement.RuntimeExpression.Trim().ToUpper().StartsWith("INSERT"))
                                    return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                General.lastError = "Error in ODS_TaskPropertyes:DestinationDBinsertOrUDSExisting: " + ex.Message;
                return false;
            }

        }


    }
}
