namespace TorriMex.iBolt.Resources
{
    // The fields of each repository's items that iBConstants.getRefreshFieldName maps property names to.

    public enum VariableFields
    {
        name,
        type,
        udstype,
        datatype
    }

    public enum UDSFields
    {
        name,
        datatype,
        index
    }

    public enum ODSFields
    {
        name
    }

    public enum PSSFields
    {
        name
    }

    public enum CNVFields
    {
        name
    }

    public enum XMLDataTypeFields
    {
        name,
        datatype
    }
}
