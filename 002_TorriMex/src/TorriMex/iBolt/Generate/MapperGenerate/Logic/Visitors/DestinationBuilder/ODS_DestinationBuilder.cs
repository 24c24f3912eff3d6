/*
 * Generates a call-task line for an ODS destination schema. ODSSetCallProg adds the line to
 * CreateProg.LogicUnitRS and then ODSSetCallProgArg attaches its arguments in a fixed positional
 * order: four expression arguments, variable arguments for the root's child fields that pass the
 * node type test, six more expression arguments, then five skipped ones. Each expression argument
 * reads CreateProg.LastExp right after an InsertExp call, and every helper appends to
 * CreateProg.LogicLineCallTask, so the call line must exist first. Exceptions are caught per
 * method and only their message is kept in General.lastError.
 */
using System;
using ibDataMapperGenerate.Classes;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    class ODS_DestinationBuilder
    {
        public static void InsertODS_DestinationBuilder(ODS schema)
        {
            try
            {
                ODSSetCallProg(schema);
            }
            catch (Exception e)
            {
                General.lastError = "Error in ODS_DestinationBuilder:InsertODS_DestinationBuilder: " + e.Message;
            }
        }

        private static void ODSSetCallProg(ODS schema)
        {
            try
            {
                // The call line is stored in CreateProg.LogicLineCallTask, which every argument
                // helper below appends to, so it must be created before ODSSetCallProgArg runs.
                CreateProg.LogicLineCallTaskStructSet = new LogicLineCallTaskStruct();
                CreateProg.LogicLineCallTaskStructSet.CndisYes = true;
                CreateProg.LogicLineCallTaskStructSet.ConditionVal = "Y";
                CreateProg.LogicLineCallTaskStructSet.OperationTypeVal = "P";
                CreateProg.LogicLineCallTaskStructSet.IsCalTaskComp = true;
                // The arguments added below are positional and must follow the parameter order of
                // the task these fixed identifiers select.
                CreateProg.LogicLineCallTaskStructSet.TaskIdComp = 2;
                CreateProg.LogicLineCallTaskStructSet.TaskIdObj = 14;
                CreateProg.LogicLineCallTask = new LogicLineCallTaskLogic(CreateProg.LogicLineCallTaskStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineCallTask);

                ODSSetCallProgArg(schema);
            }
            catch (Exception e)
            {
                General.lastError = "Error in ODS_DestinationBuilder:ODSSetCallProg: " + e.Message;
            }
        }

        private static void ODSSetCallProgArg(ODS schema)
        {
            try
            {
                //p_serverid
                AddExp.InsertExp("VarCurrN ('P_ServerID')", "*", false);
                ODSSetCallProgArgExpGeneral(false);

                //p_fsid
                AddExp.InsertExp("VarCurrN ('P_FSID')", "*", false);
                ODSSetCallProgArgExpGeneral(false);

                //p_tablename
                AddExp.InsertExp("'" + schema.ODSNameWithoutScope + "'", "*", false);
                ODSSetCallProgArgExpGeneral(false);

                //p_dbscheme
                AddExp.InsertExp("'ANLDTB'", "*", false);
                ODSSetCallProgArgExpGeneral(false);
                // Field arguments sit between the fourth and fifth expression arguments, so the
                // number of fields shifts the position of every later argument.
                ODSSetCallProgArgAllFilds(schema);

                //p_uniquestoreitems
                AddExp.InsertExp("1", "*", false);
                ODSSetCallProgArgExpGeneral(false);

                //p_globallocal
                AddExp.InsertExp(schema.globalLocal.ToString(), "*", false);
                ODSSetCallProgArgExpGeneral(false);

                //p_onlyifmodified
                AddExp.InsertExp("0", "*", false);
                ODSSetCallProgArgExpGeneral(false);

                //p_bpid
                AddExp.InsertExp("VarCurrN ('P_BPID')", "*", false);
                ODSSetCallProgArgExpGeneral(false);

                //p_flowid
                AddExp.InsertExp("VarCurrN ('P_FlowID')", "*", false);
                ODSSetCallProgArgExpGeneral(false);

                //p_stepid
                AddExp.InsertExp("VarCurrN ('P_StepID')", "*", false);
                ODSSetCallProgArgExpGeneral(false);

                #region skiping args: 3, 4 ,5 ,6, 7
                //p_instchrono
                ODSSetCallProgArgExpGeneral(true);

                //p_instance
                ODSSetCallProgArgExpGeneral(true);

                //p_variablenames
                ODSSetCallProgArgExpGeneral(true);

                //p_variables
                ODSSetCallProgArgExpGeneral(true);

                //p_sqlstatementlen
                ODSSetCallProgArgExpGeneral(true);
                #endregion
            }
            catch (Exception e)
            {
                General.lastError = "Error in ODS_DestinationBuilder:ODSSetCallProgArg: " + e.Message;
            }
        }

        private static void ODSSetCallProgArgAllFilds(ODS schema)
        {
            try
            {
                foreach (Field field in schema.RootField.arrayFieldsSons)
                {
                    if (field.nodeType != default(NodeType) || field.nodeType == null)
                    {
                        CreateProg.LogicLineCallTaskArgStructSet = new LogicLineCallTaskArgStruct();
                        // Fields pass their variable by UniPaasFieldId rather than by an
                        // expression, so this loop does not touch LastExp.
                        CreateProg.LogicLineCallTaskArgStructSet.VariableVal = field.GenerateInfo.UniPaasFieldId;
                        CreateProg.LogicLineCallTaskArgStructSet.IsNotSkip = true;
                        CreateProg.LogicLineCallTaskArgStructSet.IsCalTaskParentAndVar = false;
                        CreateProg.LogicLineCallTaskArg = new LogicLineCallTaskArgLogic(CreateProg.LogicLineCallTaskArgStructSet);
                        CreateProg.LogicLineCallTask.AddLogicLineCallTaskArg(CreateProg.LogicLineCallTaskArg);
                    }
                }
            }
            catch (Exception e)
            {
                General.lastError = "Error in ODS_DestinationBuilder:ODSSetCallProgArgAllFilds: " + e.Message;
            }
        }

        /// <summary>
        /// Adds one argument to the current call line: with skip true it is marked skipped and has
        /// no expression, otherwise it carries CreateProg.LastExp.
        /// </summary>
        private static void ODSSetCallProgArgExpGeneral(bool skip)
        {
            try
            {
                CreateProg.LogicLineCallTaskArgStructSet = new LogicLineCallTaskArgStruct();

                //Skip This
                if (skip)
                {
                    CreateProg.LogicLineCallTaskArgStructSet.IsNotSkip = false;
                }
                else //Use This
                {
                    CreateProg.LogicLineCallTaskArgStructSet.ExpressionVal = CreateProg.LastExp;
                    CreateProg.LogicLineCallTaskArgStructSet.IsNotSkip = true;
                }

                CreateProg.LogicLineCallTaskArgStructSet.IsCalTaskParentAndVar = false;
                CreateProg.LogicLineCallTaskArg = new LogicLineCallTaskArgLogic(CreateProg.LogicLineCallTaskArgStructSet);
                CreateProg.LogicLineCallTask.AddLogicLineCallTaskArg(CreateProg.LogicLineCallTaskArg);
            }
            catch (Exception e)
            {
                // A failure before the argument is added leaves the list one short, shifting every
                // later argument by one position.
                General.lastError = "Error in ODS_DestinationBuilder:ODSSetCallProgArgExpGeneral: " + e.Message;
            }
        }

    }
}
