namespace XmlSerializationHowTo {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class Invoke {
        
        private VAL_STRING_TYPE operationTypeField;
        
        private TaskID taskIDField;
        
        private VAL_INT_TYPE formField;
        
        private Y_N_EXP_TYPE lockField;
        
        private Argument[] argumentsField;
        
        private VAL_STRING_TYPE serviceField;
        
        private VAL_STRING_TYPE rEMOTE_PROGRAM_EXPField;
        
        private VAL_STRING_TYPE operationField;
        
        private VAL_STRING_TYPE methodNameField;
        
        private VAL_STRING_TYPE propertyNameField;
        
        private VAL_STRING_TYPE commandField;
        
        private Y_N_EXP_TYPE waitField;
        
        private Y_N_EXP_TYPE syncDataField;
        
        private VAL_EXP_TYPE retainFocusField;
        
        private VAL_STRING_TYPE destSubformFormIsnField;
        
        private VAL_STRING_TYPE destSubformCtrlIsnField;
        
        private VAL_EXP_TYPE retRefVarField;
        
        private VAL_STRING_TYPE rEMOTE_FILEField;
        
        private VAL_INT_TYPE rEMOTE_PRIORITYField;
        
        private VAL_INT_TYPE rETDVAL_PARENTField;
        
        private VAL_INT_TYPE returnValueField;
        
        private InvokeOption optionField;
        
        private VAL_INT_TYPE showField;
        
        private InvokeConvention conventionField;
        
        private InvokeExecuteOn_ executeOn_Field;
        
        private VAL_EXP_TYPE conditionField;
        
        private VAL_STRING_TYPE modifierField;
        
        private VAL_STRING_TYPE directionField;
        
        private VAL_STRING_TYPE eXECON_CLIENTField;
        
        private VAL_INT_TYPE fieldIDField;
        
        private VAL_EXP_TYPE programNameField;
        
        private VAL_STRING_TYPE tXTField;
        
        private VAL_EXP_TYPE cabinetNameField;
        
        private VAL_INT_TYPE disabledField;
        
        private VAL_STRING_TYPE functionNameField;
        
        private VAL_STRING_TYPE snippetCodeField;
        
        private VAL_STRING_TYPE compiledCodeField;
        
        private VAL_STRING_TYPE snippetLanguageField;
        
        private Y_N_EXP_TYPE forCompactFrameworkField;
        
        private InvokeCompileTime compileTimeField;
        
        private VAL_STRING_TYPE assemblyIdsField;
        
        private VAL_STRING_TYPE serviceName_LTField;
        
        private VAL_STRING_TYPE soapAction_LTField;
        
        private VAL_STRING_TYPE operationName_LTField;
        
        private VAL_STRING_TYPE namespace_LTField;
        
        private VAL_INT_TYPE returnCode_LTField;
        
        private VAL_INT_TYPE returnCodeParent_LTField;
        
        private VAL_INT_TYPE statusCode_LTField;
        
        private VAL_INT_TYPE statusParent_LTField;
        
        private VAL_INT_TYPE faultCode_LTField;
        
        private VAL_INT_TYPE faultCodeParent_LTField;
        
        private VAL_INT_TYPE returnTypeField;
        
        private VAL_STRING_TYPE wSDL_URLField;
        
        private VAL_INT_TYPE operationDirtyField;
        
        private int fieldID3Field;
        
        private bool fieldID3FieldSpecified;
        
        private int flowIsnField;
        
        private bool flowIsnFieldSpecified;
        
        private int headersVariableField;
        
        private bool headersVariableFieldSpecified;
        
        private int fieldID1Field;
        
        private bool fieldID1FieldSpecified;
        
        private int fieldID2Field;
        
        private bool fieldID2FieldSpecified;
        
        private int rEMOTE_RETCODE_PARENTField;
        
        private bool rEMOTE_RETCODE_PARENTFieldSpecified;
        
        private int rEMOTE_REASON_PARENTField;
        
        private bool rEMOTE_REASON_PARENTFieldSpecified;
        
        private string rEMOTE_MSGID_PARENTField;
        
        /// <remarks/>
        public VAL_STRING_TYPE OperationType {
            get {
                return this.operationTypeField;
            }
            set {
                this.operationTypeField = value;
            }
        }
        
        /// <remarks/>
        public TaskID TaskID {
            get {
                return this.taskIDField;
            }
            set {
                this.taskIDField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE Form {
            get {
                return this.formField;
            }
            set {
                this.formField = value;
            }
        }
        
        /// <remarks/>
        public Y_N_EXP_TYPE Lock {
            get {
                return this.lockField;
            }
            set {
                this.lockField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Argument", IsNullable=false)]
        public Argument[] Arguments {
            get {
                return this.argumentsField;
            }
            set {
                this.argumentsField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE Service {
            get {
                return this.serviceField;
            }
            set {
                this.serviceField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE REMOTE_PROGRAM_EXP {
            get {
                return this.rEMOTE_PROGRAM_EXPField;
            }
            set {
                this.rEMOTE_PROGRAM_EXPField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE Operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE MethodName {
            get {
                return this.methodNameField;
            }
            set {
                this.methodNameField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE PropertyName {
            get {
                return this.propertyNameField;
            }
            set {
                this.propertyNameField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE Command {
            get {
                return this.commandField;
            }
            set {
                this.commandField = value;
            }
        }
        
        /// <remarks/>
        public Y_N_EXP_TYPE Wait {
            get {
                return this.waitField;
            }
            set {
                this.waitField = value;
            }
        }
        
        /// <remarks/>
        public Y_N_EXP_TYPE SyncData {
            get {
                return this.syncDataField;
            }
            set {
                this.syncDataField = value;
            }
        }
        
        /// <remarks/>
        public VAL_EXP_TYPE RetainFocus {
            get {
                return this.retainFocusField;
            }
            set {
                this.retainFocusField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE DestSubformFormIsn {
            get {
                return this.destSubformFormIsnField;
            }
            set {
                this.destSubformFormIsnField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE DestSubformCtrlIsn {
            get {
                return this.destSubformCtrlIsnField;
            }
            set {
                this.destSubformCtrlIsnField = value;
            }
        }
        
        /// <remarks/>
        public VAL_EXP_TYPE RetRefVar {
            get {
                return this.retRefVarField;
            }
            set {
                this.retRefVarField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE REMOTE_FILE {
            get {
                return this.rEMOTE_FILEField;
            }
            set {
                this.rEMOTE_FILEField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE REMOTE_PRIORITY {
            get {
                return this.rEMOTE_PRIORITYField;
            }
            set {
                this.rEMOTE_PRIORITYField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE RETDVAL_PARENT {
            get {
                return this.rETDVAL_PARENTField;
            }
            set {
                this.rETDVAL_PARENTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE ReturnValue {
            get {
                return this.returnValueField;
            }
            set {
                this.returnValueField = value;
            }
        }
        
        /// <remarks/>
        public InvokeOption Option {
            get {
                return this.optionField;
            }
            set {
                this.optionField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE Show {
            get {
                return this.showField;
            }
            set {
                this.showField = value;
            }
        }
        
        /// <remarks/>
        public InvokeConvention Convention {
            get {
                return this.conventionField;
            }
            set {
                this.conventionField = value;
            }
        }
        
        /// <remarks/>
        public InvokeExecuteOn_ ExecuteOn_ {
            get {
                return this.executeOn_Field;
            }
            set {
                this.executeOn_Field = value;
            }
        }
        
        /// <remarks/>
        public VAL_EXP_TYPE Condition {
            get {
                return this.conditionField;
            }
            set {
                this.conditionField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE Modifier {
            get {
                return this.modifierField;
            }
            set {
                this.modifierField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE EXECON_CLIENT {
            get {
                return this.eXECON_CLIENTField;
            }
            set {
                this.eXECON_CLIENTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE FieldID {
            get {
                return this.fieldIDField;
            }
            set {
                this.fieldIDField = value;
            }
        }
        
        /// <remarks/>
        public VAL_EXP_TYPE ProgramName {
            get {
                return this.programNameField;
            }
            set {
                this.programNameField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE TXT {
            get {
                return this.tXTField;
            }
            set {
                this.tXTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_EXP_TYPE CabinetName {
            get {
                return this.cabinetNameField;
            }
            set {
                this.cabinetNameField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE Disabled {
            get {
                return this.disabledField;
            }
            set {
                this.disabledField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE FunctionName {
            get {
                return this.functionNameField;
            }
            set {
                this.functionNameField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE SnippetCode {
            get {
                return this.snippetCodeField;
            }
            set {
                this.snippetCodeField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE CompiledCode {
            get {
                return this.compiledCodeField;
            }
            set {
                this.compiledCodeField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE SnippetLanguage {
            get {
                return this.snippetLanguageField;
            }
            set {
                this.snippetLanguageField = value;
            }
        }
        
        /// <remarks/>
        public Y_N_EXP_TYPE ForCompactFramework {
            get {
                return this.forCompactFrameworkField;
            }
            set {
                this.forCompactFrameworkField = value;
            }
        }
        
        /// <remarks/>
        public InvokeCompileTime CompileTime {
            get {
                return this.compileTimeField;
            }
            set {
                this.compileTimeField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE AssemblyIds {
            get {
                return this.assemblyIdsField;
            }
            set {
                this.assemblyIdsField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE ServiceName_LT {
            get {
                return this.serviceName_LTField;
            }
            set {
                this.serviceName_LTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE SoapAction_LT {
            get {
                return this.soapAction_LTField;
            }
            set {
                this.soapAction_LTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE OperationName_LT {
            get {
                return this.operationName_LTField;
            }
            set {
                this.operationName_LTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE Namespace_LT {
            get {
                return this.namespace_LTField;
            }
            set {
                this.namespace_LTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE ReturnCode_LT {
            get {
                return this.returnCode_LTField;
            }
            set {
                this.returnCode_LTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE ReturnCodeParent_LT {
            get {
                return this.returnCodeParent_LTField;
            }
            set {
                this.returnCodeParent_LTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE StatusCode_LT {
            get {
                return this.statusCode_LTField;
            }
            set {
                this.statusCode_LTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE StatusParent_LT {
            get {
                return this.statusParent_LTField;
            }
            set {
                this.statusParent_LTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE FaultCode_LT {
            get {
                return this.faultCode_LTField;
            }
            set {
                this.faultCode_LTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE FaultCodeParent_LT {
            get {
                return this.faultCodeParent_LTField;
            }
            set {
                this.faultCodeParent_LTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE ReturnType {
            get {
                return this.returnTypeField;
            }
            set {
                this.returnTypeField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE WSDL_URL {
            get {
                return this.wSDL_URLField;
            }
            set {
                this.wSDL_URLField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE OperationDirty {
            get {
                return this.operationDirtyField;
            }
            set {
                this.operationDirtyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FieldID3 {
            get {
                return this.fieldID3Field;
            }
            set {
                this.fieldID3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FieldID3Specified {
            get {
                return this.fieldID3FieldSpecified;
            }
            set {
                this.fieldID3FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FlowIsn {
            get {
                return this.flowIsnField;
            }
            set {
                this.flowIsnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowIsnSpecified {
            get {
                return this.flowIsnFieldSpecified;
            }
            set {
                this.flowIsnFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HeadersVariable {
            get {
                return this.headersVariableField;
            }
            set {
                this.headersVariableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeadersVariableSpecified {
            get {
                return this.headersVariableFieldSpecified;
            }
            set {
                this.headersVariableFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FieldID1 {
            get {
                return this.fieldID1Field;
            }
            set {
                this.fieldID1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FieldID1Specified {
            get {
                return this.fieldID1FieldSpecified;
            }
            set {
                this.fieldID1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FieldID2 {
            get {
                return this.fieldID2Field;
            }
            set {
                this.fieldID2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FieldID2Specified {
            get {
                return this.fieldID2FieldSpecified;
            }
            set {
                this.fieldID2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int REMOTE_RETCODE_PARENT {
            get {
                return this.rEMOTE_RETCODE_PARENTField;
            }
            set {
                this.rEMOTE_RETCODE_PARENTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool REMOTE_RETCODE_PARENTSpecified {
            get {
                return this.rEMOTE_RETCODE_PARENTFieldSpecified;
            }
            set {
                this.rEMOTE_RETCODE_PARENTFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int REMOTE_REASON_PARENT {
            get {
                return this.rEMOTE_REASON_PARENTField;
            }
            set {
                this.rEMOTE_REASON_PARENTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool REMOTE_REASON_PARENTSpecified {
            get {
                return this.rEMOTE_REASON_PARENTFieldSpecified;
            }
            set {
                this.rEMOTE_REASON_PARENTFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string REMOTE_MSGID_PARENT {
            get {
                return this.rEMOTE_MSGID_PARENTField;
            }
            set {
                this.rEMOTE_MSGID_PARENTField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class InvokeOption {
        
        private InvokeOptionVal valField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public InvokeOptionVal val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class InvokeConvention {
        
        private InvokeConventionVal valField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public InvokeConventionVal val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class InvokeExecuteOn_ {
        
        private InvokeExecuteOn_Val valField;
        
        private bool valFieldSpecified;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public InvokeExecuteOn_Val val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valSpecified {
            get {
                return this.valFieldSpecified;
            }
            set {
                this.valFieldSpecified = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class InvokeCompileTime {
        
        private long highDateTimeField;
        
        private bool highDateTimeFieldSpecified;
        
        private long lowDateTimeField;
        
        private bool lowDateTimeFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long HighDateTime {
            get {
                return this.highDateTimeField;
            }
            set {
                this.highDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HighDateTimeSpecified {
            get {
                return this.highDateTimeFieldSpecified;
            }
            set {
                this.highDateTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long LowDateTime {
            get {
                return this.lowDateTimeField;
            }
            set {
                this.lowDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LowDateTimeSpecified {
            get {
                return this.lowDateTimeFieldSpecified;
            }
            set {
                this.lowDateTimeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class LNK {
        
        private DB dbField;
        
        private VAL_STRING_TYPE dBNAMEField;
        
        private Y_N_EXP_TYPE expandedField;
        
        private VAL_EXP_TYPE conditionField;
        
        private string directionField;
        
        private string eVL_CNDField;
        
        private int flowIsnField;
        
        private bool flowIsnFieldSpecified;
        
        private int keyField;
        
        private bool keyFieldSpecified;
        
        private string modeField;
        
        private int sortTypeField;
        
        private bool sortTypeFieldSpecified;
        
        private int vIEWField;
        
        private bool vIEWFieldSpecified;
        
        private int vIEWSField;
        
        private bool vIEWSFieldSpecified;
        
        private string fieldIDField;
        
        private string parentField;
        
        private string eNDField;
        
        private string sTARTField;
        
        /// <remarks/>
        public DB DB {
            get {
                return this.dbField;
            }
            set {
                this.dbField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE DBNAME {
            get {
                return this.dBNAMEField;
            }
            set {
                this.dBNAMEField = value;
            }
        }
        
        /// <remarks/>
        public Y_N_EXP_TYPE Expanded {
            get {
                return this.expandedField;
            }
            set {
                this.expandedField = value;
            }
        }
        
        /// <remarks/>
        public VAL_EXP_TYPE Condition {
            get {
                return this.conditionField;
            }
            set {
                this.conditionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EVL_CND {
            get {
                return this.eVL_CNDField;
            }
            set {
                this.eVL_CNDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FlowIsn {
            get {
                return this.flowIsnField;
            }
            set {
                this.flowIsnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowIsnSpecified {
            get {
                return this.flowIsnFieldSpecified;
            }
            set {
                this.flowIsnFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KeySpecified {
            get {
                return this.keyFieldSpecified;
            }
            set {
                this.keyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SortType {
            get {
                return this.sortTypeField;
            }
            set {
                this.sortTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortTypeSpecified {
            get {
                return this.sortTypeFieldSpecified;
            }
            set {
                this.sortTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int VIEW {
            get {
                return this.vIEWField;
            }
            set {
                this.vIEWField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VIEWSpecified {
            get {
                return this.vIEWFieldSpecified;
            }
            set {
                this.vIEWFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int VIEWS {
            get {
                return this.vIEWSField;
            }
            set {
                this.vIEWSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VIEWSSpecified {
            get {
                return this.vIEWSFieldSpecified;
            }
            set {
                this.vIEWSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FieldID {
            get {
                return this.fieldIDField;
            }
            set {
                this.fieldIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parent {
            get {
                return this.parentField;
            }
            set {
                this.parentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string END {
            get {
                return this.eNDField;
            }
            set {
                this.eNDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string START {
            get {
                return this.sTARTField;
            }
            set {
                this.sTARTField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class Remark {
        
        private Type typeField;
        
        private Text textField;
        
        private VAL_INT_TYPE disabledField;
        
        private int flowIsnField;
        
        private bool flowIsnFieldSpecified;
        
        /// <remarks/>
        public Type Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public Text Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE Disabled {
            get {
                return this.disabledField;
            }
            set {
                this.disabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FlowIsn {
            get {
                return this.flowIsnField;
            }
            set {
                this.flowIsnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowIsnSpecified {
            get {
                return this.flowIsnFieldSpecified;
            }
            set {
                this.flowIsnFieldSpecified = value;
            }
        }
    }
}
