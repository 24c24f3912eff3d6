namespace XmlSerializationHowTo {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class LogicLinesLogicLineFormIOIODeviceInfo  {
        
        private VAL_INT_TYPE ioDeviceParentField;
        
        private VAL_INT_TYPE ioDeviceIndexField;
        
        /// <remarks/>
        public VAL_INT_TYPE IoDeviceParent {
            get {
                return this.ioDeviceParentField;
            }
            set {
                this.ioDeviceParentField = value;
            }
        }
        
        /// <remarks/>
        public VAL_INT_TYPE IoDeviceIndex {
            get {
                return this.ioDeviceIndexField;
            }
            set {
                this.ioDeviceIndexField = value;
            }
        }
    }
}
