/*
 * Turns a complex field's mapping settings into logic lines appended to CreateProg.LogicUnitRS.
 * Each method casts the Field argument to ComplexField, so other field kinds throw
 * InvalidCastException. MultyUpdate emits one evaluate line per multi-update entry.
 * OpenBlockCondition may open a block and records in CreateSubStep.DestinationBlockOpen whether it
 * did. CloseBlockCondition reads that flag, so it must follow the OpenBlockCondition call for the
 * same field.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Classes;

using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using Microsoft.VisualStudio.Project;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors
{
    public static class ComplexDefinition
    {
        /// <summary>
        /// Gets index and value assignes into condition for multy first update
        /// </summary>
        /// <param name="field"></param>
        public static void MultyUpdate(Field field)
        {
          
            ComplexField f = (ComplexField)field;
           
            // A null list emits nothing, and an empty list also emits nothing.
            if (f.MultpUpdates != null)
            {
                string expVar, expCon;
                foreach (TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.MultyUpdateNS.MultyUpdate multi in f.MultpUpdates)
                {
                    // RuntimeExpression is read only after setRuntimeExpression has filled it from
                    // General.DataProvider, and this order is kept for all three expressions.
                    multi.VariableExp.setRuntimeExpression(General.DataProvider);
                    expVar = multi.VariableExp.RuntimeExpression;
                    multi.Expression.setRuntimeExpression(General.DataProvider);
                    // The "<$MG_VALUE$>" token in the variable expression is replaced by the value
                    // expression's runtime text, so the two become one expression.
                    expVar = expVar.Replace("<$MG_VALUE$>", multi.Expression.RuntimeExpression);
                    multi.Condition.setRuntimeExpression(General.DataProvider);
                    expCon = multi.Condition.RuntimeExpression;

                    // A new struct is created for every entry, so condition settings from a
                    // previous entry cannot carry over.
                    CreateProg.LogicLineEvalStructSet = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineEvalStruct();
                    AddExp.InsertExp(expVar, "A", false);
                    // InsertExp leaves its result in CreateProg.LastExp, so the value is copied
                    // out before the condition insert overwrites it.
                    CreateProg.LogicLineEvalStructSet.ExpressionVal = CreateProg.LastExp;
                    
                    // With a condition, that expression is inserted and referenced by ConditionExp
                    // with CndisYes false. A null or empty condition instead sets CndisYes true
                    // with the fixed ConditionVal "Y".
                    if (!string.IsNullOrEmpty(expCon))
                    {
                        AddExp.InsertExp(expCon, "L", false);
                        CreateProg.LogicLineEvalStructSet.CndisYes = false;

                        CreateProg.LogicLineEvalStructSet.ConditionExp = CreateProg.LastExp.ToString();                      
                        
                    }
                    else
                    {
                        CreateProg.LogicLineEvalStructSet.CndisYes = true;
                        CreateProg.LogicLineEvalStructSet.ConditionVal = "Y";
                    }
                   
                    CreateProg.LogicLineEval = new LogicLineEvalLogic(CreateProg.LogicLineEvalStructSet);

                    // Each entry adds exactly one line, in list order.
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEval);
                }
            }

        }   
    
    
    
    
    

        /// <summary>
        /// check if the field has a condition; if yes open an IF block for it
        /// </summary>
        /// <param name="field"></param>
        public static void OpenBlockCondition(Field field)
        {
            ComplexField f = (ComplexField)field;
            // A block is opened only when the condition object exists and has a non-empty
            // ExpressionVal.
            if (f.conditionObj != null && !string.IsNullOrEmpty(f.conditionObj.ExpressionVal))
            {
                f.conditionObj.setRuntimeExpression(General.DataProvider);
                string CndRunTIme = f.conditionObj.RuntimeExpression;
                AddExp.InsertExp(CndRunTIme, "L", false);

                //We need to open a IF like statement when the block open ture destination condition

                CreateProg.LogicLineBLOCKStructSet = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineBlockStruct();
                CreateProg.LogicLineBLOCKStructSet.Type = XmlSerializationHowTo.BLOCKType.I;
                // The block's condition refers to the expression that InsertExp just stored in
                // LastExp.
                CreateProg.LogicLineBLOCKStructSet.ConditionExp = CreateProg.LastExp.ToString();
                CreateProg.LogicLineBLOCKStructSet.CndisYes = false;
                CreateProg.LogicLineBlock = new LogicLineBlockLogic(CreateProg.LogicLineBLOCKStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineBlock);

                // The flag is set on both paths, so a true left by an earlier field cannot cause
                // an extra end-block later.
                CreateSubStep.DestinationBlockOpen = true;
                return;
            }
            CreateSubStep.DestinationBlockOpen = false;
        }

        /// <summary>
        /// Appends an end-block line only when the last OpenBlockCondition opened one. The flag is
        /// left as it is until the next OpenBlockCondition sets it.
        /// </summary>
        public static void CloseBlockCondition()
        {
            if (CreateSubStep.DestinationBlockOpen)
            {
                CreateProg.LogicLineEndBlock = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineEndBlkLogic();
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEndBlock);
            }
        }
    }
}
