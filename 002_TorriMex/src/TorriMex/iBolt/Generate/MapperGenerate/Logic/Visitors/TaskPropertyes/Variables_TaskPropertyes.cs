/*
 * Sets fixed task properties for a Variable schema: a constant Y end-task condition with IsEndExp
 * false and no expression inserted, header SQL value N, and transaction mode and begin values P
 * and T.
 */
using System;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes
{
    class Variables_TaskPropertyes
    {
        public static void InsertPropertyes(TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS.Variable schema)
        {
            try
            {
                CreateProg.TaskStructSet.InformationEndTaskConditionVal = "Y";
                CreateProg.TaskStructSet.IsEndExp = false;
                CreateProg.TaskStructSet.HeaderSqlVal = "N";
                CreateProg.TaskStructSet.InformationTaskPropertiesTransactionModeVal = "P";
                CreateProg.TaskStructSet.InformationTaskPropertiesTransactionBeginVal = "T";
            }
            catch (Exception ex)
            {
                General.lastError = "Error in Variables_TaskPropertyes:InsertPropertyes: " + ex.Message;
            }
        }
    }
}
