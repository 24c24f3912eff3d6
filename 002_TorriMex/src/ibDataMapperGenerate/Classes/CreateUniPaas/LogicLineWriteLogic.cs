/*
 * Builds a logic line whose item is a LogicLinesLogicLineFormIO, holding an operation type, an IO
 * device index and a form entry index. IsIoParent is read twice: CreateClass allocates
 * IoDeviceParent only when it is true, and UpdateData writes that object only under the same test.
 * That is why the constructor passes the struct to CreateClass. The order CreateClass,
 * InitDefault, UpdateData is required, because the later steps write into objects made earlier.
 */
namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineWriteLogic : LogicLineLogic
    {
        public XmlSerializationHowTo.LogicLinesLogicLineFormIO ItemField;
        
        public LogicLineWriteLogic(LogicLineWriteStruct logicLineWriteStructGet)
        {
            CreateClass(logicLineWriteStructGet);
            InitDefault();
            UpdateData(logicLineWriteStructGet);
        }

        private void CreateClass(LogicLineWriteStruct logicLineWriteStructGet)
        {
            this.ItemField = new XmlSerializationHowTo.LogicLinesLogicLineFormIO();
            this.LogicLinesLogicLineUniPaas.Item = this.ItemField;
            this.ItemField.OperationType = new XmlSerializationHowTo.VAL_STRING_TYPE();
            this.ItemField.Page = new XmlSerializationHowTo.VAL_STRING_TYPE();
            this.ItemField.IODeviceInfo = new XmlSerializationHowTo.LogicLinesLogicLineFormIOIODeviceInfo();
            // When IsIoParent is false, IoDeviceParent is never created and stays null.
            if (logicLineWriteStructGet.IsIoParent)
            {
                this.ItemField.IODeviceInfo.IoDeviceParent = new XmlSerializationHowTo.VAL_INT_TYPE();
            }
            this.ItemField.IODeviceInfo.IoDeviceIndex = new XmlSerializationHowTo.VAL_INT_TYPE();
            this.ItemField.FormEntryInfo = new XmlSerializationHowTo.LogicLinesLogicLineFormIOFormEntryInfo();
            this.ItemField.FormEntryInfo.FormEntryIndex = new XmlSerializationHowTo.VAL_INT_TYPE();
            this.ItemField.Condition = new XmlSerializationHowTo.VAL_EXP_TYPE();
            this.ItemField.Modifier = new XmlSerializationHowTo.VAL_STRING_TYPE();
            this.ItemField.Direction = new XmlSerializationHowTo.VAL_STRING_TYPE();
        }

        private void InitDefault()
        {
            this.ItemField.Page.val = "A";
            this.ItemField.Modifier.val = "B";
            this.ItemField.Direction.val = "C";
        }

        private void UpdateData(LogicLineWriteStruct logicLineWriteStructGet)
        {
            this.ItemField.OperationType.val = logicLineWriteStructGet.ItemField_OperationTypeVal;
            // This outer test must match the one in CreateClass. Without it, a false IsIoParent
            // with a nonzero parent value would dereference the null IoDeviceParent. The outer if
            // has no braces, so its body is only the nested if.
            if (logicLineWriteStructGet.IsIoParent)
                if (0 != logicLineWriteStructGet.IODeviceInfoIoDeviceParentVal)
                {
                    this.ItemField.IODeviceInfo.IoDeviceParent.val = logicLineWriteStructGet.IODeviceInfoIoDeviceParentVal;
                    this.ItemField.IODeviceInfo.IoDeviceParent.valSpecified = true;
                }
            // The device index and form entry index are copied, and flagged as specified, only
            // when nonzero.
            if (0 != logicLineWriteStructGet.IODeviceInfoIoDeviceIndexVal)
            {
                this.ItemField.IODeviceInfo.IoDeviceIndex.val = logicLineWriteStructGet.IODeviceInfoIoDeviceIndexVal;
                this.ItemField.IODeviceInfo.IoDeviceIndex.valSpecified = true;
            }
            if (0 != logicLineWriteStructGet.FormEntryInfoFormEntryIndexVal)
            {
                this.ItemField.FormEntryInfo.FormEntryIndex.val = logicLineWriteStructGet.FormEntryInfoFormEntryIndexVal;
                this.ItemField.FormEntryInfo.FormEntryIndex.valSpecified = true;
            }
            // CndisYes chooses between a fixed Condition.val and Condition.Exp, so only one of
            // them is set, as in the update line.
            if (logicLineWriteStructGet.CndisYes)
            {
                this.ItemField.Condition.val = logicLineWriteStructGet.ConditionVal;
            }
            else
            {
                this.ItemField.Condition.Exp = logicLineWriteStructGet.ConditionExp;
            }
        }
    }
}
