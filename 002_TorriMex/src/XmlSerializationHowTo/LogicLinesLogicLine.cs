/*
 * Gives XmlSerializer a class for one logic line; with AnonymousType set, the type has no named
 * schema type of its own, and the line's single child element is read into the class mapped to its
 * name and kept in Item.
 */
namespace XmlSerializationHowTo {
    using System.Xml.Serialization;

    // One logic line holds exactly one statement; the element name tells which (xsd choice).
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class LogicLinesLogicLine {

        /// <summary>
        /// Callers must type-test or cast Item against these thirteen classes. On writing, Item's
        /// runtime type picks the element name, so a LogicLinesLogicLineUpdate is written as
        /// &lt;Update&gt;.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("BLOCK", typeof(BLOCK))]
        [System.Xml.Serialization.XmlElementAttribute("END_BLK", typeof(END_BLK))]
        [System.Xml.Serialization.XmlElementAttribute("END_LINK", typeof(END_LINK))]
        [System.Xml.Serialization.XmlElementAttribute("LNK", typeof(LNK))]
        [System.Xml.Serialization.XmlElementAttribute("Remark", typeof(Remark))]
        [System.Xml.Serialization.XmlElementAttribute("Invoke", typeof(Invoke))]
        [System.Xml.Serialization.XmlElementAttribute("RaiseEvent", typeof(RaiseEvent))]
        [System.Xml.Serialization.XmlElementAttribute("Select", typeof(Select))]
        [System.Xml.Serialization.XmlElementAttribute("DATAVIEW_SRC", typeof(DATAVIEW_SRC))]
        [System.Xml.Serialization.XmlElementAttribute("CallTask", typeof(LogicLinesLogicLineCallTask))]
        [System.Xml.Serialization.XmlElementAttribute("Evaluate", typeof(LogicLinesLogicLineEvaluate))]
        [System.Xml.Serialization.XmlElementAttribute("FormIO", typeof(LogicLinesLogicLineFormIO))]
        [System.Xml.Serialization.XmlElementAttribute("Update", typeof(LogicLinesLogicLineUpdate))]
        public object Item { get; set; }
    }
}
