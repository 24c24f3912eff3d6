namespace TorriMex.Common.Forms
{
    /// <summary>
    /// What IDialogContentProvider.ExecuteCommand reports to the DialogWindow. The names come from
    /// the dialogs that use them; each one belongs to one of three groups, which decides what the
    /// window does (see DialogWindow.Apply): close with DialogResult true, close with
    /// DialogResult false, or stay open.
    /// </summary>
    public enum CommandResult
    {
        // Close, DialogResult = true.
        OK,
        Accept,
        Accepted,
        Succeeded,
        CloseWithOK,
        DIALOG_CLOSE_OK,
        CloseContentOnly,
        CommandCanceled,

        // Close, DialogResult = false.
        NOK,
        Cancel,
        Canceled,
        CloseWithCancel,
        DIALOG_CLOSE_CANCEL,
        CloseWindow,
        CommandFinished,

        // Stay open.
        Default,
        NoAction,
        Matched,
        Invalid,
        ActionRequested,
        CommandNotHandled,
        DIALOG_OPEN_ERR
    }
}
