/*
 * Builds the destination step for a CallFlow schema by adding one raise-event logic line to the
 * shared CreateProg.LogicUnitRS and then hanging sixteen argument lines off it. Each expression is
 * created through AddExp.InsertExp and read back from CreateProg.LastExp, so every InsertExp call
 * must directly precede the step that consumes it. Any exception is caught per method and stored
 * in General.lastError rather than rethrown.
 */
using System;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    class CallFlow_DestinationBuilder
    {
        /// <summary>
        /// Entry point used by DestinationBuilder_.Build(CallFlow); failures are recorded in
        /// General.lastError and do not reach the caller.
        /// </summary>
        public static void InsertCallFlow_DestinationBuilder(CallFlow schema)
        {
            try
            {
                RaiseEvent(schema);
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in CallFlow_DestinationBuilder:InsertCallFlow_DestinationBuilder: " + generalException.Message;
            }
        }

        /// <summary>
        /// Creates the raise-event line, stores it in CreateProg.LogicLineRaiseEvent and appends it
        /// to the logic unit before any arguments are built, because RaiseEventArgGeneral attaches
        /// to whatever that field holds.
        /// </summary>
        private static void RaiseEvent(CallFlow schema)
        {
            try
            {
                // The next line reads CreateProg.LastExp, so this call must leave the new
                // expression there for it to become the event expression.
                AddExp.InsertExp("'InvokeFlow'", "A", false);

                CreateProg.LogicLineRaiseEventStructSet = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRaiseEventStruct();
                CreateProg.LogicLineRaiseEventStructSet.EventExpVal = CreateProg.LastExp;
                // The condition is set both as the flag and as the literal "Y".
                CreateProg.LogicLineRaiseEventStructSet.CndisYes = true;
                CreateProg.LogicLineRaiseEventStructSet.ConditionVal = "Y";

                CreateProg.LogicLineRaiseEvent = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRaiseEventLogic(CreateProg.LogicLineRaiseEventStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRaiseEvent);

                // Runs only after the event line is in place, because the arguments are added to
                // that line.
                RaiseEventArg(schema);
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in CallFlow_DestinationBuilder:RaiseEvent: " + generalException.Message;
            }
        }

        private static void RaiseEventArg(CallFlow schema)
        {
            try
            {
                // Arguments are positional: each InsertExp/RaiseEventArgGeneral pair appends the
                // next one, so BPID is first, FlowID second, then fourteen fixed values, sixteen
                // in total, and reordering these pairs changes the call.
                AddExp.InsertExp(schema.callFlowData.BPID.ToString(), "N", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp(schema.callFlowData.FlowID.ToString(), "N", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("0", "N", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("1", "N", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("0", "N", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("Null()", "*", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("Null()", "*", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("Null()", "*", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("0", "N", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("1", "N", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("Null()", "*", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("0", "N", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("0", "N", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("0", "N", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("''", "*", false);
                RaiseEventArgGeneral();

                AddExp.InsertExp("7", "N", false);
                RaiseEventArgGeneral();
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in CallFlow_DestinationBuilder:RaiseEventArg: " + generalException.Message;
            }
        }

        /// <summary>
        /// Wraps CreateProg.LastExp in an argument line and adds it to the current
        /// CreateProg.LogicLineRaiseEvent, so it depends on RaiseEvent having set that field and on
        /// an InsertExp call just before it.
        /// </summary>
        private static void RaiseEventArgGeneral()
        {
            try
            {
                CreateProg.LogicLineRaiseEventArgStructSet = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRaiseEventArgStruct();
                CreateProg.LogicLineRaiseEventArgStructSet.ExpressionVal = CreateProg.LastExp;

                CreateProg.LogicLineRaiseEventArg = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRaiseEventArgLogic(CreateProg.LogicLineRaiseEventArgStructSet);
                CreateProg.LogicLineRaiseEvent.AddLogicLineEventArg(CreateProg.LogicLineRaiseEventArg);
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in CallFlow_DestinationBuilder:RaiseEventArgGeneral: " + generalException.Message;
            }
        }
    }
}
