using System.ComponentModel;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// Lets the property grid open a browsable custom property's value and show its own
    /// properties.
    /// </summary>
    public class BrowsableTypeConverter : ExpandableObjectConverter
    {
    }
}
