using System.IO;
using System.Xml.Serialization;

namespace ibDataMapperGenerate.Classes.CreateUniPaas
{
    public static class Util_old
    {
        /// <summary>
        /// Serializes the object into the file, as TorriMex.iBolt.Utility.iBUtility.ToXml does; without
        /// namespaces the xsi and xsd attributes are left off the root. Errors reach the caller.
        /// </summary>
        public static void ToXml(object objToXml, string filePath, bool includeNameSpace)
        {
            var serializer = new XmlSerializer(objToXml.GetType());
            using (var streamWriter = new StreamWriter(filePath))
            {
                if (!includeNameSpace)
                {
                    var ns = new XmlSerializerNamespaces();
                    ns.Add("", "");
                    serializer.Serialize(streamWriter, objToXml, ns);
                }
                else
                    serializer.Serialize(streamWriter, objToXml);
            }
        }
    }
}
