/*
 * Sets flat-file task properties. The end-task condition depends on whether a record delimiter is
 * configured, and the transaction mode and begin values are set to P and T.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes
{
    public static class FlatFile_TaskPropertyes
    {
        public static void InsertPropertyes(TorriMex.iBolt.MapperNS.Schemas.FlatFileNS.FlatFile schema)
        {
            try
            {
                // With a non-empty delimiter, the task ends only when EOF(0,1) holds and the
                // trimmed delimiter-data field is empty, or on error. Otherwise EOF alone or an
                // error ends it.
                if (schema.RecordDelimter != "" && schema.RecordDelimter != null)
                {
                    AddExp.InsertExp("(len(trim(" + schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId + ")) = 0 and EOF(0,1) ) OR GetParam('Error')<>0", "L", false);
                }
                else
                {
                    AddExp.InsertExp("EOF(0,1) OR GetParam('Error')<>0", "L", false);
                }
                // Both branches leave their expression as LastExp, so this reads the one just
                // inserted.
                CreateProg.TaskStructSet.InformationEndTaskConditionExp = CreateProg.LastExp.ToString();
                CreateProg.TaskStructSet.IsEndExp = true;
                CreateProg.TaskStructSet.HeaderSqlVal = "N";
                CreateProg.TaskStructSet.InformationTaskPropertiesTransactionModeVal = "P";
                CreateProg.TaskStructSet.InformationTaskPropertiesTransactionBeginVal = "T";
            }
            catch (Exception ex)
            {
                General.lastError = "Error in latFile_TaskPropertyes:InsertPropertyes: " + ex.Message;
            }
        }
    }
}
