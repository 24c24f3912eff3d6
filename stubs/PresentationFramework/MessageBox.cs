// Stand-in for System.Windows.MessageBox of WPF's PresentationFramework, which Mono does not ship.
// It carries only what 006_iBoltParser calls (MessageBox.Show(string) in Parser.DevExpManipulation) and 002's
// iBMessageBox calls from the build tasks,
// and writes the message to standard error instead of showing a window. Used only by
// examples/ParserDemo, tests/iBoltParser.Tests and tests/Studio.Tests; on Windows the real assembly in the GAC wins.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Yes = 6
    }

    public enum MessageBoxButton { OK = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }

    public enum MessageBoxImage { None = 0, Hand = 16, Question = 32, Exclamation = 48, Asterisk = 64 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.Error.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }

        /// <summary>002's iBMessageBox (errors met while a build task converts the project): the caption and text go
        /// to standard error; the answer is the default button's (OK or Yes), as when Enter is pressed.</summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Console.Error.WriteLine(caption + ": " + messageBoxText);
            return button == MessageBoxButton.OK || button == MessageBoxButton.OKCancel ? MessageBoxResult.OK : MessageBoxResult.Yes;
        }
    }
}
