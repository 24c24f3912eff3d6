namespace TorriMex.iBolt.MapperNS
{
    /// <summary>
    /// Kind of a mapper schema. Database and USD are other spellings the code uses for DataBase
    /// and UDS.
    /// </summary>
    public enum SchemaTypes
    {
        DataBase,
        XSD,
        IFC,
        FlatFile,
        Template,
        UDS,
        Variable,
        CallFlow,
        ODS,
        Database = DataBase,
        USD = UDS
    }

    /// <summary>
    /// Kind of a mapper field node.
    /// </summary>
    public enum NodeType
    {
        Simple,
        Complex,
        ComplexType,
        Compound,
        Struct,
        Element,
        Attribute,
        SourceField
    }
}
