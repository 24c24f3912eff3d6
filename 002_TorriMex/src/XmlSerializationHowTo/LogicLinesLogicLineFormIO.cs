namespace XmlSerializationHowTo {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class LogicLinesLogicLineFormIO  {
        
        private VAL_STRING_TYPE operationTypeField;
        
        private VAL_STRING_TYPE pageField;
        
        private LogicLinesLogicLineFormIODelimiter delimiterField;
        
        private LogicLinesLogicLineFormIOIODeviceInfo iODeviceInfoField;
        
        private LogicLinesLogicLineFormIOFormEntryInfo formEntryInfoField;
        
        private VAL_INT_TYPE delimiterCharField;
        
        private VAL_INT_TYPE disabledField;
        
        private VAL_EXP_TYPE conditionField;
        
        private VAL_STRING_TYPE modifierField;
        
        private VAL_STRING_TYPE directionField;
        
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
        public VAL_STRING_TYPE Page {
            get {
                return this.pageField;
            }
            set {
                this.pageField = value;
            }
        }
        
        /// <remarks/>
        public LogicLinesLogicLineFormIODelimiter Delimiter {
            get {
                return this.delimiterField;
            }
            set {
                this.delimiterField = value;
            }
        }
        
        /// <remarks/>
        public LogicLinesLogicLineFormIOIODeviceInfo IODeviceInfo {
            get {
                return this.iODeviceInfoField;
            }
            set {
                this.iODeviceInfoField = value;
            }
        }
        
        /// <remarks/>
        public LogicLinesLogicLineFormIOFormEntryInfo FormEntryInfo {
            get {
                return this.formEntryInfoField;
            }
            set {
                this.formEntryInfoField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE DelimiterChar {
            get {
                return this.delimiterCharField;
            }
            set {
                this.delimiterCharField = value;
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
