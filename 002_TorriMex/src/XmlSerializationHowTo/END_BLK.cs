namespace XmlSerializationHowTo {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class END_BLK {
        
        private VAL_INT_TYPE disabledField;
        
        private int flowIsnField;
        
        private bool flowIsnFieldSpecified;
        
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
