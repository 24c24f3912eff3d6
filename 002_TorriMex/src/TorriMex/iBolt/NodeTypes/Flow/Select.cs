namespace TorriMex.iBolt.NodeTypes.Flow
{
    /// <summary>
    /// The flow editor's cursor while a GoTo target is picked: none, not permitted here, or the
    /// GoTo cursor (the codes of SetCrsr).
    /// </summary>
    public enum Select
    {
        None = 0,
        Deny = CURSORS.CROSS_NO_PERMIT,
        Go = CURSORS.ARROW_GOTO_FROM
    }
}
