/*
 * Pairs a pick-list column's header text with the binding path its cells read, both set through
 * the constructor.
 */
namespace TorriMex.iBolt.Picklist
{
    public class PickListColumnDefinition
    {
        public string Header { get; set; }
        public string BindingPath { get; set; }

        public PickListColumnDefinition(string header, string bindingPath)
        {
            Header = header;
            BindingPath = bindingPath;
        }

    }
}
