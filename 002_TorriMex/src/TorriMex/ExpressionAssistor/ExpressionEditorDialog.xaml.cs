/*
 * Hosts a modal WPF window in which the user edits an expression in a "Magic"-typed editor buffer
 * and inserts names picked from lists of variables, functions, environment values, ODS entries and
 * sources. The constructor builds the buffer, attaches the parser and metadata as buffer
 * properties, and reparses on every change. The Set* methods then store each list both in a field,
 * for the list buttons, and in the buffer properties. ShowEditorDialog must come last: it creates
 * the text view, places it in the window, enables buttons for non-empty lists and blocks until the
 * window closes.
 */
namespace TorriMex.ExpressionAssistor
{
    using System;
    using System.Windows;

    using Microsoft.VisualStudio.ComponentModelHost;
    using Microsoft.VisualStudio.Text;
    using Microsoft.VisualStudio.Text.Editor;
    using Microsoft.VisualStudio.Text.Operations;
    using Microsoft.VisualStudio.Text.Outlining;
    using Microsoft.VisualStudio.Utilities;

    using System.Windows.Controls;

    using System.Collections.Generic;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using iBolt.Repositories;
    using TorriMex.iBolt.Utility;
    using iBolt.Resources;
    using iBoltParser;
    using Constants = iBolt.iBConstants;
    public partial class ExpressionEditorDialog : Window
    {
        #region Private Fields
        private ITextEditorFactoryService textEditorFactoryService;

        private ITextBufferFactoryService textBufferFactoryService;

        private IContentTypeRegistryService contentTypeRegistryService;

        private IEditorOperationsFactoryService editorOperationsFactoryService;

        private IWpfTextViewHost mWpfTextViewHost;

        private IWpfTextView mWpfTextView;

        private ITextBuffer mTextBuffer;

        /// <summary>
        /// Assigned only in ShowEditorDialog; the list key handler inserts at this view's caret, so
        /// it depends on the dialog being shown first.
        /// </summary>
        private ITextView mTextView;

        private Parser parser;

        /// <summary>
        /// Static, so it is shared by every instance: each constructor overwrites it, and every
        /// instance's Changed handler passes the most recently stored value to its parser.
        /// </summary>
        private static string m_ExpectedResult;

        private string iconsFolder; 

        /// <summary>
        /// The collections below stay null until the matching Set* method runs; each list button
        /// does nothing while its collection is null.
        /// </summary>
        private List<RepositoryBaseItem> mVarCollection;

        private List<RepositoryBaseItem> mContextCollection;

        private List<RepositoryBaseItem> mGlobalCollection;

        private Dictionary<string, string> mEnvVarCollection;

        private List<string> mfunctionsCollection;

        private List<RepositoryBaseItem> mODSCollection;

        private List<string> mSourcesCollection;
        #endregion
        #region Properties
        /// <summary>
        /// return the content in the editor
        /// </summary>
        public string Text
        {
            // Reads the current snapshot, so the result reflects every edit made up to the moment
            // of the call.
            get { return this.mTextBuffer.CurrentSnapshot.GetText(); }
        }

        /// <summary>
        /// true if the user accepted the expression with the Ok-Button.
        /// </summary>
        public bool IsOk { get; set; } 
        #endregion

        #region CTor
        public ExpressionEditorDialog(IComponentModel m_componentModel, Parser parser, string expressionText, string expectedResult)
        {
            // Must run first so the named XAML controls exist before init sets their images.
            this.InitializeComponent();
            this.textEditorFactoryService = m_componentModel.GetService<ITextEditorFactoryService>();
            this.textBufferFactoryService = m_componentModel.GetService<ITextBufferFactoryService>();
            this.contentTypeRegistryService = m_componentModel.GetService<IContentTypeRegistryService>();
            this.editorOperationsFactoryService = m_componentModel.GetService<IEditorOperationsFactoryService>();
            iconsFolder = TorriMex.iBolt.iBConstants.iBoltIconsPath;
           
            // The buffer is filled with the initial text before the Changed handler is attached,
            // so creating it does not trigger a parse.
            IContentType contentType = this.contentTypeRegistryService.GetContentType("Magic");
            this.mTextBuffer = this.textBufferFactoryService.CreateTextBuffer(expressionText, contentType);
            this.mTextBuffer.Properties.AddProperty("iconsFolderKey", iconsFolder);
            this.mTextBuffer.Properties.AddProperty("FuncDescFilePathKey", TorriMex.iBolt.iBConstants.iBoltRootPath);
            this.parser = parser;
            // The parser is bound to this buffer before the expected result and the parser itself
            // are added as properties. The Changed subscription comes after this, so parsing only
            // starts with the user's first edit.
            this.parser.InitParser(mTextBuffer);
            this.mTextBuffer.Properties.AddProperty("ExpectedResultKey", expectedResult);
            // Keyed by the Parser type so that any code holding only the buffer can retrieve the
            // same parser instance.
            this.mTextBuffer.Properties.AddProperty(typeof(Parser), this.parser);
            this.mTextBuffer.Changed += mTextBuffer_Changed;
            initWindowTitle(expectedResult);
            m_ExpectedResult = expectedResult;
            this.init();
        }

        /// <summary>
        /// Reparses the whole text after each change with the expected result. This is skipped
        /// while an "EditReplace" property is present on the buffer; only the key's presence
        /// matters, not its boolean value.
        /// </summary>
        void mTextBuffer_Changed(object sender, TextContentChangedEventArgs e)
        {
            bool editReplace;

            bool b1 = mTextBuffer.Properties.TryGetProperty("EditReplace", out editReplace);
            if (!b1)
            {
                this.parser.Parse(e.After.GetText(), m_ExpectedResult);
            }
        }
        /// <summary>
        /// Update Expression assistor title according expression
        /// </summary>
        /// <param name="exp"></param>
        private void initWindowTitle(string exp)
        {
            this.Title = iBResource.ExpressionAssistorTitle;
            // Appends a type tag to the resource title; for example "N" gives the base title
            // followed by " [Numeric]". Any other code leaves the base title unchanged.
            switch (exp)
            {
                case "N":
                    this.Title += " [Numeric]";
                    break;
                case "L":
                    this.Title += " [Logical]";
                    break;
                case "B":
                    this.Title += " [Blob]";
                    break;
                case "A":
                    this.Title += " [Alpha]";
                    break;
                case "D":
                    this.Title += " [Date]";
                    break;
                case "T":
                    this.Title += " [Time]";
                    break;
            }
        }
        private void init()
        {
            // Each image URI is built as absolute from the icons path, so that path must be an
            // absolute path; otherwise the Uri constructor throws.
            this.imgFunc.Source = new BitmapImage(new Uri(Constants.iBoltIconsPath + "\\ic_functions.bmp", UriKind.Absolute));
            this.imgVar.Source = new BitmapImage(new Uri(Constants.iBoltIconsPath + "\\ic_variable_list.ico", UriKind.Absolute));
            this.imgEnvVar.Source = new BitmapImage(new Uri(Constants.iBoltIconsPath + "\\ic_logikal-names.bmp", UriKind.Absolute));
            this.imgODS.Source = new BitmapImage(new Uri(Constants.iBoltIconsPath + "\\Local_ODS.ico", UriKind.Absolute));
            this.imgEnvVar.Source = new BitmapImage(new Uri(Constants.iBoltIconsPath + "\\ic_logikal-names.bmp", UriKind.Absolute));
            this.imgOpen.Source = new BitmapImage(new Uri(Constants.iBoltIconsPath + "\\open.bmp", UriKind.Absolute));
            this.listBox1.Focusable = true;
        }

        /// <summary>
        /// Only enables the ODS and sources buttons, and never disables them. It runs from
        /// ShowEditorDialog, so SetODSList and SetSourceNodes must be called before showing for the
        /// buttons to react.
        /// </summary>
        private void initIcons()
        {
            if (this.mODSCollection != null && this.mODSCollection.Count > 0)
            {
                this.btnODS.IsEnabled = true;
            }
            if (this.mSourcesCollection != null && this.mSourcesCollection.Count > 0)
            {
                this.btnMapSources.IsEnabled = true;
            }
        }

        /// <summary>
        /// Creates the view over the existing buffer, adds its host to the window with margins
        /// hidden, and moves the caret to the end of the text. For example, with "A+B" the snapshot
        /// length is 3, so the caret lands after B. The out text is read after ShowDialog returns,
        /// so it holds the final buffer content whether the user accepted or cancelled.
        /// </summary>
        public bool? ShowEditorDialog(out string text)
        {
            this.mWpfTextView = this.textEditorFactoryService.CreateTextView(this.mTextBuffer);
            this.mWpfTextViewHost = this.textEditorFactoryService.CreateTextViewHost(this.mWpfTextView, true);
            this.HideTextViewMargins(this.mWpfTextViewHost);
            this.expressionContainer.Children.Add(this.mWpfTextViewHost.HostControl);
            this.mWpfTextViewHost.TextView.Caret.MoveTo(new SnapshotPoint(this.mWpfTextViewHost.TextView.TextBuffer.CurrentSnapshot, this.mWpfTextViewHost.TextView.TextBuffer.CurrentSnapshot.Length));

            this.mWpfTextViewHost.HostControl.Focus();
            this.mTextView = mWpfTextViewHost.TextView;
            this.initIcons();
            bool? b = ShowDialog();
            text = this.Text;
            return b;
        }

        /// <summary>
        /// enable to open the window without outside string
        /// </summary>
        /// <returns></returns>
        public bool? ShowEditorDialog()
        {
            this.mWpfTextView = this.textEditorFactoryService.CreateTextView(this.mTextBuffer);
            this.mWpfTextViewHost = this.textEditorFactoryService.CreateTextViewHost(this.mWpfTextView, true);
            this.HideTextViewMargins(this.mWpfTextViewHost);
            this.expressionContainer.Children.Add(this.mWpfTextViewHost.HostControl);
            this.mWpfTextViewHost.TextView.Caret.MoveTo(new SnapshotPoint(this.mWpfTextViewHost.TextView.TextBuffer.CurrentSnapshot, this.mWpfTextViewHost.TextView.TextBuffer.CurrentSnapshot.Length));

            this.mWpfTextViewHost.HostControl.Focus();
            this.mTextView = mWpfTextViewHost.TextView;
            this.initIcons();
            bool? b = ShowDialog();
            return b;

        }

        private void HideTextViewMargins(IWpfTextViewHost view)
        {
            this.HideTextViewMargin(view, PredefinedMarginNames.Left);
            this.HideTextViewMargin(view, PredefinedMarginNames.Right);
            this.HideTextViewMargin(view, PredefinedMarginNames.Top);
            this.HideTextViewMargin(view, PredefinedMarginNames.Bottom);
        }

        private void HideTextViewMargin(IWpfTextViewHost view, string marginName)
        {
            IWpfTextViewMargin margin = view.GetTextViewMargin(marginName);
            if (margin != null)
            {
                margin.VisualElement.Visibility = Visibility.Collapsed;
            }
        } 
        #endregion

        #region ButtonAccept/Cancel/Clear
        /// <summary>
        /// Closes with a true result when the returned and expected results match. On a mismatch
        /// the user must answer Yes to close anyway; No or Cancel returns and keeps the dialog open
        /// for further editing.
        /// </summary>
        private void ButtonAccept_Click(object sender, RoutedEventArgs e)
        {
            bool res = checkExpMatchResult();
            if (!res)
            {
                iBMessageBoxResult result = iBMessageBox.ConfirmMessageYesNoCancel("Mismatch in Expression result.\r\nConfirm Exit ?");
                if (result == iBMessageBoxResult.Yes)
                {
                    this.IsOk = true;
                    this.DialogResult = true;
                    this.Close();
                }
                return;
            }
            this.IsOk = true;
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// DialogResult is not set here, so ShowDialog reports false rather than true.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.IsOk = false;
            this.Close();
        }

        private void ButtonClear_Click(object sender, RoutedEventArgs e)
        {
            // Deleting the whole span fires the buffer's Changed event, so the parser reparses the
            // now-empty text unless "EditReplace" is set.
            this.mWpfTextViewHost.TextView.TextBuffer.Delete(new Microsoft.VisualStudio.Text.Span(0, this.mWpfTextViewHost.TextView.TextBuffer.CurrentSnapshot.Length));
        } 
        #endregion

        #region List Events
        /// <summary>
        /// Hides the pick list only when focus leaves the list and all its items; moving focus
        /// between items keeps it open.
        /// </summary>
        private void listBox1_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var res = sender as System.Windows.Controls.ListBox;
            if (!res.IsKeyboardFocusWithin)
            {
                this.listBox1.Visibility = System.Windows.Visibility.Hidden;
                this.InvalidateArrange();
            }
        }

        /// <summary>
        /// On Return, the list's Tag (set by the button that opened it) decides how the selection
        /// becomes text inserted at the caret. For example, environment key PATH inserts
        /// "EnvVal('PATH') " with its trailing space. An ODS item named Orders inserts
        /// "ODSGET('Orders' ," followed by its GlobalLocal text and ",'A',1)". Other keys are
        /// ignored.
        /// </summary>
        private void listBox1_KeyDown(object sender, KeyEventArgs e)
        {
            string stmpl = "ODSGET('{0}' ,{1},'A',1)";
            string stmplEnv = "EnvVal('{0}') ";
            if (e.Key == Key.Return)
            {
                switch ((string)this.listBox1.Tag)
                {
                    case "EnvVariable":
                        // With no selection the case breaks out and the list stays visible.
                        if (this.listBox1.SelectedItem != null)
                        {
                            // The environment list is bound to a dictionary, so each item is a
                            // KeyValuePair and the key is what gets inserted.
                            var tmp = (KeyValuePair<string, string>)this.listBox1.SelectedItem;
                            this.mTextBuffer.Insert(this.mTextView.Caret.Position.BufferPosition.Position, string.Format(stmplEnv, tmp.Key));
                            this.listBox1.Visibility = System.Windows.Visibility.Hidden;
                            return;
                        }
                        break;
                    case "OdsList":
                        var tmpODS = this.listBox1.SelectedItem as ODSRepositoryItem;
                        // A selection that is not an ODSRepositoryItem inserts nothing and leaves
                        // the list open.
                        if (tmpODS == null)
                        {
                            return;
                        }
                        this.mTextBuffer.Insert(this.mTextView.Caret.Position.BufferPosition.Position, string.Format(stmpl, tmpODS.Name, tmpODS.GlobalLocal.ToString()));
                        this.listBox1.Visibility = System.Windows.Visibility.Hidden;
                        return;
                    case "VariableList":
                    case "FunctionList":
                    case "SourcesList":
                        // With no SelectedValuePath, SelectedValue is the item itself. Variable
                        // items insert their Name, while function and source lists hold plain
                        // strings. An item that is neither inserts nothing, but the list is still
                        // hidden.
                        var selectedVariable = this.listBox1.SelectedValue as VariableRepositoryItem;
                        string selectedText = selectedVariable != null ? selectedVariable.Name : this.listBox1.SelectedValue as string;
                        if (selectedText != null)
                        {
                            this.mTextBuffer.Insert(this.mTextView.Caret.Position.BufferPosition.Position, selectedText);
                        }
                        this.listBox1.Visibility = System.Windows.Visibility.Hidden;
                        break;
                }
            }
        }
        #endregion
        /// <summary>
        /// Fills the shared list box with function names shown through ToString and tags it
        /// "FunctionList" for the key handler.
        /// </summary>
        private void btnFunc_Click(object sender, RoutedEventArgs e)
        {
            if (this.mfunctionsCollection != null)
            {
                this.listBox1.ItemsSource = this.mfunctionsCollection;
                this.listBox1.DisplayMemberPath = null;
                this.listBox1.Visibility = System.Windows.Visibility.Visible;
                this.listBox1.Tag = "FunctionList";
                this.listBox1.Focus();
            }
        }


        /// <summary>
        /// Binds the dictionary and displays only each pair's Key.
        /// </summary>
        private void btnEnvVar_Click(object sender, RoutedEventArgs e)
        {
            if (this.mEnvVarCollection != null)
            {
                this.listBox1.ItemsSource = this.mEnvVarCollection;
                this.listBox1.DisplayMemberPath = "Key";
                this.listBox1.Visibility = System.Windows.Visibility.Visible;
                this.listBox1.Tag = "EnvVariable";
                this.listBox1.Focus();
            }
        }
        /// <summary>
        /// Builds a new list on each click from variables, then context, then global variables,
        /// skipping lists that are null. The list box is shown even when the result is empty.
        /// </summary>
        private void btnVar_Click(object sender, RoutedEventArgs e)
        {
            List<RepositoryBaseItem> AllVariablesCollection = new List<RepositoryBaseItem>();

            if (this.mVarCollection != null)
            {
                AllVariablesCollection.InsertRange(AllVariablesCollection.Count, mVarCollection);
            }
            if (this.mContextCollection != null)
            {
                AllVariablesCollection.InsertRange(AllVariablesCollection.Count, mContextCollection);
            }
            if (this.mGlobalCollection != null)
            {
                AllVariablesCollection.InsertRange(AllVariablesCollection.Count, mGlobalCollection);
            }
            if (AllVariablesCollection != null)
            {
                this.listBox1.ItemsSource = AllVariablesCollection;
                this.listBox1.DisplayMemberPath = "Name";
                this.listBox1.Visibility = System.Windows.Visibility.Visible;
                this.listBox1.Tag = "VariableList";
                this.listBox1.Focus();
            }
        }


        /// <summary>
        /// Tags the list "OdsList" so Return produces an ODSGET call; only ODSRepositoryItem
        /// entries can be inserted.
        /// </summary>
        private void btnODS_Click(object sender, RoutedEventArgs e)
        {
            if (this.mODSCollection != null)
            {
                this.listBox1.ItemsSource = this.mODSCollection;
                this.listBox1.DisplayMemberPath = null;
                this.listBox1.Visibility = System.Windows.Visibility.Visible;
                this.listBox1.Tag = "OdsList";
                this.listBox1.Focus();
            }
        }
        /// <summary>
        /// Shows the source names as plain strings; Return inserts the chosen name at the caret.
        /// </summary>
        private void btnMapSources_Click(object sender, RoutedEventArgs e)
        {
            if (this.mSourcesCollection != null)
            {
                this.listBox1.ItemsSource = this.mSourcesCollection;
                this.listBox1.DisplayMemberPath = null;
                this.listBox1.Visibility = System.Windows.Visibility.Visible;
                this.listBox1.Tag = "SourcesList";
                this.listBox1.Focus();
            }
        }

        /// <summary>
        /// Inserts the chosen path in single quotes at the start of the buffer, not at the caret.
        /// For example, choosing C:\a.txt prepends 'C:\a.txt'.
        /// </summary>
        private void btnOpenFile_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            fileDialog.Multiselect = false;
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.mTextBuffer.Insert(0, "\'" + fileDialog.FileName + "\'");
            }
        }

        #region Public Interface
        /// <summary>
        /// Each setter keeps its list in a field for the buttons and also adds it to the buffer
        /// properties under the list-type key. AddProperty throws if the key already exists, so
        /// each setter can be called at most once per dialog.
        /// </summary>
        public void SetVariableList(List<RepositoryBaseItem> varList)
        {
            this.mVarCollection = varList;
            // Variable, context and global lists are stored on the buffer in the form returned by
            // VarRepoToDictionary; the field keeps the original list for display.
            this.mTextBuffer.Properties.AddProperty("VariableList", iBUtility.VarRepoToDictionary(varList));
        }

        public void SetEnvVariableList(Dictionary<string, string> EnvVarList)
        {
            this.mEnvVarCollection = EnvVarList;
            this.mTextBuffer.Properties.AddProperty("EnvVariable", EnvVarList);
        }

        public void SetFunctionList(List<string> funcList)
        {
            this.mfunctionsCollection = funcList;
            this.mTextBuffer.Properties.AddProperty("FunctionList", funcList);
        }

        public void SetODSList(List<RepositoryBaseItem> ODSList)
        {
            this.mODSCollection = ODSList;
            // The buffer receives the ODSRepoToDictionary conversion, while the ODS button binds
            // the raw list.
            this.mTextBuffer.Properties.AddProperty("OdsList", iBUtility.ODSRepoToDictionary(ODSList));
        }

        public void SetSourceNodes(List<string> sourcesList)
        {
            this.mSourcesCollection = sourcesList;
            this.mTextBuffer.Properties.AddProperty("SourcesList", sourcesList);
        }
        public void SetContextVariableList(List<RepositoryBaseItem> contextList)
        {
            this.mContextCollection = contextList;
            this.mTextBuffer.Properties.AddProperty("ContextList", iBUtility.VarRepoToDictionary(contextList));
        }
        public void SetGlobalVariableList(List<RepositoryBaseItem> globalList)
        {
            this.mGlobalCollection = globalList;
            this.mTextBuffer.Properties.AddProperty("GlobalList", iBUtility.VarRepoToDictionary(globalList));
        }

        public void SetFuncDescFilePath(string path)
        {
        }

        #endregion

        /// <summary>
        /// Returns true only when both the returned and expected result properties exist and are
        /// equal as strings. ReturnedResultKey is never stored by this class, so until other code
        /// stores it, Accept always asks for confirmation.
        /// </summary>
        private bool checkExpMatchResult()
        {
            string expectedRes;
            string retResult;

            bool b2 = this.mTextBuffer.Properties.TryGetProperty<string>("ReturnedResultKey", out retResult);
            bool b1 = this.mTextBuffer.Properties.TryGetProperty("ExpectedResultKey", out expectedRes);

            if (b2 && b1)
            {
                if (expectedRes == retResult)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}
