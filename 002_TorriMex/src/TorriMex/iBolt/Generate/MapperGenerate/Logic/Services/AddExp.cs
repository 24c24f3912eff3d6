/*
 * Registers a new expression on the program being built in CreateProg. It fills a fresh ExpStruct
 * with the syntax and attribute text and numbers it from CreateProg.LastExp. It wraps the struct
 * in ExpLogic and adds it to either CreateProg.Task or CreateProg.FirstTask. It returns the new
 * number, or 0 after recording the error in General.lastError.
 */
using System;
using ibDataMapperGenerate.Classes.CreateUniPaas;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Services
{
    public static class AddExp
    {
        public static int InsertExp(string expVal, string expAtt, bool FirstTask = false )
        {
            try
            {
                CreateProg.ExpStructSet = new ExpStruct();
                CreateProg.ExpStructSet.ExpSyntaxVal = expVal;
                CreateProg.ExpStructSet.ExpAttributeVal = expAtt;
                // The counter is pre-incremented, so a LastExp of 4 gives this expression the
                // number 5, which is also the return value.
                CreateProg.ExpStructSet.Val = ++CreateProg.LastExp;
                CreateProg.Exp = new ExpLogic(CreateProg.ExpStructSet);
                if (!FirstTask)
                {
                    CreateProg.Task.AddExp(CreateProg.Exp);
                }
                else
                {
                    CreateProg.FirstTask.AddExp(CreateProg.Exp);
                }

                return CreateProg.LastExp;
            }
            catch (Exception ex)
            {
                General.lastError = "Error in AddExp:InsertExp: "+ex.Message;
                return 0;
            }
        }
    }
}
