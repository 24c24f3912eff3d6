namespace XmlSerializationHowTo {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaskType {
        
        private ProgramHeaderType headerField;
        
        private VAL_STRING_TYPE dISPLAYField;
        
        private VAL_INT_TYPE returnValueExpressionField;
        
        private VAL_INT_TYPE menuField;
        
        private VAL_STRING_TYPE mAGIC_SQLField;
        
        private VAL_STRING_TYPE cHUNKField;
        
        private VAL_INT_TYPE itemIsnField;
        
        private TaskTypeResource resourceField;
        
        private TaskTypeInformation informationField;
        
        private TaskTypeRL_POS rL_POSField;
        
        private TaskTypeSQL_WHERE_U sQL_WHERE_UField;
        
        private TaskTypeSQL_FORM sQL_FORMField;
        
        private string[] iNT_RECOMP_INFOField;
        
        private string[] iNT_CMP_LIST_INFOField;
        
        private LogicUnit[] taskLogicField;
        
        private TaskForms[] taskFormsField;
        
        private Expression[] expressionsField;
        
        private EVNT[] eVNTField;
        
        private VarRangeInfo[] varRangeInfoField;
        
        private TaskTypeFLD_RNG[] fLD_RNGField;
        
        private TaskType[] taskField;
        
        private string iconField;
        
        private TaskTypeMainProgram mainProgramField;
        
        public TaskType() {
            this.mainProgramField = TaskTypeMainProgram.N;
        }
        
        public ProgramHeaderType Header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        public VAL_STRING_TYPE DISPLAY {
            get {
                return this.dISPLAYField;
            }
            set {
                this.dISPLAYField = value;
            }
        }
        
        public VAL_INT_TYPE ReturnValueExpression {
            get {
                return this.returnValueExpressionField;
            }
            set {
                this.returnValueExpressionField = value;
            }
        }
        
        public VAL_INT_TYPE Menu {
            get {
                return this.menuField;
            }
            set {
                this.menuField = value;
            }
        }
        
        public VAL_STRING_TYPE MAGIC_SQL {
            get {
                return this.mAGIC_SQLField;
            }
            set {
                this.mAGIC_SQLField = value;
            }
        }
        
        public VAL_STRING_TYPE CHUNK {
            get {
                return this.cHUNKField;
            }
            set {
                this.cHUNKField = value;
            }
        }
        
        public VAL_INT_TYPE ItemIsn {
            get {
                return this.itemIsnField;
            }
            set {
                this.itemIsnField = value;
            }
        }
        
        public TaskTypeResource Resource {
            get {
                return this.resourceField;
            }
            set {
                this.resourceField = value;
            }
        }
        
        public TaskTypeInformation Information {
            get {
                return this.informationField;
            }
            set {
                this.informationField = value;
            }
        }
        
        public TaskTypeRL_POS RL_POS {
            get {
                return this.rL_POSField;
            }
            set {
                this.rL_POSField = value;
            }
        }
        
        public TaskTypeSQL_WHERE_U SQL_WHERE_U {
            get {
                return this.sQL_WHERE_UField;
            }
            set {
                this.sQL_WHERE_UField = value;
            }
        }
        
        public TaskTypeSQL_FORM SQL_FORM {
            get {
                return this.sQL_FORMField;
            }
            set {
                this.sQL_FORMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("v", IsNullable=false)]
        public string[] INT_RECOMP_INFO {
            get {
                return this.iNT_RECOMP_INFOField;
            }
            set {
                this.iNT_RECOMP_INFOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("v", IsNullable=false)]
        public string[] INT_CMP_LIST_INFO {
            get {
                return this.iNT_CMP_LIST_INFOField;
            }
            set {
                this.iNT_CMP_LIST_INFOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("LogicUnit", IsNullable=false)]
        public LogicUnit[] TaskLogic {
            get {
                return this.taskLogicField;
            }
            set {
                this.taskLogicField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TaskForms")]
        public TaskForms[] TaskForms {
            get {
                return this.taskFormsField;
            }
            set {
                this.taskFormsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Expression", IsNullable=false)]
        public Expression[] Expressions {
            get {
                return this.expressionsField;
            }
            set {
                this.expressionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("EVNT")]
        public EVNT[] EVNT {
            get {
                return this.eVNTField;
            }
            set {
                this.eVNTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("VarRangeInfo")]
        public VarRangeInfo[] VarRangeInfo {
            get {
                return this.varRangeInfoField;
            }
            set {
                this.varRangeInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FLD_RNG")]
        public TaskTypeFLD_RNG[] FLD_RNG {
            get {
                return this.fLD_RNGField;
            }
            set {
                this.fLD_RNGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Task")]
        public TaskType[] Task {
            get {
                return this.taskField;
            }
            set {
                this.taskField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Icon {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(TaskTypeMainProgram.N)]
        public TaskTypeMainProgram MainProgram {
            get {
                return this.mainProgramField;
            }
            set {
                this.mainProgramField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TaskTypeResource {
        
        private DB[] dbField;

        private IO[] ioField;

        private ColumnType[] columnsField;

        private VAL_INT_TYPE columnsLastIsnField;

        [System.Xml.Serialization.XmlElementAttribute("DB")]
        public DB[] DB {
            get {
                return this.dbField;
            }
            set {
                this.dbField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IO")]
        public IO[] IO {
            get {
                return this.ioField;
            }
            set {
                this.ioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Column", IsNullable=false)]
        public ColumnType[] Columns {
            get {
                return this.columnsField;
            }
            set {
                this.columnsField = value;
            }
        }
        
        public VAL_INT_TYPE ColumnsLastIsn {
            get {
                return this.columnsLastIsnField;
            }
            set {
                this.columnsLastIsnField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DB {
        
        private PUBLIC_OBJECT_TYPE dataObjectField;

        private VAL_STRING_TYPE expField;

        private Access accessField;

        private Share shareField;

        private VAL_STRING_TYPE openField;

        private Y_N_EXP_TYPE cacheField;

        private VAL_EXP_TYPE identifyRowModificationsField;
        
        private int compField;

        private bool compFieldSpecified;

        private int objField;

        private bool objFieldSpecified;

        private int fieldIDField;

        private bool fieldIDFieldSpecified;

        private int parentField;

        private bool parentFieldSpecified;

        private string dBNAMEField;

        public PUBLIC_OBJECT_TYPE DataObject {
            get {
                return this.dataObjectField;
            }
            set {
                this.dataObjectField = value;
            }
        }
        
        public VAL_STRING_TYPE Exp {
            get {
                return this.expField;
            }
            set {
                this.expField = value;
            }
        }
        
        public Access Access {
            get {
                return this.accessField;
            }
            set {
                this.accessField = value;
            }
        }
        
        public Share Share {
            get {
                return this.shareField;
            }
            set {
                this.shareField = value;
            }
        }
        
        public VAL_STRING_TYPE Open {
            get {
                return this.openField;
            }
            set {
                this.openField = value;
            }
        }
        
        public Y_N_EXP_TYPE Cache {
            get {
                return this.cacheField;
            }
            set {
                this.cacheField = value;
            }
        }
        
        public VAL_EXP_TYPE IdentifyRowModifications {
            get {
                return this.identifyRowModificationsField;
            }
            set {
                this.identifyRowModificationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int comp {
            get {
                return this.compField;
            }
            set {
                this.compField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool compSpecified {
            get {
                return this.compFieldSpecified;
            }
            set {
                this.compFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int obj {
            get {
                return this.objField;
            }
            set {
                this.objField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool objSpecified {
            get {
                return this.objFieldSpecified;
            }
            set {
                this.objFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FieldID {
            get {
                return this.fieldIDField;
            }
            set {
                this.fieldIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FieldIDSpecified {
            get {
                return this.fieldIDFieldSpecified;
            }
            set {
                this.fieldIDFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Parent {
            get {
                return this.parentField;
            }
            set {
                this.parentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ParentSpecified {
            get {
                return this.parentFieldSpecified;
            }
            set {
                this.parentFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DBNAME {
            get {
                return this.dBNAMEField;
            }
            set {
                this.dBNAMEField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Access {
        
        private AccessVal valField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AccessVal val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Share {
        
        private ShareVal valField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ShareVal val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class IO {
        
        private VAL_STRING_TYPE descriptionField;

        private VAL_EXP_TYPE iOExpressionField;

        private VAL_EXP_TYPE openPrintDialogField;

        private VAL_INT_TYPE bottomField;

        private VAL_INT_TYPE paperSizeField;

        private VAL_INT_TYPE pageHeaderParentField;

        private VAL_INT_TYPE pageHeaderFormParentField;

        private VAL_INT_TYPE pageFooterFormParentField;

        private Format formatField;

        private Media mediaField;

        private Access accessField;

        private VAL_STRING_TYPE mACHField;

        private VAL_INT_TYPE copiesField;

        private Orientation orientationField;

        private VAL_EXP_TYPE printPreviewField;

        private VAL_EXP_TYPE printingAllowedField;

        private VAL_EXP_TYPE changesAllowedField;

        private VAL_EXP_TYPE pageLayoutAllowedField;

        private VAL_EXP_TYPE documentOpenPasswordField;

        private Y_N_EXP_TYPE pDFField;

        private VAL_INT_TYPE permissionsPasswordField;

        private VAL_EXP_TYPE contentCopyingAllowedField;

        private VAL_EXP_TYPE vis2LogTranslationField;

        private VAL_STRING_TYPE flipLinesField;

        private VAL_STRING_TYPE pageHeaderFormField;

        private VAL_STRING_TYPE pageFooterFormField;

        private VAL_STRING_TYPE cHARSETField;

        private VAL_STRING_TYPE iOTOUSEField;

        private VAL_STRING_TYPE commentField;

        private VAL_STRING_TYPE iXPCOPIESField;

        private int idField;

        private string ColumnField;

        private bool idFieldSpecified;

        private string parentField;

        private int fieldIDField;

        private bool fieldIDFieldSpecified;

        public VAL_STRING_TYPE Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public VAL_EXP_TYPE IOExpression {
            get {
                return this.iOExpressionField;
            }
            set {
                this.iOExpressionField = value;
            }
        }
        
        public VAL_EXP_TYPE OpenPrintDialog {
            get {
                return this.openPrintDialogField;
            }
            set {
                this.openPrintDialogField = value;
            }
        }
        
        public VAL_INT_TYPE Bottom {
            get {
                return this.bottomField;
            }
            set {
                this.bottomField = value;
            }
        }
        
        public VAL_INT_TYPE PaperSize {
            get {
                return this.paperSizeField;
            }
            set {
                this.paperSizeField = value;
            }
        }
        
        public VAL_INT_TYPE PageHeaderParent {
            get {
                return this.pageHeaderParentField;
            }
            set {
                this.pageHeaderParentField = value;
            }
        }
        
        public VAL_INT_TYPE PageHeaderFormParent {
            get {
                return this.pageHeaderFormParentField;
            }
            set {
                this.pageHeaderFormParentField = value;
            }
        }
        
        public VAL_INT_TYPE PageFooterFormParent {
            get {
                return this.pageFooterFormParentField;
            }
            set {
                this.pageFooterFormParentField = value;
            }
        }
        
        public Format Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        public Media Media {
            get {
                return this.mediaField;
            }
            set {
                this.mediaField = value;
            }
        }
        
        public Access Access {
            get {
                return this.accessField;
            }
            set {
                this.accessField = value;
            }
        }
        
        public VAL_STRING_TYPE MACH {
            get {
                return this.mACHField;
            }
            set {
                this.mACHField = value;
            }
        }
        
        public VAL_INT_TYPE Copies {
            get {
                return this.copiesField;
            }
            set {
                this.copiesField = value;
            }
        }
        
        public Orientation Orientation {
            get {
                return this.orientationField;
            }
            set {
                this.orientationField = value;
            }
        }
        
        public VAL_EXP_TYPE PrintPreview {
            get {
                return this.printPreviewField;
            }
            set {
                this.printPreviewField = value;
            }
        }
        
        public VAL_EXP_TYPE PrintingAllowed {
            get {
                return this.printingAllowedField;
            }
            set {
                this.printingAllowedField = value;
            }
        }
        
        public VAL_EXP_TYPE ChangesAllowed {
            get {
                return this.changesAllowedField;
            }
            set {
                this.changesAllowedField = value;
            }
        }
        
        public VAL_EXP_TYPE PageLayoutAllowed {
            get {
                return this.pageLayoutAllowedField;
            }
            set {
                this.pageLayoutAllowedField = value;
            }
        }
        
        public VAL_EXP_TYPE DocumentOpenPassword {
            get {
                return this.documentOpenPasswordField;
            }
            set {
                this.documentOpenPasswordField = value;
            }
        }
        
        public Y_N_EXP_TYPE PDF {
            get {
                return this.pDFField;
            }
            set {
                this.pDFField = value;
            }
        }
        
        public VAL_INT_TYPE PermissionsPassword {
            get {
                return this.permissionsPasswordField;
            }
            set {
                this.permissionsPasswordField = value;
            }
        }
        
        public VAL_EXP_TYPE ContentCopyingAllowed {
            get {
                return this.contentCopyingAllowedField;
            }
            set {
                this.contentCopyingAllowedField = value;
            }
        }
        
        public VAL_EXP_TYPE Vis2LogTranslation {
            get {
                return this.vis2LogTranslationField;
            }
            set {
                this.vis2LogTranslationField = value;
            }
        }
        
        public VAL_STRING_TYPE FlipLines {
            get {
                return this.flipLinesField;
            }
            set {
                this.flipLinesField = value;
            }
        }
        
        public VAL_STRING_TYPE PageHeaderForm {
            get {
                return this.pageHeaderFormField;
            }
            set {
                this.pageHeaderFormField = value;
            }
        }
        
        public VAL_STRING_TYPE PageFooterForm {
            get {
                return this.pageFooterFormField;
            }
            set {
                this.pageFooterFormField = value;
            }
        }
        
        public VAL_STRING_TYPE CHARSET {
            get {
                return this.cHARSETField;
            }
            set {
                this.cHARSETField = value;
            }
        }
        
        public VAL_STRING_TYPE IOTOUSE {
            get {
                return this.iOTOUSEField;
            }
            set {
                this.iOTOUSEField = value;
            }
        }
        
        public VAL_STRING_TYPE Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        public VAL_STRING_TYPE IXPCOPIES {
            get {
                return this.iXPCOPIESField;
            }
            set {
                this.iXPCOPIESField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Column {
            get {
                return this.ColumnField;
            }
            set {
                this.ColumnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parent {
            get {
                return this.parentField;
            }
            set {
                this.parentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FieldID {
            get {
                return this.fieldIDField;
            }
            set {
                this.fieldIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FieldIDSpecified {
            get {
                return this.fieldIDFieldSpecified;
            }
            set {
                this.fieldIDFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Media {
        
        private MediaVal valField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MediaVal val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Orientation {
        
        private OrientationVal valField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OrientationVal val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TaskTypeInformation {
        
        private TaskTypeInformationKey keyField;

        private DB dbField;

        private TaskTypeInformationSort sortField;

        private TaskTypeInformationForceRecordDelete forceRecordDeleteField;

        private VAL_EXP_TYPE endTaskConditionField;

        private VAL_STRING_TYPE evaluateEndConditionField;

        private VAL_INT_TYPE rEC_EVT_IField;

        private VAL_EXP_TYPE initialModeField;

        private Locate locateField;

        private Range rangeField;

        private TaskTypeInformationVarRange varRangeField;

        private TaskTypeInformationTaskProperties taskPropertiesField;

        private TaskTypeInformationSIDE_WIN sIDE_WINField;

        private TaskTypeInformationWIN wINField;

        private TaskTypeInformationBOX bOXField;

        private VAL_STRING_TYPE headersVariableParentField;

        private VAL_INT_TYPE headersVariableField;

        private string commentField;

        public TaskTypeInformationKey Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        public DB DB {
            get {
                return this.dbField;
            }
            set {
                this.dbField = value;
            }
        }
        
        public TaskTypeInformationSort Sort {
            get {
                return this.sortField;
            }
            set {
                this.sortField = value;
            }
        }
        
        public TaskTypeInformationForceRecordDelete ForceRecordDelete {
            get {
                return this.forceRecordDeleteField;
            }
            set {
                this.forceRecordDeleteField = value;
            }
        }
        
        public VAL_EXP_TYPE EndTaskCondition {
            get {
                return this.endTaskConditionField;
            }
            set {
                this.endTaskConditionField = value;
            }
        }
        
        public VAL_STRING_TYPE EvaluateEndCondition {
            get {
                return this.evaluateEndConditionField;
            }
            set {
                this.evaluateEndConditionField = value;
            }
        }
        
        public VAL_INT_TYPE REC_EVT_I {
            get {
                return this.rEC_EVT_IField;
            }
            set {
                this.rEC_EVT_IField = value;
            }
        }
        
        public VAL_EXP_TYPE InitialMode {
            get {
                return this.initialModeField;
            }
            set {
                this.initialModeField = value;
            }
        }
        
        public Locate Locate {
            get {
                return this.locateField;
            }
            set {
                this.locateField = value;
            }
        }
        
        public Range Range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }
        
        public TaskTypeInformationVarRange VarRange {
            get {
                return this.varRangeField;
            }
            set {
                this.varRangeField = value;
            }
        }
        
        public TaskTypeInformationTaskProperties TaskProperties {
            get {
                return this.taskPropertiesField;
            }
            set {
                this.taskPropertiesField = value;
            }
        }
        
        public TaskTypeInformationSIDE_WIN SIDE_WIN {
            get {
                return this.sIDE_WINField;
            }
            set {
                this.sIDE_WINField = value;
            }
        }
        
        public TaskTypeInformationWIN WIN {
            get {
                return this.wINField;
            }
            set {
                this.wINField = value;
            }
        }
        
        public TaskTypeInformationBOX BOX {
            get {
                return this.bOXField;
            }
            set {
                this.bOXField = value;
            }
        }
        
        public VAL_STRING_TYPE HeadersVariableParent {
            get {
                return this.headersVariableParentField;
            }
            set {
                this.headersVariableParentField = value;
            }
        }
        
        public VAL_INT_TYPE HeadersVariable {
            get {
                return this.headersVariableField;
            }
            set {
                this.headersVariableField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TaskTypeInformationKey {
        
        private ColumnType columnField;

        private VAL_STRING_TYPE modeField;

        private VAL_INT_TYPE expField;

        private VAL_STRING_TYPE modifyField;
        
        public ColumnType Column {
            get {
                return this.columnField;
            }
            set {
                this.columnField = value;
            }
        }
        
        public VAL_STRING_TYPE Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        public VAL_INT_TYPE Exp {
            get {
                return this.expField;
            }
            set {
                this.expField = value;
            }
        }
        
        public VAL_STRING_TYPE Modify {
            get {
                return this.modifyField;
            }
            set {
                this.modifyField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TaskTypeInformationSort {
        
        private VAL_STRING_TYPE cLSField;
        
        private TaskTypeInformationSortSegment[] segmentField;
        
        public VAL_STRING_TYPE CLS {
            get {
                return this.cLSField;
            }
            set {
                this.cLSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Segment")]
        public TaskTypeInformationSortSegment[] Segment {
            get {
                return this.segmentField;
            }
            set {
                this.segmentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TaskTypeInformationSortSegment {
        
        private VAL_INT_TYPE fieldField;
        
        private Size sizeField;
        
        private VAL_STRING_TYPE directionField;
        
        public VAL_INT_TYPE Field {
            get {
                return this.fieldField;
            }
            set {
                this.fieldField = value;
            }
        }
        
        public Size Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        public VAL_STRING_TYPE Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TaskTypeInformationForceRecordDelete {
        
        private int expField;

        private bool expFieldSpecified;

        private string dELField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Exp {
            get {
                return this.expField;
            }
            set {
                this.expField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpSpecified {
            get {
                return this.expFieldSpecified;
            }
            set {
                this.expFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DEL {
            get {
                return this.dELField;
            }
            set {
                this.dELField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Locate {
        
        private string directionField;
        
        private int mAXField;

        private bool mAXFieldSpecified;

        private int mINField;

        private bool mINFieldSpecified;

        private int expField;

        private bool expFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MAX {
            get {
                return this.mAXField;
            }
            set {
                this.mAXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MAXSpecified {
            get {
                return this.mAXFieldSpecified;
            }
            set {
                this.mAXFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MIN {
            get {
                return this.mINField;
            }
            set {
                this.mINField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MINSpecified {
            get {
                return this.mINFieldSpecified;
            }
            set {
                this.mINFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Exp {
            get {
                return this.expField;
            }
            set {
                this.expField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpSpecified {
            get {
                return this.expFieldSpecified;
            }
            set {
                this.expFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TaskTypeInformationVarRange {
        
        private int lastIsnField;

        private bool lastIsnFieldSpecified;

        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LastIsn {
            get {
                return this.lastIsnField;
            }
            set {
                this.lastIsnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastIsnSpecified {
            get {
                return this.lastIsnFieldSpecified;
            }
            set {
                this.lastIsnFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
