/*
 * Builds a logic line whose item is an LNK entry with fixed direction, mode, sort and view
 * defaults. The struct's IsCnd_Y flag is read in two steps. InitDefault sets Condition.val to Y
 * when the flag is true, and UpdateData copies ConditionExp only when it is false, so only one of
 * the two is set.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineLinkLogic : LogicLineLogic
    {
        public XmlSerializationHowTo.LNK ItemField;

        public LogicLineLinkLogic(LogicLineLinkStruct logicLineLinkStructGet)
        {
            CreateClass();
            InitDefault(logicLineLinkStructGet);
            UpdateData(logicLineLinkStructGet);
        }

        private void CreateClass()
        {
            this.ItemField = new XmlSerializationHowTo.LNK();
            this.LogicLinesLogicLineUniPaas.Item = this.ItemField;
            this.ItemField.DB = new XmlSerializationHowTo.DB();
            this.ItemField.Expanded = new XmlSerializationHowTo.Y_N_EXP_TYPE();
            this.ItemField.Condition = new XmlSerializationHowTo.VAL_EXP_TYPE();
        }

        /// <summary>
        /// Unlike most of the line builders, this InitDefault takes the struct, because the
        /// condition default depends on IsCnd_Y.
        /// </summary>
        private void InitDefault(LogicLineLinkStruct logicLineLinkStructGet)
        {
            this.ItemField.Direction = "A";
            this.ItemField.EVL_CND = "R";
            this.ItemField.Mode = "A";
            this.ItemField.SortType = 13;
            this.ItemField.SortTypeSpecified = true;
            this.ItemField.VIEW = 7;
            this.ItemField.VIEWSpecified = true;
            this.ItemField.VIEWS = 2;
            this.ItemField.VIEWSSpecified = true;
            this.ItemField.Expanded.val = "1";
            if (logicLineLinkStructGet.IsCnd_Y)
            {
                this.ItemField.Condition.val = "Y";
            }
        }

        private void UpdateData(LogicLineLinkStruct logicLineLinkStructGet)
        {
            // DB.obj is copied and marked specified only when nonzero; a zero leaves the DB object
            // present but its obj flag false.
            if (0 != logicLineLinkStructGet.DbObj)
            {
                this.ItemField.DB.obj = logicLineLinkStructGet.DbObj;
                this.ItemField.DB.objSpecified = true;
            }
            if (!logicLineLinkStructGet.IsCnd_Y)
            {
                this.ItemField.Condition.Exp = logicLineLinkStructGet.ConditionExp;
            }
        }
    }
}
