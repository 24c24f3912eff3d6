/*
 * Pairs one screen-builder attribute with the PropertyInfo it describes, so that a property and
 * its layout metadata can be carried around together as one item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Serialization;
using TorriMex.Common;
using System.Reflection;
namespace TorriMex.iBolt.ScreenBuilder
{
    public class DataList
    {
        iBScreenBuilderAttribute attr;
        PropertyInfo propitem;
        internal iBScreenBuilderAttribute Attr { get { return attr; } set { attr = value; } }
        public PropertyInfo Propitem { get { return propitem; } set { propitem = value; } }
    }
}
