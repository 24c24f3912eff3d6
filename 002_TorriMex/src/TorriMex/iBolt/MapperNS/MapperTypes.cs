using System;
using System.ComponentModel;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;

namespace TorriMex.iBolt.MapperNS
{
    /// <summary>
    /// Side of the mapper a schema is on. SOURCE is another spelling of Source.
    /// </summary>
    public enum SchemaLocation
    {
        Source,
        Destination,
        SOURCE = Source
    }

    public enum Delimited_Positional
    {
        Delimited,
        Positional
    }

    public enum DBTransactionLevel
    {
        AutoCommit,
        Transaction
    }

    public enum ErrorBehavior
    {
        AbortMapping,
        SkipSourceRecord
    }

    /// <summary>
    /// A saved connection: the schema ID and field identifier of each end.
    /// </summary>
    [Serializable]
    public class ConnectionData
    {
        public int SourceSchemaID { get; set; }
        public string SourceIdentifier { get; set; }
        public int DestinationSchemaID { get; set; }
        public string DestinationIdentifier { get; set; }
    }
}

namespace TorriMex.iBolt
{
    /// <summary>
    /// Where a file schema's data is kept: in a variable or in a file.
    /// </summary>
    public enum DataDestination
    {
        Variable,
        File
    }
}

namespace TorriMex.iBolt.MapperNS.Schemas
{
    /// <summary>
    /// Kind of a template tag: a value tag, the IF/ELSE/ENDIF and REPEAT/ENDREPEAT blocks, or a
    /// tag that could not be read.
    /// </summary>
    public enum MG_TAG_TYPE
    {
        TAG,
        IF,
        ELSE,
        ENDIF,
        REPEAT,
        ENDREPEAT,
        ERROR
    }

    /// <summary>
    /// One tag read from a template file.
    /// </summary>
    public class MgTags
    {
        public MG_TAG_TYPE tagType { get; set; }
        public string tagName { get; set; }
        public string tagIdentifier { get; set; }
        public string tagPath { get; set; }
    }
}

namespace TorriMex.iBolt.MapperNS.Schemas.FlatFileNS
{
    /// <summary>
    /// One field line of a flat-file layout; GUID identifies its field.
    /// </summary>
    [Serializable]
    public class FlatFileLine
    {
        public string GUID { get; set; }
        public string LineName { get; set; }
        public MagicType Type { get; set; }
        public string Picture { get; set; }
        public int From { get; set; }
        public int Length { get; set; }

        public FlatFileLine()
        {
            GUID = Guid.NewGuid().ToString();
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}

namespace TorriMex.iBolt.MapperNS.Schemas.XsdNS
{
    /// <summary>
    /// Offers the root elements of the XSD schema's file.
    /// </summary>
    public class CreateMapperComboxPropertyComboBox : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            XSD xsd = context == null ? null : context.Instance as XSD;
            if (xsd == null || string.IsNullOrEmpty(xsd.xsdData.XsdFileName))
                return new StandardValuesCollection(new string[0]);
            return new StandardValuesCollection(new XsdParser().getRootList(xsd.xsdData.XsdFileName));
        }
    }
}
