/*
 * Builds a form input/output logic line (LogicLinesLogicLineFormIO) from a LogicLineReadStruct.
 * CreateClass allocates the nested delimiter, device-info and form-entry objects so the later
 * steps can write into them. InitDefault fixes Delimiter C, DelimiterChar 32, Modifier B and
 * Direction C. UpdateData then copies the operation type, the two indexes and the condition.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public class LogicLineReadLogic : LogicLineLogic
    {
        public LogicLinesLogicLineFormIO ItemField;

        public LogicLineReadLogic(LogicLineReadStruct logicLineReadStructGet)
        {
            CreateClass();
            InitDefault();
            UpdateData(logicLineReadStructGet);
        }

        private void CreateClass()
        {
            ItemField = new LogicLinesLogicLineFormIO();
            LogicLinesLogicLineUniPaas.Item = ItemField;
            ItemField.OperationType = new VAL_STRING_TYPE();
            ItemField.Delimiter = new LogicLinesLogicLineFormIODelimiter();
            ItemField.IODeviceInfo = new LogicLinesLogicLineFormIOIODeviceInfo();
            ItemField.IODeviceInfo.IoDeviceIndex = new VAL_INT_TYPE();
            ItemField.FormEntryInfo = new LogicLinesLogicLineFormIOFormEntryInfo();
            ItemField.FormEntryInfo.FormEntryIndex = new VAL_INT_TYPE();
            ItemField.DelimiterChar = new VAL_INT_TYPE();
            ItemField.Condition = new VAL_EXP_TYPE();
            ItemField.Modifier = new VAL_STRING_TYPE();
            ItemField.Direction = new VAL_STRING_TYPE();

        }

        private void InitDefault()
        {
            // Delimiter and DelimiterChar are never taken from the input, so every line built here
            // carries the same delimiter settings.
            ItemField.Delimiter.val = LogicLinesLogicLineFormIODelimiterVal.C;
            ItemField.Modifier.val = "B";
            ItemField.Direction.val = "C";
            ItemField.DelimiterChar.val = 32;
            ItemField.DelimiterChar.valSpecified = true;


        }

        private void UpdateData(LogicLineReadStruct logicLineReadStructGet)
        {
            // OperationType has no default and is copied unconditionally, so whatever the struct
            // holds is written.
            ItemField.OperationType.val = logicLineReadStructGet.ItemFieldOperationTypeVal;

            // Index 0 is treated as no index, so the value and valSpecified are left alone. For
            // example, device index 0 with form entry index 2 sets only FormEntryIndex.
            if (logicLineReadStructGet.IoDeviceInfoIoDeviceIndexVal != 0)
            {
                ItemField.IODeviceInfo.IoDeviceIndex.val = logicLineReadStructGet.IoDeviceInfoIoDeviceIndexVal;
                ItemField.IODeviceInfo.IoDeviceIndex.valSpecified = true;
            }

            if (logicLineReadStructGet.FormEntryInfoFormEntryIndexVal != 0)
            {
                ItemField.FormEntryInfo.FormEntryIndex.val = logicLineReadStructGet.FormEntryInfoFormEntryIndexVal;
                ItemField.FormEntryInfo.FormEntryIndex.valSpecified = true;
            }

            if (logicLineReadStructGet.CndisYes )
                ItemField.Condition.val = logicLineReadStructGet.ConditionVal ;
            else
                ItemField.Condition.Exp = logicLineReadStructGet.ConditionExp ;
        }

    }

}
