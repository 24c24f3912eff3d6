namespace TorriMex.iBolt.Triggers
{
    /// <summary>
    /// Ids of the OK and Cancel buttons of the trigger dialogs (DialogButtonData).
    /// </summary>
    public enum ButtonName
    {
        OK = 1,
        CANCEL = 2
    }

    public enum ButtonAccess
    {
        OK = 1,
        Cancel = 2
    }
}
