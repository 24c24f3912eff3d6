/*
 * Builds a logic line whose item is a Select entry, from a LogicLineFld_RM_Struct. After the base
 * constructor creates the line, CreateClass attaches the Select and allocates every sub-object the
 * later steps write to. InitDefault then fills in fixed defaults, and UpdateData copies the name,
 * ASS, column and type from the struct. The three steps must run in this order, because each one
 * writes into objects created by the step before.
 */
using System;
using System.Linq;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineFld_RM_Logic : LogicLineLogic
    {
        public XmlSerializationHowTo.Select ItemField;

        public LogicLineFld_RM_Logic(LogicLineFld_RM_Struct logicLineFld_RM_StructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(logicLineFld_RM_StructGet);
        }

        private void CreateClass()
        {
            this.ItemField = new XmlSerializationHowTo.Select();
            this.LogicLinesLogicLineUniPaas.Item = this.ItemField;
            this.ItemField.ASS = new XmlSerializationHowTo.VAL_INT_TYPE();
            this.ItemField.Column = new XmlSerializationHowTo.ColumnType();
            this.ItemField.Type = new XmlSerializationHowTo.Type();
            this.ItemField.IsParameter = new XmlSerializationHowTo.Y_N_EXP_TYPE();
            this.ItemField._RecomputeIndex = new XmlSerializationHowTo.VAL_INT_TYPE();
            this.ItemField._FormIndex = new XmlSerializationHowTo.VAL_INT_TYPE();
            this.ItemField._ControlIndex = new XmlSerializationHowTo.VAL_INT_TYPE();
            this.ItemField._OleSubformIdx = new XmlSerializationHowTo.VAL_INT_TYPE();
            this.ItemField._TabbingOrderDspIndex = new XmlSerializationHowTo.VAL_INT_TYPE();
            this.ItemField.DIFF_UPDATE = new XmlSerializationHowTo.DIFF_UPDATE();
            this.ItemField.Condition = new XmlSerializationHowTo.VAL_EXP_TYPE();
            this.ItemField.Modifier = new XmlSerializationHowTo.VAL_STRING_TYPE();
            this.ItemField.Direction = new XmlSerializationHowTo.VAL_STRING_TYPE();
        }

        /// <summary>
        /// The five index fields all start at 1 with their Specified flags set, and nothing in this
        /// class changes them afterwards. Condition is Y, Modifier S and Direction C. The declare,
        /// update and write lines shown here use Modifier B instead.
        /// </summary>
        private void InitDefault()
        {
            this.ItemField.IsParameter.val = "N";
            this.ItemField._RecomputeIndex.val = 1;
            this.ItemField._RecomputeIndex.valSpecified = true;
            this.ItemField._FormIndex.val = 1;
            this.ItemField._FormIndex.valSpecified = true;
            this.ItemField._ControlIndex.val = 1;
            this.ItemField._ControlIndex.valSpecified = true;
            this.ItemField._OleSubformIdx.val = 1;
            this.ItemField._OleSubformIdx.valSpecified = true;
            this.ItemField._TabbingOrderDspIndex.val = 1;
            this.ItemField._TabbingOrderDspIndex.valSpecified = true;
            this.ItemField.DIFF_UPDATE.val = XmlSerializationHowTo.DIFF_UPDATEVal.T;
            this.ItemField.Condition.val = "Y";
            this.ItemField.Modifier.val = "S";
            this.ItemField.Direction.val = "C";
        }

        /// <summary>
        /// Name and Type.val are always copied. ASS and Column are copied, with their Specified
        /// flags, only when nonzero. Example: AssVal 0 and ColumnVal 5 leave ASS unspecified and
        /// set Column to 5.
        /// </summary>
        private void UpdateData(LogicLineFld_RM_Struct logicLineFld_RM_StructGet)
        {
            this.ItemField.Name = logicLineFld_RM_StructGet.Name;
            if (0 != logicLineFld_RM_StructGet.AssVal)
            {
                this.ItemField.ASS.val = logicLineFld_RM_StructGet.AssVal;
                this.ItemField.ASS.valSpecified = true;
            }
            if (0 != logicLineFld_RM_StructGet.ColumnVal)
            {
                this.ItemField.Column.val = logicLineFld_RM_StructGet.ColumnVal;
                this.ItemField.Column.valSpecified = true;
            }
            this.ItemField.Type.val = logicLineFld_RM_StructGet.TypeVal;
        }
    }
}
