namespace XmlSerializationHowTo {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class LogicLinesLogicLineFormIODelimiter  {
        
        private LogicLinesLogicLineFormIODelimiterVal valField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LogicLinesLogicLineFormIODelimiterVal val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }
}
