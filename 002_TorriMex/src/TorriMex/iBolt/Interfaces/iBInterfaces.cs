using TorriMex.iBolt.test;

namespace TorriMex.iBolt.Interfaces
{
    /// <summary>
    /// Result of saving a configuration screen.
    /// </summary>
    public enum SaveStatus
    {
        OK,
        CANCEL
    }

    /// <summary>
    /// Raised by a configuration screen to save its data object; isDirty tells whether the user
    /// changed anything.
    /// </summary>
    public delegate SaveStatus SaveData(object data, bool isDirty);

    /// <summary>
    /// Raised by a configuration screen when the user cancels it.
    /// </summary>
    public delegate void CancelData();

    /// <summary>
    /// Raised when a step's or flow's data changes; a subscriber returns true to report that it
    /// took the change.
    /// </summary>
    public delegate bool DataChangedView();

    /// <summary>
    /// The button that closed a pick list.
    /// </summary>
    public enum ButtonPressed
    {
        Cancel,
        Select
    }

    /// <summary>
    /// Whether a pick list control shows its button after the text.
    /// </summary>
    public enum ButtonDirection
    {
        False,
        True
    }

    /// <summary>
    /// A screen that the studio's search tools (text search, checker, cross reference, print) work on.
    /// </summary>
    public interface IiBGUI
    {
        string screenTitle { get; set; }
        void Print();
        void Checker();
        void TextSearch();
        void CrossReference();
        void MoveTo(NavigateArgs args);
    }

    /// <summary>
    /// Marks the data objects of a flow (iBFlow) and its steps (iBStep).
    /// </summary>
    public interface IiBDataInterface
    {
    }
}
