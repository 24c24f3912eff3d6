/*
 * Sets task properties for a database source. The task ends when the 'Error' parameter is
 * non-zero, using an expression inserted with AddExp and referenced as LastExp, and the
 * transaction mode and begin values are set to P and T.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes
{
    class DataBase_TaskPropertyes
    {
        public static void InsertPropertyes(TorriMex.iBolt.MapperNS.Schemas.DataBaseNS.DataBase schema)
        {
            try
            {
                AddExp.InsertExp("GetParam('Error')<>0", "L", false);
                // The expression number is stored as text, and IsEndExp true makes the end
                // condition this expression.
                CreateProg.TaskStructSet.InformationEndTaskConditionExp = CreateProg.LastExp.ToString();
                CreateProg.TaskStructSet.IsEndExp = true;
                CreateProg.TaskStructSet.HeaderSqlVal = "N";
                CreateProg.TaskStructSet.InformationTaskPropertiesTransactionModeVal = "P";
                CreateProg.TaskStructSet.InformationTaskPropertiesTransactionBeginVal = "T";
                CreateProg.TaskStructSet.HeaderSqlVal = "Y";
            }
            catch (Exception ex)
            {
                General.lastError = "Error in latFile_TaskPropertyes:InsertPropertyes: " + ex.Message;
            }
        }
    }
}
