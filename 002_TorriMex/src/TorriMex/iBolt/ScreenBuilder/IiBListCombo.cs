namespace TorriMex.iBolt.ScreenBuilder
{
    /// <summary>
    /// A list of choices that the screen builder puts in a combo box.
    /// </summary>
    public interface IiBListCombo
    {
        object getComboList();
    }

    /// <summary>
    /// One choice of an IiBListCombo list.
    /// </summary>
    public interface IiBComboProperties
    {
    }
}
