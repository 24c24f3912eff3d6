/*
 * Field-only state of an XSD schema, serialized as its owner's XSD element. The XSD class edits
 * these fields through its property wrappers, and DataExp and NameSpaces start non-null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using System.Windows.Controls;
using System.Windows;

namespace TorriMex.iBolt.MapperNS.Schemas.XsdNS
{
    public class XSDData 
    {
        public string XsdFileName;
        public string RootSelected;
        public bool isAppend;
        public bool isValidation;
        public int RecursionDepth;
        public bool AlwaysCreateNodes;
        public string DataDestination;
        public iBExpression DataExp = new iBExpression();
        public string xmlFileEncoding;
        public List<string> NameSpaces = new List<string>();
        public string StartPositionPathDelmited;

    }
}
