namespace TorriMex.ExpressionAssistor
{
    using System.Windows;
    using System.Windows.Forms;
    using iBolt.Repositories;
    using TorriMex.iBolt.Utility;
    using iBolt.Resources;
    using iBoltParser;
    using Microsoft.VisualStudio.ComponentModelHost;
    using Microsoft.VisualStudio.Text;
    using Microsoft.VisualStudio.Text.Editor;
    using Microsoft.VisualStudio.Text.Operations;
    using Microsoft.VisualStudio.Text.Outlining;
    using Microsoft.VisualStudio.Utilities;
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for ExpressionDialog.xaml
    /// </summary>
    public partial class ExpressionEditorDialog
    {
    }
}
