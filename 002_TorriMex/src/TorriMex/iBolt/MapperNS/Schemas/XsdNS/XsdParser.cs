/*
 * Turns an XSD file into a tree of mapper Field objects under an existing Schema. xsdParser
 * records the target schema and the field whose name selects the starting global element.
 * TraverseSOM then loads and compiles the XSD and walks that element recursively through
 * ProcessElement, ProcessItemCollection and ProcessSchemaObject. The walk shares mutable instance
 * state: ParentNode is the field new children attach to, Path is the slash-joined chain of element
 * names on the current branch, and levelCnt is handed to each new field. Each level saves this
 * state before descending and restores it afterwards, and recursive types are cut off once a name
 * repeats more than RecursionDepth times along Path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using System.Windows;
using System.IO;
using System.Xml;

namespace TorriMex.iBolt.MapperNS.Schemas.XsdNS
{
    public class XsdParser
    {
        private Field ParentNode;
        private Schema _Schema;
        /// <summary>
        /// Entry point. pSchema must be an XSD, or the cast throws InvalidCastException.
        /// ParentCFNode.FieldName must equal a global element name, or nothing is added.
        /// </summary>
        public void xsdParser(string xsdFile, Field ParentCFNode, Schema pSchema)
        {
            ParentNode = ParentCFNode;
            _Schema = pSchema;
            XSD xsdSchema = (XSD)pSchema;
            depth = xsdSchema.RecursionDepth;
            TraverseSOM(xsdFile);
        }

        private XmlSchema ReadAndCompileSchema(string fileName)
        {
            try
            {
                if (fileName == null)
                    return null;

                // XmlResolver is cleared so the reader does not fetch external resources while
                // reading the file.
                XmlTextReader fileReader = new XmlTextReader(fileName, new System.Xml.NameTable());
                fileReader.XmlResolver = null;
                XmlSchema sc = XmlSchema.Read(fileReader, new ValidationEventHandler(ValidationCallbackOne));
                fileReader.Close();
                XmlSchemaSet xss = new XmlSchemaSet();
                xss.Add(sc);
                xss.ValidationEventHandler += new ValidationEventHandler(ValidationCallbackOne);
                // Compiling fills post-compilation properties such as ElementSchemaType and
                // AttributeUses, which the traversal reads. Schema errors go to
                // ValidationCallbackOne and do not stop compilation. Any thrown exception is
                // swallowed and null is returned.
                xss.Compile();
                return sc;
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Reports read and compile problems on the console only; besides a possible null schema,
        /// the caller gets no sign of them.
        /// </summary>
        public static void ValidationCallbackOne(Object sender, ValidationEventArgs args)
        {
            Console.WriteLine("Exception Severity: " + args.Severity);
            Console.WriteLine(args.Message);
        }


        /// <summary>
        /// Lists the names of the schema's global elements; returns null, not an empty list, when
        /// the file cannot be read or compiled.
        /// </summary>
        public List<String> getRootList(string xsdFile)
        {
            List<String> rootList = new List<string>();
            XmlSchema sc = ReadAndCompileSchema(xsdFile);
            if (sc == null)
                return null;
            foreach (XmlSchemaElement node in sc.Elements.Values)
            {
                rootList.Add(node.Name);
            }
            return rootList;
        }

        //Traverse the SOM starting at the element that matches the parent field
        private void TraverseSOM(string xsfFilename)
        {
            // Read xsd
            XmlSchema sc = ReadAndCompileSchema(xsfFilename);
            if (sc == null)
                return;
            // Only the first global element whose name equals the parent field name is expanded,
            // and nested elements are never searched for a match.
            foreach (XmlSchemaElement elem in sc.Elements.Values)
            {
                if (elem.Name == ParentNode.FieldName)
                {
                    ProcessElement(elem);
                    break;
                }
            }
        }

        /// <summary>
        /// Greatest number of times one element name may already appear on Path before the branch
        /// is cut; overwritten from RecursionDepth in xsdParser.
        /// </summary>
        int depth = 1;
        public string Path = "";
        /// <summary>
        /// Stays true until the first element this instance processes. That element is mapped onto
        /// the schema's existing RootField instead of getting a new node. The flag is never set
        /// back.
        /// </summary>
        bool isFirst = true;

        /// <summary>
        /// Decides whether to stop descending into elem. Named elements with no type name
        /// (anonymous types) or with a type listed in MapperDefines.XsdTypes are never cut, so only
        /// named, unlisted types and references are counted. Example: with depth 1 and Path
        /// 'Order/Item/Item', an element named Item gives cnt 2, which is above 1, so the branch
        /// stops.
        /// </summary>
        private bool isRefDepth(XmlSchemaElement elem)
        {
            try
            {
                String name = "";
                if (elem.Name != null)
                {
                    if (elem.SchemaTypeName.IsEmpty)
                        return false;
                    // XsdTypes is matched as a comma-delimited string, and the type name is
                    // wrapped in commas so it cannot match as part of a longer name.
                    if (MapperDefines.XsdTypes.Contains("," + elem.SchemaTypeName.Name + ","))
                        return false;
                    name = elem.Name;
                }
                else
                    name = elem.RefName.Name;
                int cnt = 0;
                foreach (String elemName in Path.Split('/'))
                {
                    if (elemName == name)
                        cnt++;
                }

                if (cnt > depth)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                // Any error is shown to the user and treated as no recursion, so traversal goes
                // on.
                MessageBox.Show(ex.Message);
            }
            return false;

        }
        private void ProcessElement(XmlSchemaElement elem)
        {
            try
            {
                if (isRefDepth(elem))
                    return;
                // Saves the current parent and path so this element's children can be added under
                // it and the state restored afterwards.
                Field saveNode = ParentNode;
                string savePath = Path;

                if (!isFirst)
                {
                    string name = elem.Name == null ? elem.RefName.Name : elem.Name;
                    Path = Path == "" ? name : Path + "/" + name;
                    // For a repeating simple element addNode returns the current parent, so in
                    // that case ParentNode does not move.
                    ParentNode = addNode(elem, _Schema);
                }
                else
                {
                    isFirst = false;
                    ParentNode = _Schema.RootField;
                    Path = ParentNode.FieldName;
                }
                // Only complex types have attributes and child particles. For a simple element the
                // changed Path and ParentNode are left as they are, and the calling
                // ProcessItemCollection restores them.
                if (elem.ElementSchemaType is XmlSchemaComplexType)

                {

                    XmlSchemaComplexType complexType = elem.ElementSchemaType as XmlSchemaComplexType;
                    foreach (DictionaryEntry attr in complexType.AttributeUses)
                    {
                        addNode((XmlSchemaAttribute)attr.Value);
                    }
                    // Recurses into the content model; a particle that is not an element, choice
                    // or sequence adds nothing more.
                    ProcessSchemaObject(complexType.ContentTypeParticle);
                    Path = savePath;
                    ParentNode = saveNode;
                }
            }
            catch (Exception ex)
            {
                // An error at any depth appears as a message box and abandons only this element's
                // subtree.
                MessageBox.Show(ex.Message);
            }
        }



        private void ProcessSequence(XmlSchemaSequence sequence)
        {
            ProcessItemCollection(sequence.Items);
        }

        /// <summary>
        /// A choice is expanded like a sequence, so every alternative becomes a field.
        /// </summary>
        private void ProcessChoice(XmlSchemaChoice choice)
        {
            ProcessItemCollection(choice.Items);
        }

        /// <summary>
        /// Level value handed to new fields. It is reset to 0 at the start of each item collection
        /// and raised by addNode for each node it keeps, except in the repeating-element case,
        /// which puts it back.
        /// </summary>
        int levelCnt = 0;
        private void ProcessItemCollection(XmlSchemaObjectCollection objs)
        {
            Field pNode = null;
            if (ParentNode != null)
            {
                levelCnt = 0;
                pNode = ParentNode;
            }
            // Each item starts from the same Path and ParentNode, so siblings never nest under one
            // another.
            foreach (XmlSchemaObject obj in objs)
            {
                string savePath = Path;
                ProcessSchemaObject(obj);
                Path = savePath;
                ParentNode = pNode;
            }
        }

        private void ProcessSchemaObject(XmlSchemaObject obj)
        {

            // Any other kind of schema object matches none of these checks and is skipped.
            if (obj is XmlSchemaElement)
            {           
                ProcessElement(obj as XmlSchemaElement);
            }

            if (obj is XmlSchemaChoice)
            {
                ProcessChoice(obj as XmlSchemaChoice);
            }

            if (obj is XmlSchemaSequence)
            {
                ProcessSequence(obj as XmlSchemaSequence);
            }
        }

        #region CSElement related
        /// <summary>
        /// Get the documentation which if present in the XSD 
        /// of the XmlSchemaElement
        /// </summary>
        /// <param name="pElement">XmlSchemaElement for which 
        /// documentation will be looked.</param>
        /// <returns>string Containing the documentation information.</returns>

        public string getDocumentation(XmlSchemaElement pElement)
        {
            XmlSchemaAnnotation mySchemaAnnotation = new XmlSchemaAnnotation();
            mySchemaAnnotation = pElement.Annotation;
            if (mySchemaAnnotation != null)
            {
                foreach (XmlSchemaObject myObject in mySchemaAnnotation.Items)
                {
                    XmlSchemaDocumentation mySchemaDoc = myObject as XmlSchemaDocumentation;
                    if (mySchemaDoc == null)
                        continue;
                    for (int i = 0; i < mySchemaDoc.Markup.Length; i++)
                    {
                        // XmlDocument reports its Name as '#document', so this returns the outer
                        // XML of the first markup node that belongs to a document.
                        if (mySchemaDoc.Markup[i].OwnerDocument.Name == "#document")
                        {
                            return mySchemaDoc.Markup[i].OuterXml;
                        }
                    }
                }
            }
            // Returns an empty string, not null, when there is no annotation or no matching
            // documentation node.
            return "";
        }

     /// <summary>
     /// Creates the field for one element under ParentNode and returns the field that becomes the
     /// new parent. Complex types get a FieldXSDComplex and single simple elements get a FieldXSD.
     /// A simple element with MaxOccurs other than 1, e.g. maxOccurs='unbounded', gets a
     /// FieldXSDComplex container with a FieldXSD value child. On an exception it shows a message
     /// and returns null.
     /// </summary>
     private Field addNode(XmlSchemaElement pElement, Schema pSchema)         
        {
            try
            {
                Field node = null;
                // Compares the runtime type name exactly, so only XmlSchemaComplexType itself
                // takes this branch.
                if (pElement.ElementSchemaType.ToString() == "System.Xml.Schema.XmlSchemaComplexType")
                {
                    node = new FieldXSDComplex(pElement, pSchema, this, ParentNode, levelCnt);
                }
                else if (pElement.MaxOccurs == 1)
                {
                    node = new FieldXSD(pElement, pSchema, this, ParentNode, levelCnt);
                }
                else
                {
                    node = new FieldXSDComplex(pElement, pSchema, this, ParentNode, levelCnt);
                    levelCnt++;

                    Field child= _Schema.AddField(node, ParentNode);
                    string savePath = Path;
                    // While the value field is created, Path carries an extra '<name>- Value'
                    // segment, which is removed before returning.
                    Path += "/" + pElement.Name + "- Value";
                    node = new FieldXSD(pElement, pSchema, this, node, levelCnt);
                    node = _Schema.AddField(node, child);
                    Path = savePath;
                    levelCnt--;
                    // Returns the unchanged parent, so the repeating element does not become the
                    // parent of anything processed after it.
                    return ParentNode;
                }
                levelCnt++;
                node = _Schema.AddField(node, ParentNode);
                return node;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Adds an attribute as a FieldXSD under the current parent; attributes never become
        /// parents.
        /// </summary>
        private Field addNode(XmlSchemaAttribute att)
        {
            levelCnt++;
            Field node = new FieldXSD(att, _Schema, this, ParentNode, levelCnt);
            node = _Schema.AddField(node, ParentNode);

            return node;
        }

        #endregion
    }
}
