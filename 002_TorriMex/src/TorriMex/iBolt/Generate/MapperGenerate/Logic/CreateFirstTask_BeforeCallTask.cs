/*
 * Emits the logic lines that come before a task call and builds the conditions that guard that
 * call. The lines go into CreateProg.LogicUnitRS for one TaskSchema: header remarks, variable
 * loads, record-delimiter resets, database setup and destination file deletes. The last step
 * appends to the shared CreateFirstTask.callTaskCnd and erorrCnd strings, which
 * CreateFirst_CallTask later reads and clears. Each emitting helper first inserts an expression
 * through AddExp.InsertExp, then reads CreateProg.LastExp to point a new Update or Evaluate line
 * at it. Every helper catches its own exceptions into General.lastError, so one failing step does
 * not stop the steps after it.
 */
using System;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using TorriMex.iBolt.MapperNS;

using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    /// <summary>
    /// Holds only static methods, and every one of them works through the shared static builders on
    /// CreateProg and CreateFirstTask.
    /// </summary>
    class CreateFirstTask_BeforeCallTask
    {
        /// <summary>
        /// Entry point for one task; the helpers are called in a fixed order, so their emitted
        /// lines appear in the generated logic in that same order, between the header remarks and
        /// the closing separator.
        /// </summary>
        public static void CreateLinesBeforeCallTask(TaskSchema tempSourceSubSchema, MapperNS.Mapper mapper)
        {
            try
            {
                iBMapperData mapperData = mapper.MapperData;
                // The header remark carries CreateProg.taskId, the same id the later call-task
                // line uses, so the block can be matched to its call.
                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "********  BeginTask-" + CreateProg.taskId + "********";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);
                // A second remark with empty text acts as a blank spacer line after the header.
                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = " Before CallTask";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                // Variable loads and delimiter resets run before the database setup and the file
                // deletes, and the condition update runs last because it only builds strings and
                // emits no lines.
                CreateFirstTask_BeforeCallTask.BeforeCallTaskSetVarOfVariable(tempSourceSubSchema, mapperData);
                CreateFirstTask_BeforeCallTask.BeforeCallTaskInitRecordDelimterBlob(tempSourceSubSchema, mapperData);
                CreateFirstTask_BeforeCallTask.BeforeCallTaskDB(tempSourceSubSchema, mapper);
                CreateFirstTask_BeforeCallTask.BeforeCallTaskXSDSourceValidation(tempSourceSubSchema, mapperData);
                CreateFirstTask_BeforeCallTask.BeforeCallTaskXSDDestinationFileDelete(tempSourceSubSchema, mapperData);
                CreateFirstTask_BeforeCallTask.BeforeCallTaskUDSUpdateName(tempSourceSubSchema, mapperData);
                CreateFirstTask_BeforeCallTask.BeforeCallTaskUpdateCallTaskCnd(tempSourceSubSchema, mapperData);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "------------------------------";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

            }
            catch (Exception ex)
            {
                // General.lastError is overwritten, not appended to, so only the latest failure
                // message from this chain is kept.
                General.lastError = "Error in CreateFirstTask:CreateLinesBeforeCallTask: " + ex.Message;
            }
        }

        /// <summary>
        /// The source is always loaded when its data lives in a variable, but a destination is
        /// loaded only when it is both variable-backed and appending; a non-appending variable
        /// destination gets no load line here.
        /// </summary>
        private static void BeforeCallTaskSetVarOfVariable(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                if (tempSourceSubSchema.SourceSchema.GetDataDestination() == DataDestination.Variable)
                {
                    BeforeCallTaskSetVarOfVariableGeneral(tempSourceSubSchema.SourceSchema, mapperData);
                }
                foreach (MapperNS.Schemas.Schema destTaskSchema in tempSourceSubSchema.DestinationsSchemasListCollection)
                {
                    if (destTaskSchema.GetDataDestination() == DataDestination.Variable && destTaskSchema.isAppend())
                    {
                        BeforeCallTaskSetVarOfVariableGeneral(destTaskSchema, mapperData);
                    }
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:BeforeCallTaskSetVarOfVariable: " + ex.Message;
            }
        }

        private static void BeforeCallTaskSetVarOfVariableGeneral(MapperNS.Schemas.Schema Schema, iBMapperData mapperData)
        {
            try
            {
                // VarGet builds the read expression from the schema's data expression plus the
                // mapper's BPID and FlowID; InsertExp registers it, and CreateProg.LastExp then
                // holds its number for the Update line below.
                AddExp.InsertExp(VarSetGet.VarGet(Schema.GetDataExpression().ExpressionVal, mapperData.BPID, mapperData.FlowID), "B", true);
                CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                CreateProg.LogicLineUpdtStructSet.VariableVal = Schema.GenerateInfo.VarDataUniPaasFieldId;
                CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                // ConditionVal "Y" together with CndisYes true makes the update unconditional.
                CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                CreateProg.LogicLineUpdt = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineUpdt);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:BeforeCallTaskSetVarOfVariableGeneral: " + ex.Message;
            }
        }

        /// <summary>
        /// Applies to the source and to every destination whose record-delimiter field id is set,
        /// whatever the schema type.
        /// </summary>
        private static void BeforeCallTaskInitRecordDelimterBlob(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                // The string != operator handles null, so both an empty and a null field id skip
                // the reset.
                if (tempSourceSubSchema.SourceSchema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId != "" && tempSourceSubSchema.SourceSchema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId != null)
                {
                    BeforeCallTaskInitRecordDelimterBlobGeneral(tempSourceSubSchema.SourceSchema, mapperData);
                }
                foreach (MapperNS.Schemas.Schema destTaskSchema in tempSourceSubSchema.DestinationsSchemasListCollection)
                {
                    if (destTaskSchema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId != "" && destTaskSchema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId != null)
                    {
                        BeforeCallTaskInitRecordDelimterBlobGeneral(destTaskSchema, mapperData);
                    }
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:BeforeCallTaskInitRecordDelimterBlob: " + ex.Message;
            }
        }

        private static void BeforeCallTaskInitRecordDelimterBlobGeneral(MapperNS.Schemas.Schema Schema, iBMapperData mapperData)
        {
            try
            {
                // The inserted expression is the text '' (two single quotes), and the Update line
                // below writes it into the delimiter field before the task runs.
                AddExp.InsertExp("''", "B", true);
                CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                CreateProg.LogicLineUpdtStructSet.VariableVal = Schema.GenerateInfo.FlatFileRecordDelimterDataUniPaasFieldId;
                CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                CreateProg.LogicLineUpdt = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineUpdt);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:BeforeCallTaskInitRecordDelimterBlobGeneral: " + ex.Message;
            }
        }

        /// <summary>
        /// For a database source this emits the input, debug connect and SQL statement setup.
        /// Database destinations only get the input and debug connect steps.
        /// </summary>
        private static void BeforeCallTaskDB(TaskSchema tempSourceSubSchema, MapperNS.Mapper mapper)
        {
            try
            {
                // An empty commit path is passed to every DataBaseIniput call here.
                string commitPath = "";
                // Only the source also gets its SQL statement built (GetSqlStmt with true);
                // destinations stop after input and debug connect.
                if (tempSourceSubSchema.SourceSchema._schemaType == MapperNS.SchemaTypes.DataBase)
                {
                    CreateFirstTask_DataBase.DataBaseIniput(tempSourceSubSchema.SourceSchema, mapper, commitPath);
                    CreateFirstTask_DataBase.DataBaseDebugConnect(tempSourceSubSchema.SourceSchema, mapper);
                    TorriMex.iBolt.Generate.MapperGenerate.Logic.Services.DataBase.DataBaseServices.GetSqlStmt(tempSourceSubSchema.SourceSchema, true);
                }
                foreach (MapperNS.Schemas.Schema destTaskSchema in tempSourceSubSchema.DestinationsSchemasListCollection)
                {
                    if (destTaskSchema._schemaType == MapperNS.SchemaTypes.DataBase)
                    {
                        CreateFirstTask_DataBase.DataBaseIniput(destTaskSchema, mapper, commitPath);
                        CreateFirstTask_DataBase.DataBaseDebugConnect(destTaskSchema, mapper);
                    }
                }

            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:BeforeCallTaskDB: " + ex.Message;
            }
        }

        /// <summary>
        /// Handles XSD and IFC sources alike by treating both as the XSD class.
        /// </summary>
        private static void BeforeCallTaskXSDSourceValidation(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                if (tempSourceSubSchema.SourceSchema._schemaType == MapperNS.SchemaTypes.XSD || tempSourceSubSchema.SourceSchema._schemaType == MapperNS.SchemaTypes.IFC)
                {
                    // An IFC source must therefore be an XSD instance; otherwise the cast throws
                    // and the message lands in General.lastError.
                    MapperNS.Schemas.XsdNS.XSD xsdSchema = (MapperNS.Schemas.XsdNS.XSD)tempSourceSubSchema.SourceSchema;
                    if (xsdSchema.isValidation && xsdSchema.StartPosition != "")
                    {
                        string st = xsdSchema.StartPosition;
                    }
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:BeforeCallTaskSourceValidation: " + ex.Message;
            }
        }

        /// <summary>
        /// For XSD or IFC destinations that do not append and whose data goes to a file with a
        /// non-empty expression, this emits an unconditional Evaluate line that deletes the file
        /// the expression resolves to. Stale output therefore does not survive into the new run.
        /// </summary>
        private static void BeforeCallTaskXSDDestinationFileDelete(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                foreach (MapperNS.Schemas.Schema destTaskSchema in tempSourceSubSchema.DestinationsSchemasListCollection)
                {
                    if (destTaskSchema._schemaType == MapperNS.SchemaTypes.XSD || destTaskSchema._schemaType == MapperNS.SchemaTypes.IFC)
                    {
                        MapperNS.Schemas.XsdNS.XSD xsdSchema = (MapperNS.Schemas.XsdNS.XSD)destTaskSchema;
                        // Checks the IsAppend property of the XSD class, not the isAppend() method
                        // used for variable destinations.
                        if (xsdSchema.IsAppend == false)
                        {
                            if (xsdSchema.DataDestination != DataDestination.Variable && xsdSchema.DataDestinationExp != "" && xsdSchema.DataDestinationExp != null)
                            {
                                // setRuntimeExpression must run before RuntimeExpression is read,
                                // so that the delete expression gets the form for the current
                                // General.DataProvider.
                                xsdSchema.DataDestinationExpObj.setRuntimeExpression(General.DataProvider);
                                TorriMex.iBolt.Generate.MapperGenerate.Logic.Services.AddExp.InsertExp("FileDelete(TranslateNR(getFullPath(" + xsdSchema.DataDestinationExpObj.RuntimeExpression + ")))", "A", false);
                                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                                CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                                CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                                CreateProg.LogicLineEvalStructSet.CndisYes = true;
                                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:BeforeCallTaskXSDDestinationFileDelete: " + ex.Message;
            }
        }

        private static void BeforeCallTaskUDSUpdateName(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                if (tempSourceSubSchema.SourceSchema._schemaType == MapperNS.SchemaTypes.USD)
                {
                }

            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:BeforeCallTaskUDSUpdateName: " + ex.Message;
            }
        }

        /// <summary>
        /// Builds two opposite checks for FlatFile, XSD or IFC sources: callTaskCnd requires the
        /// source data size to be above 0, and erorrCnd detects a size of 0. For example, with
        /// empty strings and a file source whose runtime expression is X, callTaskCnd becomes
        /// "FileSize(getFullPath(TranslateNR(Trim (X))))&gt;0" and erorrCnd the same with "=0". If
        /// callTaskCnd already held A, it becomes "A and FileSize(...)&gt;0".
        /// </summary>
        private static void BeforeCallTaskUpdateCallTaskCnd(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                if (tempSourceSubSchema.SourceSchema._schemaType == MapperNS.SchemaTypes.FlatFile || tempSourceSubSchema.SourceSchema._schemaType == MapperNS.SchemaTypes.XSD || tempSourceSubSchema.SourceSchema._schemaType == MapperNS.SchemaTypes.IFC)
                {
                    // Earlier clauses are joined with " and ", so the call runs only when every
                    // accumulated check holds.
                    if (CreateFirstTask.callTaskCnd != "")
                    {
                        CreateFirstTask.callTaskCnd = CreateFirstTask.callTaskCnd + " and ";
                    }
                    // Variable-backed sources are checked with BlobSize on their field id instead
                    // of FileSize on a path.
                    if (tempSourceSubSchema.SourceSchema.GetDataDestination() == DataDestination.Variable)
                    {
                        CreateFirstTask.callTaskCnd = CreateFirstTask.callTaskCnd + "BlobSize(" + tempSourceSubSchema.SourceSchema.GenerateInfo.VarDataUniPaasFieldId + ")>0";
                    }
                    else
                    {
                        // The runtime expression is refreshed before it is read, as in the
                        // destination delete step.
                        tempSourceSubSchema.SourceSchema.GetDataExpression().setRuntimeExpression(General.DataProvider);
                        CreateFirstTask.callTaskCnd = CreateFirstTask.callTaskCnd + "FileSize(getFullPath(TranslateNR(Trim (" + tempSourceSubSchema.SourceSchema.GetDataExpression().RuntimeExpression + "))))>0";
                    }
                    // XsdValidate is appended after a single space with no joining operator of its
                    // own, so its text must supply any operator it needs.
                    if (CreateFirstTask.XsdValidate != "")
                    {
                        CreateFirstTask.callTaskCnd = CreateFirstTask.callTaskCnd + " " + CreateFirstTask.XsdValidate;
                    }

                    // Error clauses are joined with " or ", so any one empty source is enough to
                    // make erorrCnd true.
                    if (CreateFirstTask.erorrCnd != "")
                    {
                        CreateFirstTask.erorrCnd = CreateFirstTask.erorrCnd + " or ";
                    }
                    if (tempSourceSubSchema.SourceSchema.GetDataDestination() == DataDestination.Variable)
                    {
                        CreateFirstTask.erorrCnd = CreateFirstTask.erorrCnd + "BlobSize(" + tempSourceSubSchema.SourceSchema.GenerateInfo.VarDataUniPaasFieldId + ")=0";
                    }
                    else
                    {
                        tempSourceSubSchema.SourceSchema.GetDataExpression().setRuntimeExpression(General.DataProvider);
                        CreateFirstTask.erorrCnd = CreateFirstTask.erorrCnd + "FileSize(getFullPath(TranslateNR(Trim (" + tempSourceSubSchema.SourceSchema.GetDataExpression().RuntimeExpression + "))))=0";
                    }
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateFirstTask:BeforeCallTaskUpdateCallTaskCnd: " + ex.Message;
            }
        }

    }
}
