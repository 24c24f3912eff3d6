/*
 * Builds a LogicUnit from a LogicUnitStruct and collects its logic lines. The RecordMain flag
 * selects one of two shapes. A record-main unit gets total-variable and total-virtual counters and
 * a fixed engine directive. Any other unit gets an error trigger, an Expanded flag, an optional
 * TXT when IsFunction is set, and event details from the input. CreateClass, InitDefault and
 * UpdateData all test RecordMain the same way, so each step only touches children the first step
 * allocated. Logic lines are attached afterwards through AddLogicLinesLogicLine.
 */
using System.Collections.Generic;
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicUnitLogic
    {
        public LogicUnit LogicUnitUniPaas;

        /// <summary>
        /// Accepts any LogicLineLogic subclass, appends its LogicLinesLogicLineUniPaas, and
        /// rebuilds LogicLines from the full list. Lines therefore keep the order in which they
        /// were added, and duplicates are not filtered.
        /// </summary>
        public void AddLogicLinesLogicLine(LogicLineLogic logicLine)
        {
            LogicLinesLogicLineUniCollection.Add(logicLine.LogicLinesLogicLineUniPaas);
            LogicUnitUniPaas.LogicLines = LogicLinesLogicLineUniCollection.ToArray();
        }

        public List<LogicLinesLogicLine> LogicLinesLogicLineUniCollection = new List<LogicLinesLogicLine>();

        public LogicUnitLogic(LogicUnitStruct logicUnitStructGet)
        {
            CreateClass(logicUnitStructGet);
    
            InitDefault(logicUnitStructGet);
            UpdateData(logicUnitStructGet);
        }

        /// <summary>
        /// Each non-zero count gets a new VAL_INT_TYPE, replacing any counter object set earlier,
        /// including on a non-record-main unit where CreateClass never allocated one. A count of 0
        /// leaves the existing counter as it was. For example, SetTotalVars(12, 0) sets
        /// _TotalVariabls to 12 and keeps _TotalVirtuals.
        /// </summary>
        public void SetTotalVars(int totalVariabls, int totalVirtuals)
        {
            if (totalVariabls != 0)
            {
                LogicUnitUniPaas._TotalVariabls = new VAL_INT_TYPE();
                LogicUnitUniPaas._TotalVariabls.val = totalVariabls;
                LogicUnitUniPaas._TotalVariabls.valSpecified = true;
            }
            if (totalVirtuals != 0)
            {
                LogicUnitUniPaas._TotalVirtuals = new VAL_INT_TYPE();
                LogicUnitUniPaas._TotalVirtuals.val = totalVirtuals;
                LogicUnitUniPaas._TotalVirtuals.valSpecified = true;
            }
        }

        private void CreateClass(LogicUnitStruct logicUnitStructGet)
        {
            LogicUnitUniPaas = new LogicUnit();
            LogicUnitUniPaas.Level = new Level();
            LogicUnitUniPaas.Type = new Type();
            LogicUnitUniPaas._DspTemplate = new VAL_INT_TYPE();
            LogicUnitUniPaas._HeaderPosition = new VAL_INT_TYPE();
            LogicUnitUniPaas.Scope = new VAL_STRING_TYPE();
            LogicUnitUniPaas.EngineDirective = new VAL_STRING_TYPE();
            LogicUnitUniPaas.ShowMessage = new Y_N_EXP_TYPE();
            LogicUnitUniPaas.Condition = new VAL_EXP_TYPE();
            // Counters are allocated only for record-main units, and ErrorTrigger, TXT and
            // Expanded only for the others; the later steps follow the same split.
            if (logicUnitStructGet.RecordMain)
            {
                LogicUnitUniPaas._TotalVariabls = new VAL_INT_TYPE();
                LogicUnitUniPaas._TotalVirtuals = new VAL_INT_TYPE();
            }
            LogicUnitUniPaas.Event = new Event();
            LogicUnitUniPaas.Event.EventType = new VAL_STRING_TYPE();
            if (!logicUnitStructGet.RecordMain)
                LogicUnitUniPaas.Event.ErrorTrigger = new VAL_INT_TYPE();
            LogicUnitUniPaas.Event.PublicObject = new PUBLIC_OBJECT_TYPE();
            if (!logicUnitStructGet.RecordMain)
            {
                if (logicUnitStructGet.IsFunction)
                    LogicUnitUniPaas.TXT = new VAL_STRING_TYPE();
                LogicUnitUniPaas.Expanded = new Y_N_EXP_TYPE();
            }
        }

        private void InitDefault(LogicUnitStruct logicUnitStructGet)
        {
            // RecordMain true gives id 1 and header position 1; false gives id 4 and header
            // position 3.
            if (logicUnitStructGet.RecordMain)
                LogicUnitUniPaas.id = 1;
            else
                LogicUnitUniPaas.id = 4;
            LogicUnitUniPaas.idSpecified = true;

            LogicUnitUniPaas.propagate = 78;

            LogicUnitUniPaas._DspTemplate.val = 0;
            LogicUnitUniPaas._DspTemplate.valSpecified = true;

            if (logicUnitStructGet.RecordMain)
                LogicUnitUniPaas._HeaderPosition.val = 1;
            else
                LogicUnitUniPaas._HeaderPosition.val = 3;
            LogicUnitUniPaas._HeaderPosition.valSpecified = true;

            LogicUnitUniPaas.Scope.val = "S";

            // A record-main unit keeps this fixed S directive, while for any other unit UpdateData
            // overwrites EngineDirective from the input.
            if (logicUnitStructGet.RecordMain)
                LogicUnitUniPaas.EngineDirective.val = "S";

            LogicUnitUniPaas.ShowMessage.val = "Y";
            LogicUnitUniPaas.Condition.val = "89";

            LogicUnitUniPaas.Event.EventType.val = "S";
            if (!logicUnitStructGet.RecordMain)
            {
                // TXT gets a fixed name here and is never taken from the input. It is written only
                // when IsFunction is set, which is when CreateClass allocated it.
                if (logicUnitStructGet.IsFunction)
                    LogicUnitUniPaas.TXT.val = "GetSqlStmt";
                LogicUnitUniPaas.Expanded.val = "1";
            }
        }

        private void UpdateData(LogicUnitStruct logicUnitStructGet)
        {
            LogicUnitUniPaas.Level.val = logicUnitStructGet.LevelVal;
            LogicUnitUniPaas.Type.val = logicUnitStructGet.TypeVal;
            if (!logicUnitStructGet.RecordMain)
                LogicUnitUniPaas.EngineDirective.val = logicUnitStructGet.EngineDirectiveVal;

            // Counters from the struct are written only when non-zero, so a record-main unit with
            // both totals 0 keeps the allocated counters without values.
            if (logicUnitStructGet.RecordMain)
            {
                if (logicUnitStructGet.TotalVariablsVal != 0)
                {
                    LogicUnitUniPaas._TotalVariabls.val = logicUnitStructGet.TotalVariablsVal;
                    LogicUnitUniPaas._TotalVariabls.valSpecified = true;
                }
                if (logicUnitStructGet.TotalVirtualsVal != 0)
                {
                    LogicUnitUniPaas._TotalVirtuals.val = logicUnitStructGet.TotalVirtualsVal;
                    LogicUnitUniPaas._TotalVirtuals.valSpecified = true;
                }
            }

            // For non-record-main units, EventType from the input replaces the S default. A zero
            // ErrorTrigger, comp or obj leaves that value and its Specified flag untouched.
            if (!logicUnitStructGet.RecordMain)
            {
                LogicUnitUniPaas.Event.EventType.val = logicUnitStructGet.EventEventTypeVal;
                if (logicUnitStructGet.EventErrorTriggerVal != 0)
                {
                    LogicUnitUniPaas.Event.ErrorTrigger.val = logicUnitStructGet.EventErrorTriggerVal;
                    LogicUnitUniPaas.Event.ErrorTrigger.valSpecified = true;
                }
                if (logicUnitStructGet.EventPublicObjectComp != 0)
                {
                    LogicUnitUniPaas.Event.PublicObject.comp = logicUnitStructGet.EventPublicObjectComp;
                    LogicUnitUniPaas.Event.PublicObject.compSpecified = true;
                }
                if (logicUnitStructGet.EventPublicObjectObj != 0)
                {
                    LogicUnitUniPaas.Event.PublicObject.obj = logicUnitStructGet.EventPublicObjectObj;
                    LogicUnitUniPaas.Event.PublicObject.objSpecified = true;
                }
            }

        }



    }
}
