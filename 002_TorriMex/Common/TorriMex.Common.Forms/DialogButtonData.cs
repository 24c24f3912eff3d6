using System.Windows.Input;

namespace TorriMex.Common.Forms
{
    /// <summary>
    /// Where a button sits in the button bar at the bottom of a DialogWindow.
    /// </summary>
    public enum DockSide
    {
        /// <summary>Same place as Right.</summary>
        Default,
        Left,
        Right,
        /// <summary>Centered in the bar.</summary>
        Bottom
    }

    /// <summary>
    /// Button options.
    /// </summary>
    public enum ButtonFlags
    {
        Default = 0,
        /// <summary>The button pressed by the Enter key and by CallDefaultButtonCommand.</summary>
        DefaultButton = 1
    }

    /// <summary>
    /// One button of a dialog: its id, place, content (usually the caption) and the command it runs.
    /// </summary>
    public class DialogButtonData
    {
        public DialogButtonData(int id, DockSide dockSide, object content, ICommand command)
        {
            this.ID = id;
            this.DockSide = dockSide;
            this.Content = content;
            this.Command = command;
        }

        public DialogButtonData(ButtonFlags flags, DockSide dockSide, object content, ICommand command)
            : this((int)flags, dockSide, content, command)
        {
            this.Flags = flags;
        }

        public int ID { get; private set; }

        public DockSide DockSide { get; private set; }

        public object Content { get; private set; }

        public ICommand Command { get; private set; }

        public ButtonFlags Flags { get; private set; }
    }
}
