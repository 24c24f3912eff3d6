/*
 * Models a BP definition as an object graph for XmlSerializer. iBBP maps to the <BP> root with
 * Properties, Variables, Elements and Topol_Info sections, and the other classes describe the rows
 * inside those sections. The file-path constructor reads the XML into an XmlDocument. load then
 * selects each section by absolute XPath, passes it to iBUtility.FromXml and assigns the result to
 * the matching property. Each section loads inside its own try block, so an InvalidCastException
 * in one section leaves only that property unset while the rest still load. Because every class
 * has a parameterless constructor and public read/write properties, XmlSerializer can both build
 * and write this graph.
 */
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.NodeTypes.Mapper.Expressions;
using TorriMex.iBolt.Utility;
using System;
using System.Xml;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// XmlSerializer writes this as the &lt;BP&gt; root element. ID and Name have no attributes, so
    /// they become &lt;ID&gt; and &lt;Name&gt; child elements. Private fields such as the document
    /// and file name are never written.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("BP")]
    public class iBBP
    {

        #region Fields
        private int id;
        private string name;
        /// <summary>
        /// This is the path given to the loading constructor, and its only use is the Load call
        /// there.
        /// </summary>
        private string _BPXMLFileName;
        /// <summary>
        /// Only the file-path constructor sets this. load and its helpers read from it, so calling
        /// load on an object built with the parameterless constructor hits a null document.
        /// </summary>
        private XmlDocument _Doc;
        /// <summary>
        /// load caches the &lt;Properties&gt; node here before loadBPProperties reads it.
        /// </summary>
        private XmlNode propertiesNode;
        
        private iBBPProperties bpProperties;
        private iBBPVariableList _bpVariableList;
        private iBBPElements _bpElements;
        private iBBPTopol_Info _bpTopologyInfo;
        #endregion
        #region Properties

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// These element names match the section names in the XPath used by load, so a file written
        /// by XmlSerializer is found again by the same lookups.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Properties")]
        public iBBPProperties BpProperties
        {
            get { return bpProperties; }
            set { bpProperties = value; }
        }

        [System.Xml.Serialization.XmlElement("Variables")]
        public iBBPVariableList BpVariableList
        {
            get { return _bpVariableList; }
            set { _bpVariableList = value; }
        }

        [System.Xml.Serialization.XmlElement("Elements")]
        public iBBPElements BpElements
        {
            get{ return _bpElements; }
            set { _bpElements = value; }
        }

        [System.Xml.Serialization.XmlElement("Topol_Info")]
        public iBBPTopol_Info BpTopologyInfo {
            get { return _bpTopologyInfo; }
            set { _bpTopologyInfo = value; }
        }

        #endregion

        #region constractures
        public iBBP()
        {
        }

        public iBBP(string BPXMLFileName)
        {
            this._BPXMLFileName = BPXMLFileName;
            // Only iBException is caught, and its message is dropped. Any other exception type
            // from Load or load propagates, so the caller gets no object.
            try
            {
                _Doc = new XmlDocument();
                // With a null XmlResolver, the document does not resolve external DTDs or entities
                // while loading.
                _Doc.XmlResolver = null;
                _Doc.Load(this._BPXMLFileName);
                load();
            }
            catch (iBException e)
            {
                string msg = e.Message;
            }
        }
        #endregion

        #region HelperMethods
        /// <summary>
        /// propertiesNode must be selected before loadBPProperties runs, while the other three
        /// loaders each select their own node. The paths are absolute, so a section is found only
        /// under a root element named BP.
        /// </summary>
        public void load() {
            propertiesNode = _Doc.SelectSingleNode("/BP/Properties");
            loadBPProperties();
            loadBPVariables();
            loadBPElements();
            loadBPTopologyInfo();
        }                
        public void loadBPProperties()
        {
            try
            {
                // An InvalidCastException from this block is caught and dropped, and BpProperties
                // keeps its previous value.
                object o = iBUtility.FromXml<iBBPProperties>(propertiesNode, true);
                this.BpProperties = (iBBPProperties)o;
            }
            catch (System.InvalidCastException e)
            {
                string msg = e.Message;
            }
        }
        private void loadBPVariables()
        {
            try
            {
                // SelectSingleNode returns the first match, or null when the document has no
                // /BP/Variables element. That null is passed straight on to FromXml.
                XmlNode firstNode = _Doc.SelectSingleNode("/BP/Variables");
                BpVariableList = iBUtility.FromXml<iBBPVariableList>(firstNode, true);
            }
            catch (System.InvalidCastException e)
            {
                string msg = e.Message;
            }
        }
        private void loadBPElements()
        {
            try
            {
                // This follows the same pattern as loadBPVariables: it takes only the first
                // matching node and catches only InvalidCastException.
                XmlNode firstNode = _Doc.SelectSingleNode("/BP/Elements");
                BpElements = iBUtility.FromXml<iBBPElements>(firstNode, true);
            }
            catch (System.InvalidCastException e)
            {
                string msg = e.Message;
            }
        }
        private void loadBPTopologyInfo()
        {
            try
            {
                XmlNode firstNode = _Doc.SelectSingleNode("/BP/Topol_Info");
                BpTopologyInfo = iBUtility.FromXml<iBBPTopol_Info>(firstNode, true);
            }
            catch (System.InvalidCastException e)
            {
                string msg = e.Message;
            }
        }
        #endregion

    }

    /// <summary>
    /// XmlElement("row") on a list with no XmlArray wrapper places each item as a &lt;row&gt;
    /// directly under &lt;Variables&gt;. For example,
    /// &lt;Variables&gt;&lt;row&gt;…&lt;/row&gt;&lt;row&gt;…&lt;/row&gt;&lt;/Variables&gt; yields
    /// two VariableRepositoryItem entries.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("Variables")]
    public class iBBPVariableList
    {
        private System.Collections.Generic.List<VariableRepositoryItem> bpVariablelist;
        
        [System.Xml.Serialization.XmlElement("row")]
        public System.Collections.Generic.List<VariableRepositoryItem> BPVariablelist
        {
            get { return bpVariablelist; }
            set { bpVariablelist = value; }
        }
    }

    /// <summary>
    /// Each &lt;row&gt; directly under &lt;Elements&gt; becomes one iBElement in BPElementlist.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("Elements")]
    public class iBBPElements
    {
        private System.Collections.Generic.List<iBElement> bpElementList;
        
        [System.Xml.Serialization.XmlElement("row")]
        public System.Collections.Generic.List<iBElement> BPElementlist
        {
            get { return bpElementList; }
            set { bpElementList = value; }
        }
    }
    /// <summary>
    /// One element row. The scalar properties are plain child elements named after the property.
    /// The five sub-element objects are optional children: XmlSerializer does not write a null one,
    /// and a missing one stays null on read, so check them for null before use.
    /// </summary>
    public class iBElement
    {
        private int id;
        private string type;
        private string name;
        private string description;
        private string textLocation;
        /// <summary>
        /// Value-type fields such as ID and AppID read as 0 when their element is absent, while the
        /// string fields stay null.
        /// </summary>
        private int appID;
        private iBResourceElement resourceElement;
        private iBActivityElement activityElement;
        private iBConnElement connElement;
        private iBDemarkElement demarkElement;
        private iBTextElement textElement;

        public int ID
        {
                get { return id; }
                set { id = value; }
        }
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public string TextLocation
        {
            get { return textLocation; }
            set { textLocation = value; }
        }
        public int AppID
        {
            get { return appID; }
            set { appID = value; }
        }
        public iBResourceElement ResourceElement
        {
            get { return resourceElement; }
            set { resourceElement = value; }
        }
        public iBActivityElement ActivityElement
        {
            get { return activityElement; }
            set { activityElement = value; }
        }
        public iBConnElement ConnElement
        {
            get { return connElement; }
            set { connElement = value; }
        }
        public iBDemarkElement DemarkElement
        {
            get { return demarkElement; }
            set { demarkElement = value; }
        }
        public iBTextElement TextElement
        {
            get { return textElement; }
            set { textElement = value; }
        }
    }
    public class iBResourceElement
    {
        private string elementInterface;
        private string wSDL_IN;
        private string wSDL_OUT;
        private string document;

        /// <summary>
        /// The XML element is named Interface, after the property, not after the elementInterface
        /// field behind it.
        /// </summary>
        public string Interface {
            get { return elementInterface; }
            set { elementInterface = value; }
        }
        public string WSDL_IN {
            get { return wSDL_IN; }
            set { wSDL_IN = value; }
        }
        public string WSDL_OUT {
            get { return wSDL_OUT; }
            set { wSDL_OUT = value; }
        }
        public string Document {
            get { return document; }
            set { document = value; }
        }
    }

    public class iBActivityElement
    {
        /// <summary>
        /// Properties reuses iBResourceElement, so it carries the same Interface, WSDL_IN, WSDL_OUT
        /// and Document children.
        /// </summary>
        private iBResourceElement properties;
        private string userMSG;
        private System.Collections.Generic.List<iBActivityFlows> flows;

        public iBResourceElement Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        public string UserMSG
        {
            get { return userMSG; }
            set { userMSG = value; }
        }

        /// <summary>
        /// XmlArray plus XmlArrayItem adds a wrapper element:
        /// &lt;Flows&gt;&lt;row&gt;&lt;Flow&gt;…&lt;/Flow&gt;&lt;/row&gt;&lt;/Flows&gt; gives one
        /// iBActivityFlows per &lt;row&gt;, each holding its iBRefFlow under &lt;Flow&gt;.
        /// </summary>
        [System.Xml.Serialization.XmlArray("Flows")]
        [System.Xml.Serialization.XmlArrayItem("row")]
        public System.Collections.Generic.List<iBActivityFlows> Flows
        {
            get { return flows; }
            set { flows = value; }
        }
    }

    /// <summary>
    /// Each &lt;row&gt; inside &lt;Flows&gt; maps to one of these, and its only content is the
    /// &lt;Flow&gt; child.
    /// </summary>
    public class iBActivityFlows
    {
        private iBRefFlow flow;

        public iBRefFlow Flow
        {
            get { return flow; }
            set { flow = value; }
        }
    }

    /// <summary>
    /// Font, Color, LineStyle and ArrowDir are kept as raw strings, and nothing in this class
    /// parses or checks them.
    /// </summary>
    public class iBConnElement
    {
        private string font;
        private string color;
        private int lineWidth;
        private string lineStyle;
        private string arrowDir;

        public string Font
        {
            get { return font; }
            set { font = value; }
        }

        public string Color
        {
            get { return color; }
            set { color = value; }
        }

        public int LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; }
        }

        public string LineStyle
        {
            get { return lineStyle; }
            set { lineStyle = value; }
        }

        public string ArrowDir
        {
            get { return arrowDir; }
            set { arrowDir = value; }
        }
    }

    public class iBDemarkElement
    {
        private string font;
        private string color;

        public string Font
        {
            get { return font; }
            set { font = value; }
        }
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
    }

    public class iBTextElement
    {
        private string font;
        private string color;
        /// <summary>
        /// Floats are written and read by XmlSerializer in invariant culture, so 12.5 is always
        /// "12.5" whatever the machine's locale.
        /// </summary>
        private float callOutX;
        private float callOutY;
        private string document;

        public string Font
        {
            get { return font; }
            set { font = value; }
        }
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        public float CallOutX
        {
            get { return callOutX; }
            set { callOutX = value; }
        }
        public float CallOutY
        {
            get { return callOutY; }
            set { callOutY = value; }
        }
        public string Document
        {
            get { return document; }
            set { document = value; }
        }
    }

    /// <summary>
    /// Unlike Variables and Elements, each list here has its own wrapper:
    /// &lt;Topol_Info&gt;&lt;Nodes&gt;&lt;row/&gt;…&lt;/Nodes&gt;&lt;Connections&gt;…&lt;/Connections&gt;&lt;TextElements&gt;…&lt;/TextElements&gt;&lt;/Topol_Info&gt;.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("Topol_Info")]
    public class iBBPTopol_Info {

        private System.Collections.Generic.List<iBTopol_Nodes> bpNodeList;
        private System.Collections.Generic.List<iBTopol_Conn> bpConnectionList;
        private System.Collections.Generic.List<iBTextElementsFull> bpTextElementsList;

        [System.Xml.Serialization.XmlArray("Nodes")]
        [System.Xml.Serialization.XmlArrayItem("row")]
        public System.Collections.Generic.List<iBTopol_Nodes> BpNodelist
        {
            get { return bpNodeList; }
            set { bpNodeList = value; }
        }

        [System.Xml.Serialization.XmlArray("Connections")]
        [System.Xml.Serialization.XmlArrayItem("row")]
        public System.Collections.Generic.List<iBTopol_Conn> BpConnectionlist
        {
            get { return bpConnectionList; }
            set { bpConnectionList = value; }
        }

        [System.Xml.Serialization.XmlArray("TextElements")]
        [System.Xml.Serialization.XmlArrayItem("row")]
        public System.Collections.Generic.List<iBTextElementsFull> BpTextElementslist
        {
            get { return bpTextElementsList; }
            set { bpTextElementsList = value; }
        }
    }

    public class iBTopol_Nodes
    {
        private int id;
        private string type;
        /// <summary>
        /// TypeID is a string, unlike the integer ID, so its text is kept exactly as written in the
        /// file.
        /// </summary>
        private string typeID;
        private float locationX;
        private float locationY;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        public string TypeID
        {
            get { return typeID; }
            set { typeID = value; }
        }
        public float LocationX
        {
            get { return locationX; }
            set { locationX = value; }
        }
        public float LocationY
        {
            get { return locationY; }
            set { locationY = value; }
        }
    }

    public class iBTopol_Conn
    {
        private int id;
        /// <summary>
        /// These are plain integers, and nothing in this class checks that they match an ID in
        /// BpNodelist.
        /// </summary>
        private int srcNodeID;
        private int dstNodeID;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public int SrcNodeID
        {
            get { return srcNodeID; }
            set { srcNodeID = value; }
        }
        public int DstNodeID
        {
            get { return dstNodeID; }
            set { dstNodeID = value; }
        }
    }

    /// <summary>
    /// One flat row that combines ID, AppID, Description and TextLocation as on iBElement with the
    /// Font, Color, call-out and Document fields of iBTextElement. It holds no reference to either
    /// class.
    /// </summary>
    public class iBTextElementsFull
    {
        private int id;
        private int appID;
        private string description;
        private string textLocation;
        private string font;
        private string color;
        private float callOutX;
        private float callOutY;
        private string document;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public int AppID
        {
            get { return appID; }
            set { appID = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public string TextLocation
        {
            get { return textLocation; }
            set { textLocation = value; }
        }
        public string Font
        {
            get { return font; }
            set { font = value; }
        }
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        public float CallOutX
        {
            get { return callOutX; }
            set { callOutX = value; }
        }
        public float CallOutY
        {
            get { return callOutY; }
            set { callOutY = value; }
        }
        public string Document
        {
            get { return document; }
            set { document = value; }
        }
    }
}
