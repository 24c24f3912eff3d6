/*
 * Drives generation of one mapper step: it stores the step key in the static FullBpFlowStep, then
 * creates the program, its first task and its sub-task, in that order. Any exception is recorded
 * in General.lastError and not rethrown.
 */
using System;
using TorriMex.iBolt.MapperNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using System.Windows.Controls;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    public static class CreateMapperStep
    {
        public static string FullBpFlowStep;

        public static void CreateAllStep(Mapper mapper)
        {
            try
            {
                // With BPID 12, FlowID 3 and StepID 7 the key is "12_3_7"; it is assigned before
                // any of the three insert calls runs.
                FullBpFlowStep = mapper.MapperData.BPID + "_" + mapper.MapperData.FlowID +
                                 "_" + mapper.MapperData.StepID;

                CreateProg.Insert_Prog();
                CreateFirstTask.InsertFirstTask(mapper);
                CreateSubStep.InsertSubTask();
               
            
            }
            catch (Exception exp)
            {
                General.lastError = "Error in CreateStep:CreateAllStep: " + exp.Message;
                return;
            }
        }
    }
}
