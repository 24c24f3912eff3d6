/*
 * Groups plain public-field structs and one enum that hold the values for one task, I/O device,
 * form, logic line or data source column at a time. None of them has a constructor or methods, so
 * each is filled field by field. An unset field stays at its default, which is false, 0, null or
 * the enum's zero member. Being value types, they are copied whole on assignment or when passed. A
 * change made to a copy, or to an element read out of a List, does not reach the stored one until
 * it is written back.
 */
using XmlSerializationHowTo;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    // Parameter records that the *Logic builders copy into the export classes (see FldStruct).

    // FILE is the callers' name for a file device, which IoLogic builds as IO.
    public enum IoTypes { IO, XML, BLOB, FILE = IO }

    public struct TaskStruct
    {
        public bool ErrorExit, Locking, IsProgram, IsMainTblHaveIndex, IsMainTblSource, IsEndExp;
        public string HeaderDescription, HeaderPublicVal, HeaderSqlVal;
        /// <summary>
        /// The underscored and plain last-modified fields are four separate strings. Setting
        /// HeaderLastModified_Date leaves HeaderLastModifiedDate untouched, so a reader must use
        /// the same one its writer filled.
        /// </summary>
        public string HeaderLastModified_Date, HeaderLastModified_Time, HeaderLastModifiedDate, HeaderLastModifiedTime;
        public int InformationKeyColumnVal, InformationDbObj;
        public string InformationEndTaskConditionExp, InformationEndTaskConditionVal;
        public string InformationTaskPropertiesTransactionModeVal, InformationTaskPropertiesTransactionBeginVal;
    }

    public struct IoStruct
    {
        /// <summary>
        /// IoTypes.FILE has the same value as IO, so a default IoStruct compares equal to both
        /// names. A switch on IoType cannot carry case labels for both.
        /// </summary>
        public IoTypes IoType;
        public bool IoIsUniCode, IoToUse;
        public int Id, IoExpressionVal;
        public string Column, DescriptionVal, FormatVal, IoToUseVal;
        public AccessVal AccessVal;
    }

    public struct ExpStruct { public int Val; public string ExpSyntaxVal, ExpAttributeVal; }

    public struct EventStruct { public string Desc, Id; }

    public struct SqlStruct { public bool IsOutArg; public string Db, SqlStmtUVal; }

    public struct SqlInArgArgStruct { public int ExpVal; }

    public struct SqlOutArgArgStruct { public string Variable; }

    public struct FormStruct
    {
        public string FormEntryPropertyListModel;
        public int FormEntryClss, FormEntryId;
        public string FormEntryPropertyListWidthVal, FormEntryPropertyListHeightVal, FormEntryPropertyListFormNameValUniCode;
    }

    public struct FormIfromFldStruct
    {
        public int Id, PropertyListModelVarColumn, PropertyListModelVarParent;
        public string PropertyListLeftVal, PropertyListWidthVal, PropertyListDataColumn;
    }

    public struct FormIfromObjStruct
    {
        public string PropertyListLeftVal, PropertyListWidthVal, PropertyListFormatValUnicode;
        public int PropertyListDataExp, PropertyListAttributeVal;
    }

    public struct FormMergeStruct
    {
        public int FormEntryClss, FormEntryId;
        public string FormEntryPropertyListFileNameExp, FormEntryPropertyListFormNameValUniCode;
    }

    public struct FormMergeTagStruct
    {
        public bool TagIsFld, IfIsMergeTag_PicExp;
        public string TagColumn, TagExp, TagPicU, TagTxtU;
        public int TagParent, TagTexp, TagId;
    }

    /// <summary>
    /// The second flag is spelled isDbFldSource with a lowercase first letter, and C# names are
    /// case-sensitive, so there is no IsDbFldSource field.
    /// </summary>
    public struct DeclareCtrl_D_Struct { public bool IsDbExpSource, isDbFldSource; public int FieldId, Parent; public string ExpVal; }

    public struct LogicUnitStruct
    {
        public bool RecordMain, IsFunction;
        public LevelVal LevelVal;
        public string TypeVal, EngineDirectiveVal, EventEventTypeVal;
        public int TotalVariablsVal, TotalVirtualsVal, EventErrorTriggerVal, EventPublicObjectComp, EventPublicObjectObj;
    }

    /// <summary>
    /// This struct and the other logic line structs below that carry CndisYes, ConditionVal and
    /// ConditionExp keep them as independent fields. Nothing ties the strings to the flag, and a
    /// default instance has CndisYes false and both strings null.
    /// </summary>
    public struct LogicLineBlockStruct { public BLOCKType Type; public bool CndisYes; public string ConditionVal, ConditionExp; }

    public struct LogicLineEvalStruct { public int ExpressionVal; public bool CndisYes; public string ConditionVal, ConditionExp; }

    public struct LogicLineUpdtStruct { public string VariableVal; public int WithValueVal; public bool CndisYes; public string ConditionVal, ConditionExp; }

    public struct LogicLineRemarkStruct { public string TextVal, Type; }

    public struct LogicLineCallTaskStruct
    {
        public bool IsCalTaskComp, CndisYes;
        public string OperationTypeVal, ConditionVal, ConditionExp;
        public int TaskIdComp, TaskIdObj;
    }

    public struct LogicLineCallTaskArgStruct { public bool IsCalTaskParentAndVar, IsNotSkip; public string VariableVal; public int ExpressionVal, ParentVal; }

    public struct LogicLineDeclareCtrl_D_R_M_Struct { public int Idx; public DATAVIEW_SRCType Type; }

    public struct LogicLineEventUserStruct { public string WaitVal; public int EventPublicObjectObj; public bool CndisYes; public string ConditionVal, ConditionExp; }

    public struct LogicLineFld_RM_Struct { public string Name; public int AssVal, ColumnVal; public string TypeVal; }

    public struct LogicLineInvokeArgStruct { public int VariableVal; }

    public struct LogicLineLinkStruct { public bool IsCnd_Y; public int DbObj; public string ConditionExp; }

    public struct LogicLineRaiseEventStruct { public int EventExpVal; public bool CndisYes; public string ConditionVal, ConditionExp; }

    public struct LogicLineRaiseEventArgStruct { public int VariableVal, ExpressionVal; }

    public struct LogicLineReadStruct
    {
        public string ItemFieldOperationTypeVal;
        public int IoDeviceInfoIoDeviceIndexVal, FormEntryInfoFormEntryIndexVal;
        public bool CndisYes;
        public string ConditionVal, ConditionExp;
    }

    /// <summary>
    /// Unlike LogicLineReadStruct, the write record also carries IsIoParent and a parent index next
    /// to the device index, and it spells its operation field ItemField_OperationTypeVal.
    /// </summary>
    public struct LogicLineWriteStruct
    {
        public bool IsIoParent, CndisYes;
        public string ItemField_OperationTypeVal, ConditionVal, ConditionExp;
        public int IODeviceInfoIoDeviceParentVal, IODeviceInfoIoDeviceIndexVal, FormEntryInfoFormEntryIndexVal;
    }

    /// <summary>
    /// This record names its condition fields Condition_val and Condition_Exp rather than
    /// ConditionVal and ConditionExp, so code copying conditions between line structs has to name
    /// them separately.
    /// </summary>
    public struct LogicLine_Invoke_Struct { public string CabinetName_Exp, ProgramName_Exp; public bool CndisYes; public string Condition_val, Condition_Exp; }

    public struct DataSourceStruct { public string DataSourceUniPaasPhysicalName, DataSourceUniPaasDataSource, DataSourceUniPaasName, DataSourceUniPaasOwnerVal; }

    public struct DataSource_Columns_Struct
    {
        public bool FldIsNotBlob, IsNumericFld, IsType, IsNullAllowed;
        public XmlSerializationHowTo_D_S.MODEL_TYPEAttr_obj ColumnTypeUniPaasPropertyListModelAttrObj;
        /// <summary>
        /// StoredAsVal and ContentVal are plain ints, so a StorageType or ContentVal member has to
        /// be cast on the way in. A default struct holds 0, which is Undefined in both enums.
        /// </summary>
        public int ColumnTypeUniPaasId, ColumnTypeUniPaasPropertyListSizeVal, ColumnTypeUniPaasPropertyListStoredAsVal;
        public int ColumnTypeUniPaasPropertyList_WholeVal, ColumnTypeUniPaasPropertyListContentVal;
        public string ColumnTypeUniPaasName, ColumnTypeUniPaasPropertyListDbColumnNameVal, ColumnType_uniPaas_PropertyList_Picture_valUniCode;
        public string ColumnTypeUniPaasPropertyList_DecVal, ColumnTypeUniPaasPropertyList_NegativeVal, ColumnTypeUniPaasPropertyListTypeVal;
        public string ColumnTypeUniPaasPropertyList_FieldPhysicalName, ColumnTypeUniPaasPropertyList_FieldPhysical_PIC_U;
        public string ColumnTypeUniPaasPropertyList_FieldPhysicalSize, ColumnTypeUniPaasPropertyList_FieldPhysicalAttribute;
        public string ColumnTypeUniPaasPropertyList_FieldPhysicalStorage;
    }
}
