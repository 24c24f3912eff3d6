namespace XmlSerializationHowTo {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class BLOCK {
        
        private VAL_INT_TYPE disabledField;
        
        private VAL_EXP_TYPE conditionField;
        
        private VAL_STRING_TYPE modifierField;
        
        private VAL_STRING_TYPE directionField;
        
        private VAL_STRING_TYPE eXECON_CLIENTField;
        
        private int endBlockField;
        
        private bool endBlockFieldSpecified;
        
        private int endBlockSegmentField;
        
        private bool endBlockSegmentFieldSpecified;
        
        private int flowIsnField;
        
        private bool flowIsnFieldSpecified;
        
        private BLOCKType typeField;
        
        private bool typeFieldSpecified;
        
        private string dSPField;
        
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
        public VAL_STRING_TYPE EXECON_CLIENT {
            get {
                return this.eXECON_CLIENTField;
            }
            set {
                this.eXECON_CLIENTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int EndBlock {
            get {
                return this.endBlockField;
            }
            set {
                this.endBlockField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndBlockSpecified {
            get {
                return this.endBlockFieldSpecified;
            }
            set {
                this.endBlockFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int EndBlockSegment {
            get {
                return this.endBlockSegmentField;
            }
            set {
                this.endBlockSegmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndBlockSegmentSpecified {
            get {
                return this.endBlockSegmentFieldSpecified;
            }
            set {
                this.endBlockSegmentFieldSpecified = value;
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
        public BLOCKType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DSP {
            get {
                return this.dSPField;
            }
            set {
                this.dSPField = value;
            }
        }
    }
}
