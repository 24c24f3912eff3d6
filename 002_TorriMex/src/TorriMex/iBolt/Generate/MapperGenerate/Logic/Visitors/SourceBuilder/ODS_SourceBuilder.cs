/*
 * Generates the uniPaaS logic lines that read an ODS source, working through the shared CreateProg
 * state, where each expression added with AddExp.InsertExp is then referenced as
 * CreateProg.LastExp. InsertODSSourceBuilder runs four steps in a fixed order: it stores the ODS
 * array count in a parameter, opens a loop block over that count when needed, emits a call
 * carrying the ODS name, scope, current index and field arguments, and finally updates one
 * held-back field with the index. ODS_TaskPropertyes.DestinationDBOrUDSExisting chooses between a
 * LoopCounter() index inside a loop block and a Counter(0) index with no block, so the
 * task-properties pass must already have set it for this schema. Each step writes failures to
 * General.lastError without rethrowing, so later steps still run.
 */
using System;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;


namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.SourceBuilder
{
    class ODS_SourceBuilder
    {
        /// <summary>
        /// The order matters: arguments attach to the call line created just before them, and
        /// UpdateFieldIndex needs the field id chosen while those arguments were built.
        /// </summary>
        public static void InsertODSSourceBuilder(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                SetParam(schema);
                LoopOfODSSource(schema);
                CallProgODSGet(schema);
                UpdateFieldIndex(schema);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in ODS_SourceBuilder:InsertODSSourceBuilder: " + ex.Message;
            }
        }

        static void SetParam(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                // Both expressions are inserted back to back so the evaluate line below can
                // address them as LastExp - 1 and LastExp.
                AddExp.InsertExp("Counter(0)=1", "L", false );
                // The parameter name carries the schema id, so SchemaID 7 gives 'ODSArrayCnt_7'.
                // The loop condition here and the end-task condition in ODS_TaskPropertyes read
                // the same name, so all three strings must stay in step.
                AddExp.InsertExp("SetParam('ODSArrayCnt_" + schema.SchemaID + "',ODSArrayCnt('" + schema.ODSNameWithoutScope + "'," + schema.globalLocal + "))", "L", false);
                CreateProg.LogicLineEvalStructSet = new LogicLineEvalStruct();
                // The condition is the Counter(0)=1 expression, one number below the SetParam
                // expression that is used as the value.
                CreateProg.LogicLineEvalStructSet.ConditionExp = (CreateProg.LastExp - 1).ToString();
                CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                CreateProg.LogicLineEvalStructSet.CndisYes = false;
                CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in ODS_SourceBuilder:SetParam: " + ex.Message;
            }
        }
        static void LoopOfODSSource(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                // This block is added only when no UDS or INSERT database destination was found.
                // Otherwise the task's own end condition steps Counter(0) through the entries and
                // no block is opened.
                if (!ODS_TaskPropertyes.DestinationDBOrUDSExisting)
                {
                    // Loop condition compares LoopCounter() with the stored count, e.g. a count of
                    // 3 admits passes 1, 2 and 3.
                    AddExp.InsertExp("LoopCounter ()<=getparam('ODSArrayCnt_" + schema.SchemaID + "')", "L", false);
                    CreateProg.LogicLineBLOCKStructSet = new LogicLineBlockStruct();
                    CreateProg.LogicLineBLOCKStructSet.Type = XmlSerializationHowTo.BLOCKType.L;
                    CreateProg.LogicLineBLOCKStructSet.ConditionExp = CreateProg.LastExp.ToString();
                    CreateProg.LogicLineBLOCKStructSet.CndisYes = false;
                    CreateProg.LogicLineBlock = new LogicLineBlockLogic(CreateProg.LogicLineBLOCKStructSet);
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineBlock);
                    // Marks the block as open for other code to see; nothing in this class closes
                    // it.
                    CreateSubStep.SourceBlockOpen = true;
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in ODS_SourceBuilder:LoopOfODSSource: " + ex.Message;
            }
        }
        /// <summary>
        /// Stores the new call in CreateProg.LogicLineCallTask, which every argument added
        /// afterwards attaches to, so no other call line may be created before CallProgArgODSGet
        /// finishes.
        /// </summary>
        static void CallProgODSGet(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                CreateProg.LogicLineCallTaskStructSet = new LogicLineCallTaskStruct();
                CreateProg.LogicLineCallTaskStructSet.CndisYes = true;
                CreateProg.LogicLineCallTaskStructSet.ConditionVal = "Y";
                CreateProg.LogicLineCallTaskStructSet.OperationTypeVal = "P";
                CreateProg.LogicLineCallTaskStructSet.IsCalTaskComp = true;
                CreateProg.LogicLineCallTaskStructSet.TaskIdComp = 2;
                CreateProg.LogicLineCallTaskStructSet.TaskIdObj = 11;
                CreateProg.LogicLineCallTask = new LogicLineCallTaskLogic(CreateProg.LogicLineCallTaskStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineCallTask);
                CallProgArgODSGet(schema);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in ODS_SourceBuilder:CallProgODSGet: " + ex.Message;
            }
        }
        /// <summary>
        /// Arguments go in a fixed order: quoted ODS name, VarCurrN('P_FSID'), the globalLocal
        /// value, the entry index, the field variables, and one trailing skipped argument. Each
        /// InsertExp is followed at once by CallProgArgGeneralExpODSGet(false), which reads
        /// LastExp, so nothing may insert an expression between them.
        /// </summary>
        static void CallProgArgODSGet(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                // Quotes turn the name into a string literal, e.g. Orders becomes 'Orders'.
                AddExp.InsertExp("'" + schema.ODSNameWithoutScope + "'", "*", false);
                CallProgArgGeneralExpODSGet(false);
                AddExp.InsertExp("VarCurrN ('P_FSID')", "*", false);
                CallProgArgGeneralExpODSGet(false);
                AddExp.InsertExp(schema.globalLocal.ToString(), "*", false);
                CallProgArgGeneralExpODSGet(false);
                // Uses the same index choice as UpdateFieldIndex, so the call and the update use
                // the same counter.
                if (!ODS_TaskPropertyes.DestinationDBOrUDSExisting)
                {
                    AddExp.InsertExp("LoopCounter()", "*", false);
                }
                else
                {
                    AddExp.InsertExp("Counter(0)", "*", false);
                }
                CallProgArgGeneralExpODSGet(false);
                CallProgArgFildsODSGet(schema);
                CallProgArgGeneralExpODSGet(true);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in ODS_SourceBuilder:CallProgArgODSGet: " + ex.Message;
            }
        }
        /// <summary>
        /// Holds the first non-element field id from the last CallProgArgFildsODSGet run, and
        /// UpdateFieldIndex reads it. It is never cleared, so a schema with no non-element children
        /// leaves the previous value in place.
        /// </summary>
        public static string UpdateFieldIndex_UniPaasFieldId;
        /// <summary>
        /// Get the unitpaas fieldid parameter and insert into CreateProg.LogicLineCallTaskArgLogic
        /// </summary>
        static void CallProgArgFildsODSGet(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                int count = 0;
                // Walks only the direct children of RootField, in collection order. Element nodes
                // are skipped and do not advance count.
                foreach (Field fld in schema.RootField.arrayFieldsSons)
                {
                    if (fld.nodeType != NodeType.Element)
                    { 
                        count += 1;

                        // The first non-element field is held back to receive the index through
                        // UpdateFieldIndex, and each later one becomes a variable argument. For
                        // children A, B, C and D where only B is an element, A is held back and C
                        // then D are passed.
                        if (count == 1)
                        {
                            UpdateFieldIndex_UniPaasFieldId = fld.GenerateInfo.UniPaasFieldId;
                        }
                        else
                        {
                            CreateProg.LogicLineCallTaskArgStructSet = new LogicLineCallTaskArgStruct();
                            CreateProg.LogicLineCallTaskArgStructSet.VariableVal = fld.GenerateInfo.UniPaasFieldId;
                            CreateProg.LogicLineCallTaskArgStructSet.IsNotSkip = true;
                            CreateProg.LogicLineCallTaskArgStructSet.IsCalTaskParentAndVar = false;
                            CreateProg.LogicLineCallTaskArg = new LogicLineCallTaskArgLogic(CreateProg.LogicLineCallTaskArgStructSet);
                            CreateProg.LogicLineCallTask.AddLogicLineCallTaskArg(CreateProg.LogicLineCallTaskArg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in ODS_SourceBuilder:CallProgArgFildsODSGet: " + ex.Message;
            }
        }
        /// <summary>
        /// Appends one argument to the current call line. With skip false it carries
        /// CreateProg.LastExp, so the caller must insert its expression just before; with skip true
        /// it has no expression and IsNotSkip false.
        /// </summary>
        static void CallProgArgGeneralExpODSGet(bool skip)
        {
            try
            {
                CreateProg.LogicLineCallTaskArgStructSet = new LogicLineCallTaskArgStruct();
                if (skip)
                {
                    CreateProg.LogicLineCallTaskArgStructSet.IsNotSkip = false;
                }
                else
                {
                    CreateProg.LogicLineCallTaskArgStructSet.ExpressionVal = CreateProg.LastExp;
                    CreateProg.LogicLineCallTaskArgStructSet.IsNotSkip = true;
                }
                CreateProg.LogicLineCallTaskArgStructSet.IsCalTaskParentAndVar = false;
                CreateProg.LogicLineCallTaskArg = new LogicLineCallTaskArgLogic(CreateProg.LogicLineCallTaskArgStructSet);
                CreateProg.LogicLineCallTask.AddLogicLineCallTaskArg(CreateProg.LogicLineCallTaskArg);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in ODS_SourceBuilder:CallProgArgGeneralExpODSGet: " + ex.Message;
            }
        }
        /// <summary>
        /// Inserts the same index expression CallProgArgODSGet used and adds an update with
        /// ConditionVal "Y", which always assigns that index to the field id held in
        /// UpdateFieldIndex_UniPaasFieldId.
        /// </summary>
        static void UpdateFieldIndex(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                if (!ODS_TaskPropertyes.DestinationDBOrUDSExisting)
                {
                    AddExp.InsertExp("LoopCounter()", "L", false);
                }
                else
                {
                    AddExp.InsertExp("Counter(0)", "L", false);
                }
                CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                CreateProg.LogicLineUpdtStructSet.VariableVal = UpdateFieldIndex_UniPaasFieldId;
                CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                CreateProg.LogicLineUpdt = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineUpdt);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in ODS_SourceBuilder:UpdateFieldIndex: " + ex.Message;
            }
        }
    }
}
