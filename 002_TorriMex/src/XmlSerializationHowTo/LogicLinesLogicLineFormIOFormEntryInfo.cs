namespace XmlSerializationHowTo {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class LogicLinesLogicLineFormIOFormEntryInfo  {
        
        private VAL_INT_TYPE formEntryParentField;
        
        private VAL_INT_TYPE formEntryIndexField;
        
        /// <remarks/>
        public VAL_INT_TYPE FormEntryParent {
            get {
                return this.formEntryParentField;
            }
            set {
                this.formEntryParentField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE FormEntryIndex {
            get {
                return this.formEntryIndexField;
            }
            set {
                this.formEntryIndexField = value;
            }
        }
    }
}
