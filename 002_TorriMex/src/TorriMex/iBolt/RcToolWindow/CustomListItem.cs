namespace TorriMex.iBolt.RcToolWindow
{
    /// <summary>
    /// One entry of a list a property offers: the caption shown (Text) and the value stored
    /// (Value); list boxes bind them through DisplayMember "Text" and ValueMember "Value".
    /// </summary>
    public class CustomListItem
    {
        public CustomListItem(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public string Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
