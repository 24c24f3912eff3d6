using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Common.Forms
{
    /// <summary>
    /// Runs the command of the dialog's default button, as if that button was pressed.
    /// </summary>
    public delegate void CallDefaultButtonCommandDelegate();

    /// <summary>
    /// Content shown by a DialogWindow: the control, its title and size, and the buttons of the
    /// dialog with the commands they run.
    /// </summary>
    public interface IDialogContentProvider
    {
        /// <summary>
        /// Runs a button's command; the result tells the window whether to close and how.
        /// </summary>
        CommandResult ExecuteCommand(DialogWindow d, ICommand cmd);

        /// <summary>
        /// Whether the button bound to the command is enabled.
        /// </summary>
        bool CanExecuteCommand(ICommand cmd);

        Control ContentPresenter { get; }

        List<DialogButtonData> ButtonsData { get; set; }

        Size PreferredSize { get; set; }

        /// <summary>
        /// Set by the window, so the content can run the default button (for example on a
        /// double-click).
        /// </summary>
        CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        string Title { get; }

        object Data { get; }
    }
}
