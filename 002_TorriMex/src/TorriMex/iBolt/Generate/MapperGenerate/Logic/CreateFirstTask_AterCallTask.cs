/*
 * Emits the closing block of generated logic lines for one task, appended after its call-task step
 * through the shared CreateProg state (CreateProg.LogicUnitRS and the LogicLine*StructSet fields).
 * The entry method writes an opening remark, then runs one helper per destination concern in a
 * fixed order: template file check, destination directory check, XSD pass, variable assignment,
 * UDS pass, destination database disconnects, then the source disconnect and an end-of-task
 * banner. Checks go through CreateFirstTask.ErrorMsg using the shared static
 * CreateFirstTask.erorrCnd and callTaskCnd fields, which the helpers clear after use. Each method
 * catches its own exceptions and records the message in General.lastError instead of rethrowing.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    internal class CreateFirstTask_AterCallTask
    {
        /// <summary>
        /// Lines are appended in call order, so reordering the calls reorders the generated
        /// program. Because each helper swallows its own exceptions, a failure in one step can
        /// leave that step's lines partly written while the next step still runs, and a later
        /// failure overwrites the General.lastError text of an earlier one.
        /// </summary>
        public static void CreateLinesAfterCallTask(TaskSchema tempSourceSubSchema, Mapper mapper)
        {
            try
            {
                iBMapperData mapperData = mapper.MapperData;

                // Remark line marking where the after-call-task block begins; the same four steps
                // (new struct, set text, wrap in LogicLineRemarkLogic, append to the logic unit)
                // are repeated for every remark line below.
                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = " After CallTask";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                //destination files validation
                AfterCallTaskTemplateDestinationFileIsNotExist(tempSourceSubSchema, mapperData);

                // Runs after the template check, so a template destination whose data destination
                // is File gets both the template-file condition and the directory condition.
                AfterCallTaskDestinationError(tempSourceSubSchema, mapperData);

                //xsd validation
                AfterCallTaskDestinationXsdValidate(tempSourceSubSchema, mapperData);

                // Variable assignments are emitted after the file and XSD checks and before any
                // database disconnect.
                AfterCallTaskSetVar(tempSourceSubSchema, mapperData);

                AfterCallTaskDestinationUds(tempSourceSubSchema, mapperData);

                // Destination connections are closed before the source connection below.
                AfterCallTaskDestinationDbDisconect(tempSourceSubSchema, mapper);

                //source db disconnect
                if (tempSourceSubSchema.SourceSchema._schemaType == SchemaTypes.Database)
                {
                    // Only a Database source gets a disconnect line here; any other source type
                    // adds nothing.
                    CreateFirstTask_DataBase.DbDisconnectEval(tempSourceSubSchema.SourceSchema, mapper);
                }

                // Closing banner: a separator remark, a blank remark, the end marker, then two
                // more blank remarks.
                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "------------------------------";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                // With CreateProg.taskId 3 the text is "********  EndTask-3********", with two
                // spaces before EndTask and none after the number.
                CreateProg.LogicLineRemarkStructSet.TextVal = "********  EndTask-" + CreateProg.taskId + "********";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

            }
            catch (Exception exp)
            {
                // The message is prefixed with the class and method name so the failing step can
                // be found from General.lastError alone; returning here skips every remaining line
                // of the block.
                General.lastError = "Error in CreateFirstTask:CreateLinesAfterCallTask: " + exp.Message;
                return;
            }
        }

        private static void AfterCallTaskTemplateDestinationFileIsNotExist(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                // Loops over every destination of the task, so a task with two template
                // destinations gets two file-size checks.
                foreach (Schema tempSchema in tempSourceSubSchema.DestinationsSchemasListCollection)
                {
                    if (tempSchema._schemaType == SchemaTypes.Template)
                    {
                        var template = (Template)tempSchema;

                        // The condition holds when the template file's size evaluates to 0 and is
                        // paired with the "Destination Template File does not exist." message; the
                        // file name is placed inside single quotes as a literal in the generated
                        // expression.
                        CreateFirstTask.erorrCnd = "FileSize(trim(TranslateNR(getFullPath('" + template.TemplateFile + "'))))=0";
                        CreateFirstTask.ErrorMsg(CreateFirstTask.erorrCnd, "Destination Template File does not exist.", 454);

                        //result
                        CreateFirstTask.callTaskCnd = "";
                        // Both shared condition fields are cleared after each ErrorMsg call so the
                        // next check, in this loop or in a later helper, does not start from this
                        // condition's text.
                        CreateFirstTask.erorrCnd = "";

                    }
                }
            }
            catch (Exception exp)
            {
                General.lastError = "Error in CreateFirstTask:AfterCallTaskTemplateDestinationFileIsNotExist: " + exp.Message;
                return;
            }
        }

        private static void AfterCallTaskDestinationError(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                foreach (Schema tempSchema in tempSourceSubSchema.DestinationsSchemasListCollection)
                {
                    // Only destinations written to a file, and only of the four listed schema
                    // types, get a directory check; a Database or variable destination is skipped.
                    if (tempSchema.GetDataDestination() == DataDestination.File)
                    {
                        if (tempSchema._schemaType == SchemaTypes.FlatFile || tempSchema._schemaType == SchemaTypes.XSD || tempSchema._schemaType == SchemaTypes.IFC || tempSchema._schemaType == SchemaTypes.Template)
                        {
                            // RuntimeExpression is read on the next line, right after
                            // setRuntimeExpression is applied with General.DataProvider, so these
                            // two calls must stay in this order.
                            tempSchema.GetDataExpression().setRuntimeExpression(General.DataProvider);

                            CreateFirstTask.erorrCnd = "TranslateNR(getFullPath(" + tempSchema.GetDataExpression().RuntimeExpression + "))";
                            // The full-path expression is embedded twice, once as the text being
                            // cut and once inside the InStr position search against the '%sl%'
                            // token, and the result is wrapped in NOT(iBolt_FileExist(...)), so
                            // the condition holds when the existence check fails, matching the
                            // "Destination directory does not exist." message.
                            CreateFirstTask.erorrCnd = "NOT(iBolt_FileExist (Trim(Flip(Del(Flip(" + CreateFirstTask.erorrCnd + "),1,InStr(Flip(" + CreateFirstTask.erorrCnd + "),trim(TranslateNR ('%sl%'))))))))";
                            CreateFirstTask.ErrorMsg(CreateFirstTask.erorrCnd, "Destination directory does not exist.", 454);

                            //result
                            CreateFirstTask.callTaskCnd = "";
                            CreateFirstTask.erorrCnd = "";

                        }


                    }
                }
            }

            catch (Exception exp)
            {
                General.lastError = "Error in CreateFirstTask:AfterCallTaskDestinationError: " + exp.Message;
                return;
            }
        }


        private static void AfterCallTaskDestinationXsdValidate(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                foreach (Schema tempSchema in tempSourceSubSchema.DestinationsSchemasListCollection)
                {
                    if (tempSchema._schemaType == SchemaTypes.XSD)
                    {
                        var xsd = (XSD)tempSchema;
                        if (xsd.isValidation)
                        {
                        }


                    }
                }
            }
            catch (Exception exp)
            {
                General.lastError = "Error in CreateFirstTask:AfterCallTaskDestinationXsdValidate: " + exp.Message;
                return;
            }
        }
        
        private static void AfterCallTaskSetVar(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                foreach (Schema tempSchema in tempSourceSubSchema.DestinationsSchemasListCollection)
                {
                    // Only destinations whose data goes to a variable get an assignment line; the
                    // assigned value is the generated field id from
                    // GenerateInfo.VarDataUniPaasFieldId.
                    if (tempSchema.GetDataDestination() == DataDestination.Variable)
                    {
                        string varDataUnipaasId = tempSchema.GenerateInfo.VarDataUniPaasFieldId;

                        if (tempSchema._schemaType == SchemaTypes.XSD || tempSchema._schemaType == SchemaTypes.IFC)
                        {
                            var xsd = (XSD)tempSchema;

                            // The encoding strings are compared exactly, so "UTF-16" wraps the
                            // field id as BlobAddBom(id,2) and "UTF-8" as BlobAddBom(id,1); any
                            // other value, including a lower-case "utf-8", leaves the id
                            // unwrapped. For example field id F5 with UTF-8 becomes
                            // "BlobAddBom(F5,1)".
                            if (xsd.xsdData.xmlFileEncoding == "UTF-16")
                                varDataUnipaasId = "BlobAddBom(" + varDataUnipaasId + ",2)";
                            if (xsd.xsdData.xmlFileEncoding == "UTF-8")
                                varDataUnipaasId = "BlobAddBom(" + varDataUnipaasId + ",1)";
                            
                        }


                        //setting var= data unipaas field
                         AddExp.InsertExp(VarSetGet.VarSet(tempSchema.GetDataExpression().ExpressionVal, varDataUnipaasId, "", mapperData.BPID, mapperData.FlowID), "B", true);
                         // The evaluate line takes CreateProg.LastExp, read straight after the
                         // InsertExp call above, so it depends on that call having run first and
                         // must stay directly after it; its condition is set to "Y".
                         CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                         CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                         CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                         CreateProg.LogicLineEvalStructSet.CndisYes = true;
                         CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                         CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);

                    }
                }
            }

            catch (Exception exp)
            {
                General.lastError = "Error in CreateFirstTask:AfterCallTaskSetVar: " + exp.Message;
                return;
            }
        }


        private static void AfterCallTaskDestinationUds(TaskSchema tempSourceSubSchema, iBMapperData mapperData)
        {
            try
            {
                foreach (Schema tempSchema in tempSourceSubSchema.DestinationsSchemasListCollection)
                {
                    if (tempSchema._schemaType == SchemaTypes.UDS)
                    {
                    }

                }
            }
            catch (Exception exp)
            {
                General.lastError = "Error in CreateFirstTask:AfterCallTaskDestinationUds: " + exp.Message;
                return;
            }
        }

        private static void AfterCallTaskDestinationDbDisconect(TaskSchema tempSourceSubSchema, Mapper mapper)
        {
            try
            {
                //destination db disconnect
                foreach (Schema tempSchema in tempSourceSubSchema.DestinationsSchemasListCollection)
                {
                    // Each Database destination gets its own disconnect line, in collection order,
                    // through the same DbDisconnectEval used for the source.
                    if (tempSchema._schemaType == SchemaTypes.Database)
                    {
                        CreateFirstTask_DataBase.DbDisconnectEval(tempSchema, mapper);
                    }

                }

            }
            catch (Exception exp)
            {
                General.lastError = "Error in CreateFirstTask:AfterCallTaskDestinationDbDisconect: " + exp.Message;
                return;
            }
        
        }

        

    }
}
