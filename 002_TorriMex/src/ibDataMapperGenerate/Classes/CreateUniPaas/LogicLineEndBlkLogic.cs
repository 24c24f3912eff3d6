/*
 * Creates an empty END_BLK logic line and sets it as the inherited
 * LogicLinesLogicLineUniPaas.Item. It takes no input, and its InitDefault and UpdateData do
 * nothing.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineEndBlkLogic : LogicLineLogic
    {
        public END_BLK itemField;

        public LogicLineEndBlkLogic()
        {
            CreateClass();
            InitDefault();
            UpdateData();
        }

        private void CreateClass()
        {
            itemField = new END_BLK();
            LogicLinesLogicLineUniPaas.Item = itemField;

        }

        private void InitDefault()
        {
        }

        private void UpdateData()
        {
        }

    }
}
