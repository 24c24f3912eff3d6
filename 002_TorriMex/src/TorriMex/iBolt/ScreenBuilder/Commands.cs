/*
 * Defines three shared routed commands, accept, cancel and reset, that WPF elements can bind to by
 * referring to these static fields.
 */
#region Using Directives

using System.Windows.Input;

#endregion

namespace TorriMex.iBolt.ScreenBuilder
{
    public static class Commands
    {
        public static readonly RoutedCommand AcceptCommand = new RoutedCommand();
        public static readonly RoutedCommand CancelCommand = new RoutedCommand();
        public static readonly RoutedCommand ResetCommand = new RoutedCommand();
    }
}
