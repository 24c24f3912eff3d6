namespace TorriMex.iBolt.Utility
{
    /// <summary>
    /// The button that closed an iBMessageBox. The values are those of
    /// System.Windows.MessageBoxResult, which iBMessageBox casts to this type.
    /// </summary>
    public enum iBMessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
