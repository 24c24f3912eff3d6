/*
 * Writes the destination step for a DataBase schema into the shared CreateProg.LogicUnitRS: it
 * first prepares the SQL statement through DataBaseServices, then appends an empty remark line and
 * a call-task line. Exceptions are recorded in General.lastError.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services.DataBase;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    class DataBase_DestinationBuilder
    {
        public static void InsertDataBase_DestinationBuilder(DataBase schema)
        {
            try
            {
                // Nothing is returned here, so whatever this call prepares must take effect
                // through shared state before the call-task line below is emitted.
                DataBaseServices.GetSqlStmt(schema, false);

                CreateProg.LogicLineRemarkStructSet = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";

                CreateProg.LogicLineRemark = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                // The call-task line targets task id 1, operation type "T", with its condition
                // fixed to "Y", so it is unconditional in the generated logic.
                CreateProg.LogicLineCallTaskStructSet = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineCallTaskStruct();
                CreateProg.LogicLineCallTaskStructSet.ConditionVal = "Y";
                CreateProg.LogicLineCallTaskStructSet.CndisYes = true;
                CreateProg.LogicLineCallTaskStructSet.IsCalTaskComp = false;
                CreateProg.LogicLineCallTaskStructSet.OperationTypeVal = "T";
                CreateProg.LogicLineCallTaskStructSet.TaskIdObj = 1;

                CreateProg.LogicLineCallTask = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineCallTaskLogic(CreateProg.LogicLineCallTaskStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineCallTask);
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in DataBase_DestinationBuilder:InsertDataBase_DestinationBuilder: " + generalException.Message;
            }
        }
    }
}
