using ExpConverterType = iBoltParser.Globals.ExpConverterType;

namespace TorriMex.iBolt.DataProviders
{
    /// <summary>
    /// How the parser asks ExpConverter for an object: the values are those of
    /// iBoltParser.Globals.ExpConverterType (flow references are physical blocks, mapper node
    /// references are runtime lookups).
    /// </summary>
    public enum ExpressionConvertType
    {
        None = ExpConverterType.None,
        PhysicalBlock = ExpConverterType.FlowReference,
        Runtime = ExpConverterType.NodeReference
    }
}
