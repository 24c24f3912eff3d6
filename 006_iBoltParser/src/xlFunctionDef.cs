/*
 * Holds descriptions of functions and their parameters read from XML, through either the DOM
 * (XmlNode) or LINQ to XML (XElement); Globals.LoadFuntionDataFromXML uses the XElement path. Each
 * XML constructor walks the child elements and picks fields by element name, ignoring unknown
 * names; when a name repeats, the last one wins. A Parameters element becomes a list of
 * ParameterDescreption, each filled by the same name-matching scheme.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;


namespace iBoltParser
{
    public class FunctionDescription
    {

        #region .Ctor

        /// <summary>
        /// Sets only the name and description; every other property stays null.
        /// </summary>
        public FunctionDescription(string name, String desc)
        {
            Name = name;
            Descreption = desc;
        }

        /// <summary>
        /// Unlike the XElement constructor, this one does not read MinArgNum or MaxArgNum, which
        /// stay null. Parameters also stays null when there is no Parameters child.
        /// </summary>
        public FunctionDescription(XmlNode function)
        {
            foreach (XmlNode elem in function.ChildNodes)
            {
                switch (elem.Name)
                {
                    case "Name":
                        Name = elem.InnerText;
                        break;

                    case "FunctionSignature":
                        Signiture = elem.InnerText;
                        break;

                    case "Description":
                        Descreption = elem.InnerText;
                        break;
                    case "ReturnValue":
                        ReturnType = elem.InnerText;
                        break;

                    case "Parameters":
                        var lst = new List<ParameterDescreption>();
                        // Every child node of Parameters becomes a parameter, not only elements
                        // named Parameter, so comment nodes are taken as parameters too.
                        foreach (XmlNode parmeterNode in elem.ChildNodes)
                        {
                            lst.Add(new ParameterDescreption(parmeterNode));
                        }
                        Parameters = lst; ;
                        break;

                    default:
                        break;
                }
            }
        }

        public FunctionDescription(XElement function)
        {
            // Both counts default to "0" and stay strings; nothing here parses them, so a
            // non-numeric value is kept as given.
            MaxArgNum = "0";
            MinArgNum = "0";
            foreach (XElement elem in function.Elements())
            {
                // Name.ToString gives "{namespace}local" for elements in a namespace, so only
                // element names without a namespace match these cases.
                switch (elem.Name.ToString())
                {
                    case "Name":
                        Name = elem.Value;
                        break;
                    case "FunctionSignature":
                        Signiture = elem.Value;
                        break;
                    case "Description":
                        Descreption = elem.Value;
                        break;
                    case "MinArgNum":
                        MinArgNum = elem.Value;
                        break;
                    case "MaxArgNum":
                        MaxArgNum = elem.Value;
                        break;
                    case "ReturnValue":
                        ReturnType = elem.Value;
                        break;
                    case "Parameters":
                        var lst = new List<ParameterDescreption>();
                        // Only elements named Parameter count, found at any depth below
                        // Parameters.
                        foreach (XElement parmeterNode in elem.Descendants("Parameter"))
                        {
                            lst.Add(new ParameterDescreption(parmeterNode));
                        }
                        Parameters = lst;
                        break;

                    default:
                        break;
                }
            }
        }
        #endregion

        #region Functions

        public string Name { get; set; }
        public string Descreption { get; set; }
        public string Signiture { get; set; }
        public string ReturnType { get; set; }
        public string MinArgNum { get; set; }
        public string MaxArgNum { get; set; }
        public List<ParameterDescreption> Parameters { get; set; }

        
        #endregion
    }

    /// <summary>
    /// Describes one parameter by name, type and description text, all stored as plain strings.
    /// </summary>
    public class ParameterDescreption
    {
        #region DataMembers
        private string _name;
        private string _type;
        private string _descreption;
        #endregion

        #region .Ctor
        public ParameterDescreption(string name, string type, string desc)
        {
            _name = name;
            _type = type;
            _descreption = desc;
        }
        public ParameterDescreption(XmlNode parameterNode)
        {
            LoadParameterDescrFromXML(parameterNode);
        }


        public ParameterDescreption(XElement parameterNode)
        {
            LoadParameterDescrFromXML(parameterNode);
        }
        #endregion

        #region Functions

        /// <summary>
        /// Reads only direct children and matches names case-sensitively; fields with no matching
        /// element stay null.
        /// </summary>
        private void LoadParameterDescrFromXML(XmlNode parameterNode)
        {

            foreach (XmlNode elem in parameterNode.ChildNodes)
            {
                switch (elem.Name)
                {
                    case "Name":
                        Name = elem.InnerText;
                        break;
                    case "Type":
                        Type = elem.InnerText;
                        break;
                    case "Description":
                        Descreption = elem.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Descendants walks every level, not just direct children, so a nested element named Name,
        /// Type or Description below the parameter also sets the field. Later matches in document
        /// order overwrite earlier ones.
        /// </summary>
        private void LoadParameterDescrFromXML(XElement parameterNode)
        {
            foreach (XElement elem in parameterNode.Descendants())
            {
                switch (elem.Name.ToString())
                {
                    case "Name":
                        Name = elem.Value;
                        break;
                    case "Type":
                        Type = elem.Value;
                        break;
                    case "Description":
                        Descreption = elem.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string Descreption
        {
            get { return _descreption; }
            set { _descreption = value; }
        }



        #endregion
    }
}
