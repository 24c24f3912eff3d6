/*
 * Builds a logic line whose item is a DATAVIEW_SRC entry. The base constructor has already created
 * the logic line, so CreateClass can attach the new item to it. The item then gets fixed
 * Condition, Modifier and Direction defaults, followed by IDX and Type from the struct.
 */
using System;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineDeclareCtrl_D_R_M_Logic : LogicLineLogic
    {
        public XmlSerializationHowTo.DATAVIEW_SRC ItemField;

        public LogicLineDeclareCtrl_D_R_M_Logic(LogicLineDeclareCtrl_D_R_M_Struct logicLineDeclareCtrl_D_R_M_StructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(logicLineDeclareCtrl_D_R_M_StructGet);
        }

        private void CreateClass()
        {
            this.ItemField = new XmlSerializationHowTo.DATAVIEW_SRC();
            this.LogicLinesLogicLineUniPaas.Item = this.ItemField;
            this.ItemField.Condition = new XmlSerializationHowTo.VAL_EXP_TYPE();
            this.ItemField.Modifier = new XmlSerializationHowTo.VAL_STRING_TYPE();
            this.ItemField.Direction = new XmlSerializationHowTo.VAL_STRING_TYPE();
        }

        private void InitDefault()
        {
            this.ItemField.Condition.val = "N";
            this.ItemField.Modifier.val = "B";
            this.ItemField.Direction.val = "C";
        }

        /// <summary>
        /// IDX is copied and flagged as specified only when nonzero; Type is copied as given.
        /// </summary>
        private void UpdateData(LogicLineDeclareCtrl_D_R_M_Struct logicLineDeclareCtrl_D_R_M_StructGet)
        {
            if (0 != logicLineDeclareCtrl_D_R_M_StructGet.Idx)
            {
                this.ItemField.IDX = logicLineDeclareCtrl_D_R_M_StructGet.Idx;
                this.ItemField.IDXSpecified = true;
            }
            this.ItemField.Type = logicLineDeclareCtrl_D_R_M_StructGet.Type;
        }
    }
}
