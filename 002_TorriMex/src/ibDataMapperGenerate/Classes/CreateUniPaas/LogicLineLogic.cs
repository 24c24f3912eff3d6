/*
 * Creates the shared line object. C# runs this before each derived constructor body, so subclasses
 * can attach their item to it.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineLogic
    {
        public XmlSerializationHowTo.LogicLinesLogicLine LogicLinesLogicLineUniPaas;
        
        public LogicLineLogic()
        {
            this.LogicLinesLogicLineUniPaas = new XmlSerializationHowTo.LogicLinesLogicLine();
        }
    }
}
