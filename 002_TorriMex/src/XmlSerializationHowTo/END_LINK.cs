namespace XmlSerializationHowTo {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class END_LINK {
        
        private int flowIsnField;
        
        private bool flowIsnFieldSpecified;
        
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
