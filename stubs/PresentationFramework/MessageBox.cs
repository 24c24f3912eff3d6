// Stand-in for System.Windows.MessageBox of WPF's PresentationFramework, which Mono does not ship.
// It carries only what 006_iBoltParser calls (MessageBox.Show(string) in Parser.DevExpManipulation)
// and writes the message to standard error instead of showing a window. Used only by
// examples/ParserDemo and tests/iBoltParser.Tests; on Windows the real assembly in the GAC wins.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.Error.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
