namespace XmlSerializationHowTo {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class LogicLinesLogicLineCallTask  {
        
        private VAL_STRING_TYPE operationTypeField;
        
        private TaskID taskIDField;
        
        private VAL_INT_TYPE formField;
        
        private Y_N_EXP_TYPE lockField;
        
        private ArgumentsType argumentsField;
        
        private VAL_STRING_TYPE serviceField;
        
        private VAL_STRING_TYPE operationField;
        
        private Y_N_EXP_TYPE waitField;
        
        private Y_N_EXP_TYPE syncDataField;
        
        private VAL_EXP_TYPE retainFocusField;
        
        private VAL_EXP_TYPE dEST_FRAME_EXPField;
        
        private VAL_EXP_TYPE retRefVarField;
        
        private VAL_STRING_TYPE rEMOTE_FILEField;
        
        private VAL_INT_TYPE rETDVAL_PARENTField;
        
        private VAL_STRING_TYPE destinationField;
        
        private ReturnValue returnValueField;
        
        private VAL_EXP_TYPE conditionField;
        
        private VAL_STRING_TYPE modifierField;
        
        private VAL_STRING_TYPE directionField;
        
        private VAL_STRING_TYPE eXECON_CLIENTField;
        
        private VAL_STRING_TYPE destSubformFormIsnField;
        
        private VAL_STRING_TYPE destSubformCtrlIsnField;
        
        private VAL_INT_TYPE disabledField;
        
        private int flowIsnField;
        
        private bool flowIsnFieldSpecified;
        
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
        public ArgumentsType Arguments {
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
        public VAL_STRING_TYPE Operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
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
        public VAL_EXP_TYPE DEST_FRAME_EXP {
            get {
                return this.dEST_FRAME_EXPField;
            }
            set {
                this.dEST_FRAME_EXPField = value;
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
        public VAL_INT_TYPE RETDVAL_PARENT {
            get {
                return this.rETDVAL_PARENTField;
            }
            set {
                this.rETDVAL_PARENTField = value;
            }
        }
        
        /// <remarks/>
        public VAL_STRING_TYPE Destination {
            get {
                return this.destinationField;
            }
            set {
                this.destinationField = value;
            }
        }
        
        /// <remarks/>
        public ReturnValue ReturnValue {
            get {
                return this.returnValueField;
            }
            set {
                this.returnValueField = value;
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
