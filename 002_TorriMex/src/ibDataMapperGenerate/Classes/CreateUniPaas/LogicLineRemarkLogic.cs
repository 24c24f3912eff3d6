/*
 * Builds a logic line whose item is a Remark holding a text and a type.
 */
using System;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineRemarkLogic : LogicLineLogic
    {
        public XmlSerializationHowTo.Remark ItemField;

        public LogicLineRemarkLogic(LogicLineRemarkStruct logicLineRemarkStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(logicLineRemarkStructGet);
        }

        private void CreateClass()
        {
            this.ItemField = new XmlSerializationHowTo.Remark();
            this.LogicLinesLogicLineUniPaas.Item = this.ItemField;
            this.ItemField.Type = new XmlSerializationHowTo.Type();
            this.ItemField.Text = new XmlSerializationHowTo.Text();
        }

        private void InitDefault()
        {
            this.ItemField.Type.val = "2";
        }

        /// <summary>
        /// Text is always copied. Type starts as "2" from InitDefault and is replaced only by a
        /// non-empty, non-null struct value. Because UpdateData runs after InitDefault, passing
        /// null or an empty string keeps "2".
        /// </summary>
        private void UpdateData(LogicLineRemarkStruct logicLineRemarkStructGet)
        {
            this.ItemField.Text.val = logicLineRemarkStructGet.TextVal;
            if (("" != logicLineRemarkStructGet.Type) && (null != logicLineRemarkStructGet.Type))
            {
                this.ItemField.Type.val = logicLineRemarkStructGet.Type;
            }
        }
    }
}
