 using System;
 using System.IO;
 using System.Collections;
 using System.Xml;
 using System.Xml.Serialization;
 using System.Text;
 using System.Runtime.InteropServices;
 using System.Runtime.Serialization;
 using System.Collections.Generic;
 using TorriMex.iBolt.Classes;
 using System.Reflection;
 using TorriMex.iBolt.NodeTypes;
 using TorriMex.iBolt.Ext;
 using System.Xml.Linq;
 using System.Windows;
using System.Diagnostics;
using System.ComponentModel;
using System.Text.RegularExpressions;
using TorriMex.iBolt.RcToolWindow;
 using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.NodeTypes.Flow;
using System.Linq;
using System.Windows.Controls;
 using TorriMex.iBolt.Attributes;
using TorriMex.iBolt.Utils;

 namespace TorriMex.iBolt.Utility
 {
     //**********************************************
     //This class contains the Library utility functions
     //**********************************************
 
 
     /// <summary>
     /// The Class is used to interact with ini files
     /// </summary>
     public class iBUtility
     {
         [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
         private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpReturnString, int nSize, string lpFilename);

         [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
         private static extern int WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFilename);


         /// <summary>
         /// This function convert XML type representation to magic type representation.
         /// </summary>
         /// <param name="strType">String char representation of XML type (A N D T B L)</param>
         /// <returns>the specific(Alpha Numeric Logical Date Time BLOB) type used in iBConsts class</returns>
         public static MagicType GetDataType(string strType)
         {
             // Unknown codes throw. GetIBDataType falls back to Alpha instead, and
             // MagicTypeStrToEnum falls back to UDS.
             switch (strType)
             {
                 case "A" :
                     return MagicType.Alpha;
                 case "N" :
                     return MagicType.Numeric;
                 case "D" :
                     return MagicType.Date;
                 case "T" :
                     return MagicType.Time;
                 case "B" :
                     return MagicType.BLOB;
                 case "L" :
                     return MagicType.Logical;
                 default :
                     throw new iBException(1, "invalide value");
             }
         }

         /// <summary>
         /// This function convert XML direction representation to Direction enum
         /// </summary>
         /// <param name="strType">XML Direction representation("I","O","B")</param>
         /// <returns>Direction enum value</returns>
         public static Direction GetExpDirection(string strType)
         {
             switch (strType)
             {
                 case "I":
                     return Direction.Input;
                 case "O":
                     return Direction.Output;
                 case "B":
                     return Direction.Both;
                 default:
                     throw new iBException(1, "invalide value");
             }
         }

         /// <summary>
         /// This method use to unserialized an object from XML string
         /// may be use of every express unserialized
         /// </summary>
         /// <param name="filePath">the path of th XML file to unserialized</param>
         /// <returns>return the unserialized object as T type</returns>
         public static T FromXml<T>(string filePath, bool showMessageBoxOnException = true)
         {
             Object obj = null;

             try
             {
                 using (FileStream fStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                 {
                     var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                     obj = serializer.Deserialize(fStream);
                 }
             }
             catch (Exception ex)
             {
                 Trace.TraceError(ex.ToString());
                 // With showMessageBoxOnException, the error is swallowed and the cast below
                 // returns null for reference types. Otherwise the exception is rethrown to the
                 // caller after tracing.
                 if (showMessageBoxOnException)
                 {
                     MessageBox.Show("Exception while Deserializing Object from XML. " + ex.Source + ":" + ex.StackTrace);
                 }
                 else 
                 {
                     throw;
                 }
             }

             return (T)obj;
         }

         /// <summary>
         /// This method use to un serialized an object from a XML node
         /// </summary>
         /// <param name="node">the node to un serialized</param>
         /// <returns>return the unserialized object as T type</returns>
         public static T FromXml<T>(XmlNode node, bool OuterXML)
         {
             Object obj = null;

             if (node != null)
             {
                 if (node.FirstChild == null)
                 {
                     // An empty node yields a new default instance. CreateInstance searches only
                     // the executing assembly, so a T defined elsewhere gives null.
                     obj = System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(typeof(T).FullName);
                 }
                 else
                 {
                     MemoryStream memStream = null;
                     StreamWriter sw = null;
                     try
                     {
                         memStream = new MemoryStream();
                         sw = new StreamWriter(memStream);
                         // OuterXML chooses whether the node's own element or only its content is
                         // deserialized. The text must have T's root element at its top.
                         if (OuterXML)
                         {
                             sw.Write(node.OuterXml);
                         }
                         else
                             sw.Write(node.InnerXml);

                         sw.Flush();
                         memStream.Position = 0;

                         System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                         obj = serializer.Deserialize(memStream);
                     }
                     catch (Exception ex)
                     {
                         // Errors are reported by message box only, and the result is then null.
                         MessageBox.Show("Exception while Deserializing Object from XML. " + ex.Source + ":" + ex.StackTrace);
                     }
                     finally
                     {
                         if (sw != null) { sw.Close(); }
                         if (memStream != null) { memStream.Close(); }
                     }
                 }
             }

             return (T)obj;
         }

         /// <summary>
         /// This method use to un serialized an object from a XML node, using a string class name.
         /// </summary>
         /// <param name="node">the node to un serialized</param>
         /// <param name="DataClassName">Data class name</param>
         /// <returns>return the unserialized object as T type</returns>
         public static Object FromXml(XmlNode node, bool OuterXML,string DataClassName)
         {
             // The instance is created first so its runtime type can drive the serializer. It is
             // also the result for a null or empty node. A class name not found in this assembly
             // gives null. The GetType call then fails inside the try and shows a message box.
             Object obj = System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(DataClassName);

             if (node != null && node.FirstChild != null)
             {
                 MemoryStream memStream = null;
                 StreamWriter sw = null;
                 try
                 {
                     
                     memStream = new MemoryStream();
                     sw = new StreamWriter(memStream);
                     if (OuterXML)
                     {
                         sw.Write(node.OuterXml);
                     }
                     else 
                     sw.Write(node.InnerXml);
                     
                     sw.Flush();
                     memStream.Position = 0;

                     System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                     obj = serializer.Deserialize(memStream);
                 }
                 catch (Exception ex)
                 {
                     MessageBox.Show("Exception while Deserializing Object from XML. " + ex.Source + ":" + ex.StackTrace);
                 }
                  finally
                 {
                     if (sw != null) { sw.Close(); }
                     if (memStream != null) { memStream.Close(); }
                 }
             }

             return obj;
         }

         public static T FromXmlString<T>(string _XMlString)
         {
             Object obj = null;
             try
             {
                 System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                 StringReader stringReaser = new StringReader(_XMlString);
                 XmlTextReader xmlReader = new XmlTextReader(stringReaser);
                 // With no resolver, external DTDs and entities referenced by the text are not
                 // fetched.
                 xmlReader.XmlResolver = null;
                 // Failures show a message box and yield null.
                 obj = serializer.Deserialize(xmlReader);
             }
             catch (Exception ex)
             {
                 MessageBox.Show("Exception while Deserializing Object from XML String. " + ex.Source + ":" + ex.StackTrace);
             }

             return (T)obj;
         }

         /// <summary>
         /// serialized an object and writing it in a xml file
         /// </summary>
         /// <param name="objToXml">the object to serialized</param>
         /// <param name="filename">the path for the file to write</param>
         public static void ToXml(object objToXml, string filePath,bool includeNameSpace)
         {
             StreamWriter streamWriter =null;
             try
             {
                 var serializer = new System.Xml.Serialization.XmlSerializer(objToXml.GetType());
                 streamWriter = new StreamWriter(filePath);
                 if (!includeNameSpace)
                 {
                     XmlSerializerNamespaces _ns = new XmlSerializerNamespaces();
                     // Without namespaces, the xsi and xsd attributes are left off the root.
                     // Errors are shown in a message box and not thrown, and the file may then be
                     // partly written.
                     _ns.Add("", "");
                     serializer.Serialize(streamWriter, objToXml,_ns);
                 }
                 else
                     serializer.Serialize(streamWriter, objToXml);
                 
             }
             catch (Exception ex)
             {
                 MessageBox.Show("Exception while serializing an Object to XML.\n " + ex.Message + ex.Source + ":\n" + ex.StackTrace);
             }
             finally
             {
                 if (streamWriter != null)
                 {
                     streamWriter.Close();
                 }
             }
         }

         public static void ToXml(object objToXml, XmlNode SerializedData)
         {
             ToXml(objToXml, SerializedData, true);
         }

         /// <summary>
         /// serialized an object and writing it as Xml node
         /// </summary>
         /// <param name="objToXml">the object to serialized</param>
         /// <returns>XML data of the a serialized object</returns>
         public static void ToXml(object objToXml, XmlNode SerializedData, bool OuterXML)
         {
             // A null object or a null target node leaves SerializedData unchanged.
             if (objToXml != null)
             {
                 XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(objToXml.GetType());

                 XmlDocument doc = new XmlDocument();
                 StringWriter stringWriter = new StringWriter();
                 XmlSerializerNamespaces _ns = new XmlSerializerNamespaces();
                 _ns.Add("", "");
                 // An empty prefix and namespace map suppress the xsi and xsd declarations on the
                 // root element.
                 serializer.Serialize(stringWriter, objToXml, _ns);
                 doc.LoadXml(stringWriter.ToString());

                 if (SerializedData != null)
                 {
                     if (OuterXML)
                     {
                         // LastChild is the root element, which skips the XML declaration. With
                         // OuterXML, the root element itself becomes the content of
                         // SerializedData. Otherwise only its children do.
                         SerializedData.InnerXml = doc.LastChild.OuterXml;
                     }
                     else
                         SerializedData.InnerXml = doc.LastChild.InnerXml;
                 }
             }
         }

         //*************************************************/
         //* Performs serialization of an object to a string
         //*************************************************/
         public static string ToXmlString(object objToXml, bool includeNameSpace)
         {
             MemoryStream memStream = null;
             XmlTextWriter xmlTextWriter = null;
             XmlSerializer serializer = null;
             string Data = string.Empty;
             try
             {
                 serializer = new System.Xml.Serialization.XmlSerializer(objToXml.GetType());
                 memStream = new MemoryStream();
                 // An XmlTextWriter given Encoding.UTF8 writes a byte-order mark first. The
                 // decoded string can therefore begin with the U+FEFF character. Namespaces=false
                 // stops the writer from accepting namespace-prefixed names.
                 xmlTextWriter = new XmlTextWriter(memStream, Encoding.UTF8);
                 xmlTextWriter.Namespaces = false;


                
                
                 if (!includeNameSpace)
                 {
                     XmlSerializerNamespaces _ns = new XmlSerializerNamespaces();
                     _ns.Add("", "");
                     serializer.Serialize(xmlTextWriter, objToXml,_ns);
                 }
                 else
                     serializer.Serialize(xmlTextWriter, objToXml);
                 
                 
                 // Serialize flushes the writer, so the stream holds the full document here. On
                 // any failure a message box is shown and an empty string is returned.
                 if (memStream != null)
                     Data = ByteArrayToText(memStream.ToArray());

             }
             catch (Exception ex)
             {
                 MessageBox.Show("Exception while serializing an Object to XML. " + ex.Source + ":" + ex.StackTrace);
             }
             finally
             {
                 if (memStream != null)
                 {
                     memStream.Close();
                     memStream.Dispose();
                 }
                 if (xmlTextWriter != null)
                     xmlTextWriter.Close();
             }

             return Data;
         }

         /// <summary>
         /// Converts a string to base 64
         /// </summary>
         /// <param name="str">the stinf to convert</param>
         /// <returns>the converted string</returns>
         public static string TextToBase64(string str)
         {
             // Null and empty input are encoded as one space, so both give "IA==". This keeps the
             // result non-empty.
             if (str == null || str == "")
                 str = " ";
             UTF8Encoding encoding = new UTF8Encoding();
             byte[] _bytes = encoding.GetBytes(str);

             return System.Convert.ToBase64String(_bytes, 0, _bytes.Length);
         }

         /// <summary>
         /// Convert a Base 64 to string
         /// </summary>
         /// <param name="sbase64">the base64 string to convert</param>
         /// <returns>the base64 converted string</returns>
         public static string Base64ToText(string sbase64)
         {
             string str = "";
             // Null or empty input decodes to a single space, not an empty string. Text that is
             // not valid Base64 throws FormatException.
             if (sbase64 == null || sbase64 == "")
                 str = " ";
             else
             {
                 byte[] _bytes = System.Convert.FromBase64String(sbase64);
                 UTF8Encoding encoding = new UTF8Encoding();

                 str = encoding.GetString(_bytes, 0, _bytes.Length);
             }
             
             return str;
         }

         /// <summary>
         /// Convert a string to byte array
         /// </summary>
         /// <param name="str">the string to convert</param>
         /// <returns>the converted array</returns>
         public static byte[] TextToByteArray(string str)
         {
             // Null and empty input give the single byte of a space, so the array is never empty.
             if (str == null || str == "")
                 str = " ";
             UTF8Encoding encoding = new UTF8Encoding();
             byte[] _bytes = encoding.GetBytes(str);

             return _bytes;
         }

         /// <summary>
         /// Convert a byte array to string
         /// </summary>
         /// <param name="bytes">the bytes array to convert</param>
         /// <returns>the converted string</returns>
         public static string ByteArrayToText(byte[] bytes)
         {
             UTF8Encoding encoding = new UTF8Encoding();
             // A null array throws. A byte-order mark at the start is kept as a U+FEFF character.
             string str = encoding.GetString(bytes);

             return str;
         }

         public static int IBConvertToint(string value)
         {
             // Empty text gives 0, and so do unparsable or out-of-range text and null, which
             // Convert maps to 0.
             if (value == string.Empty)
                 return 0;
             try
             {
                 return Convert.ToInt32(value);
             }
             catch (Exception)
             {
                 return 0;
             }

         }

         public static bool IBConvertToBoolean(string value)
         {
             // Only the exact lowercase "true" counts. "True" and "TRUE" give false.
             if (value == "true")
                 return true;
             return false;
         }

         public static double IBConvertToDouble(string value)
         {
             // Parsing follows the current culture's decimal separator. Failures give 0.
             if (value == string.Empty)
                 return 0;
             try
             {
                 return Convert.ToDouble(value);
             }
             catch (Exception)
             {
                 return 0;
             }
         }


         #region functions used by iBLoggerHelper.cs

         /// <summary>
         /// This function gets the Enum string output based on the enum description.
         /// </summary>
         /// <param name="value"></param>
         /// <returns></returns>
         public static string GetEnumDescription(Enum value)
         {
             System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());

             // Members without a Description attribute fall back to their enum name. A value that
             // is no named member makes GetField return null.
             DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

             if (attributes.Length > 0)
                 return attributes[0].Description;
             else
                 return value.ToString();
         }

         /// <summary>
         /// This function returns an Enum value from a string value
         /// </summary>
         /// <param name="nodeName"></param>
         /// <returns></returns>
         public static RepositoryType GetRepositoryEnum(string nodeName)
         {
             foreach (RepositoryType item in Enum.GetValues(typeof(RepositoryType)))
             {
                 string desc = GetEnumDescription(item);
                 // The comparison ignores case. A name matching no description gives None.
                 int result = string.Compare(nodeName, desc, true);
                 if (result == 0)
                     return item;
             }
             return RepositoryType.None;
         }
         #endregion

         public static Type GetGenericType(Object obj)
         {
             if (obj != null)
             {
                 Type typ = obj.GetType();
                 // Only the first type argument is returned, so List<string> gives string and
                 // Dictionary<int,string> gives int. Non-generic objects give their own type.
                 if (typ.IsGenericType)
                 {
                     Type[] typList = typ.GetGenericArguments();
                     typ = typList.First();
                 }

                 return typ;
             }
             else
                 return null;
         }

         public static String GetXMLNodeText(XmlNode node, String XMLPath)
         {
             if (node == null)
                 return null;
             else
                 return iBXMLFactory.getXMLNodeText(node.SelectSingleNode(XMLPath), false);
         }

         public static MagicType GetIBDataType(String dtype)
         {
             MagicType typ = MagicType.Alpha;

             // Unknown or null codes leave the Alpha default.
             switch (dtype)
             {
                 case "A": typ = MagicType.Alpha; break;
                 case "N": typ = MagicType.Numeric; break;
                 case "D": typ = MagicType.Date; break;
                 case "T": typ = MagicType.Time; break;
                 case "L": typ = MagicType.Logical; break;
                 case "B": typ = MagicType.BLOB; break;
             }
             return typ;
         }

         public static String GetIBDirection(String Direction)
         {
             switch (Direction)
             {
                 case "I": return "In";
                 case "O": return "Out";
                 case "B": return "Both";
             }
             // Unrecognised codes are returned unchanged, so the result is either a word or the
             // input itself.
             return Direction;
         }

         /// <summary>
         /// This function creates a deep copy of IList items to pass across form/

         /// </summary>
         /// <param name="Source"></param>
         /// <param name="Destination"></param>
         public static void CreateDeepCopyList(IList Source, IList Destination)
         {
             if (Source == null || Destination == null)
                 return;
             if (Destination.Count > 0)
                 Destination.Clear();
             foreach (object data in Source)
             {
                 // Only references are copied, so both lists share the same item objects.
                 // Destination is emptied first.
                 Destination.Add(data);
             }
         }

         /// <summary>
         /// This function is used to 'Move to' a specific Form element after the verification process has failed.
         /// </summary>
         /// <param name="currentXAML"></param>
         /// <param name="_MoveToData"></param>
         public static void MoveTo(Window currentXAML, List<iBUtilsData> _MoveToData)
         {
             bool ReverseYet = false;
             System.Windows.Controls.DataGrid dGrid = null;
             if (_MoveToData != null)
             {
                 // The list is walked from last to first. A DataGrid entry (one with a
                 // TextSearchList) sets dGrid and switches every entry met after it to cell
                 // selection. So in list order, the column entries for a grid must come before
                 // that grid's entry.
                 for (int index = _MoveToData.Count - 1; index >= 0; index--)
                 {
                     iBUtilsData item = _MoveToData[index];
                     if (item != null)
                     {
                         if (item.TextSearchList == null)
                         {
                             if (!ReverseYet)
                             {
                                 // FindName resolves names registered in the window's XAML
                                 // namescope. A name that is not found leaves focus unchanged.
                                 UIElement ui = (UIElement)currentXAML.FindName(item.ControlName);
                                 if (ui != null)
                                 {
                                     ui.Focus();
                                 }
                             }
                             else
                             {
                                 DataGridColumn dgColumn = (DataGridColumn)currentXAML.FindName(item.ControlName);
                                 // RowID indexes the grid's Items. A RowID outside the current
                                 // item count throws.
                                 if (dGrid != null && dgColumn != null) { dGrid.CurrentCell = new DataGridCellInfo(dGrid.Items[item.RowID], dgColumn); }
                             }
                         }
                         else
                         {
                             dGrid = (System.Windows.Controls.DataGrid)currentXAML.FindName(item.ControlName);
                             if (dGrid != null)
                             {
                                 dGrid.Focus();
                                 // The row is selected and the grid gets focus. Later column
                                 // entries then place the current cell in this grid.
                                 dGrid.SelectedItem = dGrid.Items[item.RowID];
                                 ReverseYet = true;
                             }
                         }
                     }
                 }
             } //End if(_MoveToData != null)
         }


         /// <summary>
         /// Return an assembly using its DLL Name
         /// </summary>
         /// <param name="AssemblyName"></param>
         /// <returns></returns>
         public static Assembly LoadAssembly(string AssemblyName)
         {
             try
             {
                 // LoadFile needs an absolute path. Failures show an error and give null.
                 return Assembly.LoadFile(AssemblyName);
             }
             catch (Exception)
             {
                 iBMessageBox.ErrorMessage("Failed to Laod assembly " + AssemblyName);
                 return null;
             }
         }



         /// <summary>
         ///  This function returns list of all the logical names defined in ini file.
         /// </summary>
         /// <param name="INIfilepath">Path of ini file</param>
         /// <returns>List of all the logical names defined in ini file</returns>
         public static List<CustomListItem> GetLogNamesFromINI(string INIfilepath)
         {
             List<CustomListItem> logicalNames = new List<CustomListItem>();
             List<string> keys = GetKeys(INIfilepath, "MAGIC_LOGICAL_NAMES");
             foreach (string key in keys)
             {
                 string value = GetIniFileString(INIfilepath, "MAGIC_LOGICAL_NAMES", key, "????");
                 // Each item shows the key and carries it wrapped in percent signs as its value,
                 // so key ROOT gives "%ROOT%". The value read from the file is not stored in the
                 // item.
                 logicalNames.Add(new CustomListItem(key, '%' + key + '%'));
             }
             return logicalNames;
         }

         public static List<CustomListItem> GetLogNamesFromINIExt(string INIfilepath)
         {
             List<CustomListItem> logicalNames = new List<CustomListItem>();
             List<string> keys = GetKeys(INIfilepath, "MAGIC_LOGICAL_NAMES");
             foreach (string key in keys)
             {
                 string value = GetIniFileString(INIfilepath, "MAGIC_LOGICAL_NAMES", key, "????");
                 // Unlike GetLogNamesFromINI, this keeps the raw value from the file, or "????"
                 // when the read returns nothing.
                 logicalNames.Add(new CustomListItem(key, value));
             }
             return logicalNames;
         }

         /// <summary>
         ///  This function converts from List of all the logical names defined in ini file
         /// to dictionary.
         /// </summary>
         /// <param name="INIfilepath">Path of ini file</param>
         /// <returns>Directory of all the logical names defined in ini file</returns>
         public static Dictionary<string, string> GetLogNamesDic(string INIfilepath)
         {
             Dictionary<string, string> logicalNamesDic = new Dictionary<string, string>();
             List<CustomListItem> logicalNames = GetLogNamesFromINI(INIfilepath);
             foreach (CustomListItem item in logicalNames)
             {
                 // Add throws on a repeated key. Keys are compared case-sensitively here.
                 logicalNamesDic.Add(item.Text, (string)item.Value);
             }
             return logicalNamesDic;
         }

         public static Dictionary<string, string> GetLogNamesDicExt(string INIfilepath)
         {
             Dictionary<string, string> logicalNamesDic = new Dictionary<string, string>();
             List<CustomListItem> logicalNames = GetLogNamesFromINIExt(INIfilepath);
             foreach (CustomListItem item in logicalNames)
             {
                 logicalNamesDic.Add(item.Text, (string)item.Value);
             }
             return logicalNamesDic;
         }

         /// <summary>
         /// the function build an array of categories (section) by using the Windows library function (GetPrivateProfileString) 
         /// that retrieves information from an initialization file.
         /// </summary>
         /// <param name="iniFile">The file to read the data from. </param>
         /// <returns>Returns a list of string of the categories (section)</returns>
         private static List<string> GetCategories(string iniFile)
         {
             // Should be able to store up to 64KB of data.
             string res = new string(' ', 65536);

             // Read category (section) from the file. when the element null the function store list of all categories available in file
             GetPrivateProfileString("MAGIC_LOGICAL_NAMES", null, null, res, 65536, iniFile);

             // store all categories
             string[] tmpArr = res.Split('\0');
             // The section's key list is null-separated and ends with an extra null. The rest of
             // the 65536-char buffer is still spaces. Splitting on '\0' therefore leaves an empty
             // entry and a run of spaces at the end.
             List<string> catList = new List<string>(tmpArr);

             // remove last 2 elements - they are empty
             catList.RemoveRange(catList.Count - 2, 2);

             return catList;
         }

         /// <summary>
         /// The function is used to read data from an ini file
         /// </summary>
         /// <param name="iniFile">the path of the ini file to read from</param>
         /// <param name="category">the category name (section) to read from</param>
         /// <param name="key">the key value (field) to read from</param>
         /// <param name="defaultValue">the default value to store if nothing was retrieved from ini file</param>
         /// <returns>Returns the string the store the value of the field parameter.</returns>
         public static string GetIniFileString(string iniFile, string category, string key, string defaultValue)
         {
             // Should be able to store up to 1KB of data.
             string res = new string(' ', 1024);

             // read the requested field value from the file.
             GetPrivateProfileString(category, key, defaultValue, res, 1024, iniFile);

             // store the value
             return res.Split('\0')[0];
         }

         public static string GetIniFileStringExt(string iniFile, string category, string key, string defaultValue)
         {
             Dictionary<string, string> logDic = GetLogNamesDicExt(iniFile);
             string regPattern = "%[A-Za-z0-9.]+%";
             Regex r = new Regex(regPattern);
             // The value is read from the given section, or defaultValue when the key is
             // absent.
             string regex = GetIniFileString(iniFile, category, key, defaultValue);
             string res = regex;

             // Only tokens of the form %name% are matched, where name is letters, digits and dots.
             // Each token is replaced by that key's raw value in a single pass. With A="c:\%B%\x"
             // and B="dir", A gives "c:\dir\x". If B itself held a %token%, that token would stay
             // unexpanded.
             MatchCollection matches = r.Matches(regex);

             foreach (Match match in matches)
             {
                 // This strips the surrounding percent signs to get the key name. The lookup
                 // throws if the name is not a key in the section.
                 string toReplace = match.Value.Substring(1, match.Value.Length - 2);
                 res = res.Replace(match.Value, logDic[toReplace]);
             }

             return res;
         }

         /// <summary>
         /// The function is used to read data from an ini file
         /// </summary>
         /// <param name="iniFile">the path of the ini file to read from</param>
         /// <param name="category">the category name (section) to read from</param>
         /// <returns></returns>
         public static List<string> GetKeys(string iniFile, string category)
         {
             // Should be able to store up to 32KB of data.
             string res = new string(' ', 32768);

             // Read keys with there values to the file
             GetPrivateProfileString(category, null, null, res, 32768, iniFile);

             // store all keys and values
             string[] tmpArr = res.Split('\0');
             // The list ends with an empty string and the unused space-filled tail of the
             // 32768-char buffer. Those two trailing entries are dropped below.
             List<string> keyValues = new List<string>(tmpArr);

             // remove last 2 elements - they are empty
             keyValues.RemoveRange(keyValues.Count - 2, 2);

             return keyValues;
         }

         /// <summary>
         /// The function is used to convert from list of repository base items to dictionary
         /// </summary>
         /// <param name="VarList">the list of iBGC.Repositories.RepositoryBaseItem list to convert from</param>
         /// <returns>return a dictionary with all the variables as strings</returns>
         public static Dictionary<string, string> VarRepoToDictionary(List<RepositoryBaseItem> VarList)
         {
             Dictionary<string, string> varDic = new Dictionary<string, string>();//Will store all the variables from VarList
             if (VarList != null)
             {
                 foreach (VariableRepositoryItem item in VarList)
                 {
                     // The enum's numeric value is used as a character code, so a value of 65
                     // gives "A". Every item must be a VariableRepositoryItem, or the foreach cast
                     // throws InvalidCastException. A repeated Name throws on Add.
                     int enumVal = int.Parse(item.DataType.MagicType.ToString("d"));
                     string strVal = Convert.ToChar(enumVal).ToString();
                     varDic.Add(item.Name, strVal);
                 }
             }
             return varDic;
         }

         /// <summary>
         /// The function is used to convert from list of repository ODSRepositoryItem to dictionary
         /// </summary>
         /// <param name="ODSList">the list of iBGC.Repositories.RepositoryBaseItem list to convert from</param>
         /// <returns>return a dictionary with all the ODS items</returns>
         public static Dictionary<string, string> ODSRepoToDictionary(List<RepositoryBaseItem> ODSList)
         {
             Dictionary<string, string> ODSDic = new Dictionary<string, string>();//Will store all the variables from VarList
             // Every item must be an ODSRepositoryItem, and the list must not be null. A repeated
             // Name throws on Add.
             foreach (ODSRepositoryItem item in ODSList)
             {
                 ODSDic.Add(item.Name, item.GlobalLocal.ToString());
             }
             return ODSDic;
         }

         /// <summary>
         /// The function is used to get all the function names from FunctionDescription.xmls
         /// </summary>
         /// <returns>return a list of function name strings from XML</returns>
         public static List<string> GetFunctionNames()
         {
             List<string> FuncDescrList = new List<string>();//Will store all the function names from XML
             try
             {
                 XElement FuncList = XElement.Load(PathCombine(iBConstants.iBoltRootPath, "FunctionDescription.xml"));
                 foreach (XElement item in FuncList.Descendants("Function"))
                 {
                     // Names are upper-cased. A Function element without Name throws inside the
                     // try, so any failure, not only a missing file, yields this message and a
                     // null result.
                     FuncDescrList.Add(item.Element("Name").Value.ToUpper());
                 }
                 return FuncDescrList;
             }
             catch (Exception)
             {
                 iBMessageBox.ErrorMessage("Can't find " + PathCombine(iBConstants.iBoltRootPath, "FunctionDescription.xml"));
                 return null;
             }
         }

         /// <summary>
         /// The function is used to get the default resources from iBResources xml acording to ID.
         /// </summary>
         /// <param name="resourceFilePath">The path to iBResources.xml file</param>
         /// <param name="ifcID">The ID of of the current interface</param>
         /// <returns></returns>
         public static string GetDefaultResourceName(string resourceFilePath, string ifcID)
         {
             // This passes true, so a load error shows a message box and gives null, and "" is
             // then returned.
             iBResourceSettings iBResourcSettingsList = FromXml<iBResourceSettings>(resourceFilePath, true);
             if (iBResourcSettingsList == null)
                 return "";

             ResourceElement resElement = iBResourcSettingsList.GetResourceByID(ifcID);
             if (resElement == null)
                 return "";

             return resElement.DefaultResource;
         }

         public static Dictionary<string, string> HashT2Dictionary(IDictionary hash)
         {
             Dictionary<string, string> ConvertedDict = new Dictionary<string, string>();

             foreach (string key in hash.Keys)
             {
                 // Every key and value must be a string, or the cast throws InvalidCastException.
                 ConvertedDict.Add(key, (string)hash[key]);
             }
             return ConvertedDict;
         }

         public static string[] GetResourcesList(string resoureFilePath, string ifcId)
         {
             List<string> resList = new List<string>();
             iBResourceSettings iBResourcSettingsList = FromXml<iBResourceSettings>(resoureFilePath, true);
             if (iBResourcSettingsList == null)
                 return resList.ToArray();

             ResourceElement resElement = iBResourcSettingsList.GetResourceByID(ifcId);
             if (resElement != null)
             {
                 // "Dynamic" is always first, but only when the interface ID is found. An unknown
                 // ID gives an empty array.
                 resList.Add("Dynamic");
                 foreach (iBResourceMainDef mainDef in resElement.ResourceDefinitionList)
                 {
                     resList.Add(mainDef.Resource_Type_Name);
                 }
             }
             return resList.ToArray();
         }

         //*************************************************/
         //* Method returns BP Name List
         //*************************************************/
         public static List<string> GetBPNames(iBProjectNode projNode)
         {
             List<string> listBP = new List<string>();
             List<BpNode> listNodeTypeBP = new List<BpNode>();

             projNode.FindNodesOfType<BpNode>(listNodeTypeBP);

             foreach (BpNode bp in listNodeTypeBP)
             {
                 listBP.Add(bp.NodeProperties.Name);
             }

             return listBP;
         }

         //*************************************************/
         //* Method returns Flow Name List
         //*************************************************/
         public static List<string> GetFlowNames(iBProjectNode projNode)
         {
             List<string> listFlowNames = new List<string>();
             List<BpNode> listNodeTypeBP = new List<BpNode>();

             projNode.FindNodesOfType<BpNode>(listNodeTypeBP);

             foreach (BpNode bp in listNodeTypeBP)
             {
                 List<iBFlowNode> listNodeTypeFlow = new List<iBFlowNode>();
                 bp.FindNodesOfType<iBFlowNode>(listNodeTypeFlow);
                 foreach (iBFlowNode flow in listNodeTypeFlow)
                 {
                     // Each entry has the form "Flow(Process)", so flow F1 in process P1 gives
                     // "F1(P1)".
                     listFlowNames.Add(flow.NodeProperties.Name + "(" + bp.NodeProperties.Name + ")");
                 }
             }

             return listFlowNames;
         }

         //*************************************************/
         //* Method returns Flow Name List
         //*************************************************/
         public static List<iBFlowNode> GetFlowObjs(iBProjectNode projNode)
         {
             List<iBFlowNode> listFlows = new List<iBFlowNode>();
             // Flows are collected across the whole project, not per process.
             projNode.FindNodesOfType<iBFlowNode>(listFlows);
             return listFlows;
         }

         //*************************************************/
         //* Method returns Repository Type
         //*************************************************/
         public static RepositoryInfoAttribute GetRepositoryType(RepositoryType value)
         {
             // Declaration.
             RepositoryInfoAttribute[] departments;

             // The attribute is read from the enum field. Null is returned when none is set.
             FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
             // It returns the custom attribute array of type, RepositoryInfoAttribute.
             departments = (RepositoryInfoAttribute[])fieldInfo.GetCustomAttributes(typeof(RepositoryInfoAttribute), false);

             if (departments != null && departments.Length > 0)
                 return departments[0];
             else
                 return null;

         }

         //*************************************************/
         //* Method converts an enum number string to its character
         //*************************************************/
         public static string EnumToValue(string value)
         {
             // The string must hold an integer, and that number is taken as a UTF-16 code, so "65"
             // gives "A". Values outside 0 to 65535 throw.
             int enumVal = int.Parse(value);
             return Convert.ToChar(enumVal).ToString();
         }

         //*************************************************/
         //* Method returns magic type from strung to enum
         //*************************************************/
         public static MagicType MagicTypeStrToEnum(string strVal)
         {
             // "U" and every unmatched code map to UDS.
             switch (strVal)
             {
                 case "A":
                     return MagicType.Alpha;
                 case "B":
                     return MagicType.BLOB;
                 case "N":
                     return MagicType.Numeric;
                 case "L":
                     return MagicType.Logical;
                 case "D":
                     return MagicType.Date;
                 case "T":
                     return MagicType.Time;
                 case "U":
                     return MagicType.UDS;
                 default:
                     return MagicType.UDS;
             }
         }

         public static string PathCombine(string path1, string path2)
         {
             if (string.IsNullOrEmpty(path1) || string.IsNullOrEmpty(path2))
             {
                 // Both arguments must be non-empty. A null or empty value throws here, before any
                 // combining, and the message shows both values.
                 throw new ArgumentNullException(string.Format("PathCombine: Uninitialized argument. path1=[{0}], path2=[{1}]", path1, path2));
             }

             string path = string.Empty;
             // A bare "\" is appended as is, so "C:\a" gives "C:\a\". A path2 of "\b" has its
             // slash dropped so Path.Combine does not treat it as rooted, so "C:\a" plus "\b"
             // gives "C:\a\b".
             if (path2 == @"\")
             {
                 path = path1 + path2;
             }
             else if (path2.StartsWith(@"\"))
             {
                 path = Path.Combine(path1, path2.Remove(0, 1));
             }
             else
                 path = Path.Combine(path1, path2);

             // Collapsing doubled backslashes also strips one slash from a UNC prefix. For
             // example, "\\srv\share" combined with "x" first becomes "\srv\share\x".
             path = path.Replace(@"\\", @"\");
             // A path1 that starts with a single backslash is rooted on the current drive. Such a
             // path keeps its single leading slash. Any other path that now starts with one
             // backslash had a UNC prefix collapsed above.
             bool path1IsDir = path1.StartsWith(@"\") && !path1.StartsWith(@"\\");
             if (path.StartsWith(@"\") && !path1IsDir)
             {
                 // This restores the UNC prefix, so "\srv\share\x" becomes "\\srv\share\x" again.
                 // "\dir" combined with "x" stays "\dir\x".
                 path = @"\" + path;
             }
             return path;
         }
     }
 
    
     /// <summary>
     /// This class is used when serializing an object (Need the object to be ISerializable)
     /// Used by class Expression.cs
     /// </summary>
     [Serializable]
     class iBSerializeObj : ISerializable
     {
         #region ### Private Parameters ###
         String _typeOf;
         object _objectRef;
         #endregion
 
         #region ### Constructors ###
         /// <summary>
         /// The constructor that recieves the object type and the reference of the object
         /// </summary>
         /// <param name="Type">the object type (string) using .Name </param>
         /// <param name="Reference"></param>
         public iBSerializeObj(String Type, Object Reference)
         {
             _typeOf = Type;
             _objectRef = Reference;
         }
         #endregion
 
         public String objTypeOf { get { return _typeOf; } set { _typeOf = value; } }
         public Object objRef { get { return _objectRef; } set { _objectRef = value; } }
 
         #region ### ISerializable ###
         void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
         {
             // Nothing is written into info. The object is handed to iBGlobalFactory instead.
             iBGlobalFactory.setSerializedObj(this);
         }
         #endregion
     }

     #region Static Class for XML helper

     internal static class iBXMLFactory
     {
         public static XmlDocument CreatDoc(string xmlFile)
         {
             try
             {
                 XmlDocument doc = new XmlDocument();
                 // With no resolver, external DTDs and entities are not fetched while loading.
                 // Only XmlException is wrapped, and file errors pass through unchanged.
                 doc.XmlResolver = null;
                 doc.Load(xmlFile);
                 return doc;
             }
             catch (XmlException XMLException)
             {
                 throw new iBException(1, XMLException.Message);
             }
         }

         public static String getXMLNodeText(XmlNode node, Boolean noNull)
         {
             // With noNull, a missing node throws. Otherwise it gives "".
             if (node != null)
                 return node.InnerText;
             else if (noNull == false)
                 return "";
             else
                 throw new iBException(2, "XML Invalid Data");
         }

         public static String getXMLNodeAttribute(XmlNode node, String AttName, Boolean noNull)
         {
             if (node != null)
             {
                 // A missing attribute follows the same noNull rule as a missing node.
                 XmlAttribute nodeAcc = node.Attributes[AttName];
                 if (nodeAcc != null)
                     return nodeAcc.InnerText;
                 else if (noNull == false)
                     return "";
                 else
                     throw new iBException(2, "XML Invalid Data");
             }
             else if (noNull == false)
                 return "";
             else
                 throw new iBException(2, "XML Invalid Data");
         }
         }
     #endregion
 }
