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
    /// Kind of a mapper field node. ComplexType, Compound, Struct, Element and SourceField are
    /// other names the code uses for Complex (a field with sub-fields).
    /// </summary>
    public enum NodeType
    {
        Simple,
        Complex,
        Attribute,
        ComplexType = Complex,
        Compound = Complex,
        Struct = Complex,
        Element = Complex,
        SourceField = Complex
    }
}
