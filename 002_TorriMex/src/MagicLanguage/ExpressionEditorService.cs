/*
 * Builds a standalone WPF text editor around an expression, in the "Magic" content type, with all
 * four predefined margins collapsed. The constructor resolves the editor factory services once
 * from the component model. ShowEditor then uses them to create the buffer, view and host, storing
 * the expected result on the buffer for other editor components to read.
 */
namespace MagicLanguage
{
    using System;

    using EnvDTE;

    using Microsoft.VisualStudio.ComponentModelHost;
    using Microsoft.VisualStudio.Text;
    using Microsoft.VisualStudio.Text.Editor;
    using Microsoft.VisualStudio.Text.Operations;
    using Microsoft.VisualStudio.Text.Outlining;
    using Microsoft.VisualStudio.Utilities;

    using System.Windows;

    public class ExpressionEditorService
    {
        IEditorOperationsFactoryService EditorOperationsFactoryService;
        ITextEditorFactoryService TextEditorFactoryService;
        ITextBufferFactoryService TextBufferFactoryService;
        IContentTypeRegistryService ContentTypeRegistryService;

        ITextBuffer textBuffer;
        IWpfTextView view;

        IWpfTextViewHost editor;

        /// <summary>
        /// Each service is looked up here, so ShowEditor can be called repeatedly without resolving
        /// them again.
        /// </summary>
        public ExpressionEditorService(IComponentModel m_componentModel)
        {
            this.TextEditorFactoryService = m_componentModel.GetService<ITextEditorFactoryService>();
            this.TextBufferFactoryService = m_componentModel.GetService<ITextBufferFactoryService>();
            this.ContentTypeRegistryService = m_componentModel.GetService<IContentTypeRegistryService>();

            this.EditorOperationsFactoryService = m_componentModel.GetService<IEditorOperationsFactoryService>();
        }

        internal void ShowEditor(string expression, string expectedResult)
        {
            IContentType magicContentType = this.ContentTypeRegistryService.GetContentType("Magic");
            this.textBuffer = this.TextBufferFactoryService.CreateTextBuffer(expression, magicContentType);
            Func<string> createFunction = () => expectedResult;
            // The factory runs only when the key is absent; the buffer was created on the line
            // above, so here it always stores expectedResult.
            this.textBuffer.Properties.GetOrCreateSingletonProperty<string>("ExpectedResultKey", createFunction);
            this.view = this.TextEditorFactoryService.CreateTextView(this.textBuffer);
            this.editor = this.TextEditorFactoryService.CreateTextViewHost(this.view, true);
            this.HideTextViewMargins(editor);
        }
        private void HideTextViewMargins(IWpfTextViewHost view)
        {
            this.HideTextViewMargin(view, PredefinedMarginNames.Left);
            this.HideTextViewMargin(view, PredefinedMarginNames.Right);
            this.HideTextViewMargin(view, PredefinedMarginNames.Top);
            this.HideTextViewMargin(view, PredefinedMarginNames.Bottom);
        }

        /// <summary>
        /// A margin name with no margin in this host yields null and is skipped. Collapsed, unlike
        /// Hidden, also frees the margin's layout space.
        /// </summary>
        private void HideTextViewMargin(IWpfTextViewHost view, string marginName)
        {
            IWpfTextViewMargin margin = view.GetTextViewMargin(marginName);
            if (margin != null)
            {
                margin.VisualElement.Visibility = Visibility.Collapsed;
            }
        }
    }
}
