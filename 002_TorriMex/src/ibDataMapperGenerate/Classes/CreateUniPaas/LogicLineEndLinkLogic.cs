/*
 * Builds a logic line whose item is an END_LINK entry with no data of its own. InitDefault and
 * UpdateData are empty, so attaching the item in CreateClass is the only work done.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineEndLinkLogic : LogicLineLogic
    {
        public XmlSerializationHowTo.END_LINK ItemField;

        public LogicLineEndLinkLogic()
        {
            CreateClass();
            InitDefault();
            UpdateData();
        }

        private void CreateClass()
        {
            this.ItemField = new XmlSerializationHowTo.END_LINK();
            this.LogicLinesLogicLineUniPaas.Item = this.ItemField;
        }

        private void InitDefault()
        {
        }

        private void UpdateData()
        {
        }
    }
}
