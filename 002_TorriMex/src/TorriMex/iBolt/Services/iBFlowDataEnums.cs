namespace TorriMex.iBolt.Services
{
    /// <summary>
    /// Actions of a flow-data row: the Itemvalue codes of the action combo.
    /// </summary>
    public enum actionType
    {
        Update = 1,
        ClearValue = 2,
        Reset = 3,
        Delete = 4,
        Insert = 5
    }

    /// <summary>
    /// Targets of a flow-data row: the Itemvalue codes of the target combo.
    /// </summary>
    public enum targetType
    {
        Flow = 1,
        Context = 2,
        Global = 3,
        BP = 4,
        Environment = 7
    }

    /// <summary>
    /// The ODS targets, which keep a key column in the grid (same codes as the target combo).
    /// </summary>
    public enum dataGridKeyCol
    {
        ODSGlobal = 5,
        ODSLocal = 6
    }

    /// <summary>
    /// Keys of the data type lists: static targets and dynamic targets.
    /// </summary>
    public enum staticORdyn
    {
        Static = 1,
        Dynamic = 2
    }

    /// <summary>
    /// Data type codes of the data type combo.
    /// </summary>
    public enum dataType
    {
        AlphaVal = 1,
        NumericVal = 2,
        LogicalVal = 3,
        DateVal = 4,
        TimeVal = 5,
        BLOBVal = 6
    }
}
