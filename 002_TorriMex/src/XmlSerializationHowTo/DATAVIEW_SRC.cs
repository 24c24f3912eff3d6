namespace XmlSerializationHowTo {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DATAVIEW_SRC {
        
        private VAL_EXP_TYPE conditionField;
        
        private VAL_STRING_TYPE modifierField;
        
        private VAL_STRING_TYPE directionField;
        
        private VAL_STRING_TYPE eXECON_CLIENTField;
        
        private int flowIsnField;
        
        private bool flowIsnFieldSpecified;
        
        private int iDXField;
        
        private bool iDXFieldSpecified;
        
        private DATAVIEW_SRCType typeField;
        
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
        public int IDX {
            get {
                return this.iDXField;
            }
            set {
                this.iDXField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IDXSpecified {
            get {
                return this.iDXFieldSpecified;
            }
            set {
                this.iDXFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DATAVIEW_SRCType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}
