/*
 * Defines the column types for the grid of this namespace: plain text, read-only identifier, two
 * combo box columns, and a column drawn by template selectors. ComboBoxValueColumn builds a new
 * ComboBox from its own properties for every display and editing element. The display one cannot
 * take clicks or focus and uses a shared text-only template. The editing one sits inside a
 * ContentPresenter, so its prepare, cancel and commit methods unwrap the presenter's Content to
 * reach it. CustomCellTemplateColumn uses a ContentPresenter bound to the row item when a selector
 * is set, and otherwise a TextBlock or TextBox bound to Binding. Both columns commit by pushing
 * the binding to the item, and the commit fails when that binding reports an error.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// A text cell bound to Binding.
    /// </summary>
    public class TextColumn : DataGridTextColumn
    {
    }

    /// <summary>
    /// A read-only text cell that shows an item's identifier or order number.
    /// </summary>
    public class IdColumn : DataGridTextColumn
    {
        public IdColumn()
        {
            // IsReadOnly is a dependency property, so a value set after construction, for example
            // in XAML, replaces this one.
            IsReadOnly = true;
        }
    }

    /// <summary>
    /// A combo box cell whose items are given through ItemsSource.
    /// </summary>
    public class ComboBoxColumn : DataGridComboBoxColumn
    {
    }

    /// <summary>
    /// A combo box cell that stores the SelectedValuePath value of the chosen item through
    /// SelectedValueBinding (Binding when it is not set) and shows its DisplayMemberPath. The
    /// editing element is a ContentPresenter holding the ComboBox.
    /// </summary>
    public class ComboBoxValueColumn : DataGridBoundColumn
    {
        /// <summary>
        /// Applied as the Margin of each ComboBox the column creates, for display and for editing
        /// alike.
        /// </summary>
        public Thickness CellPadding { get; set; }
        public string DisplayMemberPath { get; set; }
        public string SelectedValuePath { get; set; }
        /// <summary>
        /// When set, CreateComboBox uses this instead of the column's Binding.
        /// </summary>
        public BindingBase SelectedValueBinding { get; set; }
        /// <summary>
        /// Read only when a ComboBox is created, so assigning a new collection later reaches only
        /// cells generated afterwards.
        /// </summary>
        public IEnumerable ItemsSource { get; set; }

        /// <summary>
        /// Built on first use and shared by every ComboBoxValueColumn.
        /// </summary>
        private static ControlTemplate textOnlyTemplate;

        /// <summary>
        /// The display cell is a real ComboBox with the same binding as the editor, so its text
        /// comes from the same DisplayMemberPath lookup. Clicks and focus go to the cell instead of
        /// opening the drop-down.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            ComboBox comboBox = CreateComboBox();
            comboBox.IsHitTestVisible = false;
            comboBox.Focusable = false;
            comboBox.Template = TextOnlyTemplate;
            return comboBox;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            ContentPresenter presenter = new ContentPresenter();
            presenter.Content = CreateComboBox();
            // Builds the presenter's child from its Content at once, instead of waiting for the
            // grid's layout pass.
            presenter.ApplyTemplate();
            return presenter;
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            // Anything other than the presenter made by GenerateEditingElement returns null and
            // gets no focus.
            ComboBox comboBox = (editingElement as ContentPresenter)?.Content as ComboBox;
            if (comboBox == null)
                return null;
            comboBox.Focus();
            // The grid passes this value back to CancelCellEdit as uneditedValue.
            return comboBox.SelectedValue;
        }

        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue)
        {
            ComboBox comboBox = (editingElement as ContentPresenter)?.Content as ComboBox;
            if (comboBox != null)
            {
                // With a binding, UpdateTarget reloads the value from the item and drops the
                // user's choice. Without one, the value saved by PrepareCellForEdit is put back.
                BindingExpressionBase expression = BindingOperations.GetBindingExpressionBase(comboBox, ComboBox.SelectedValueProperty);
                if (expression != null)
                    expression.UpdateTarget();
                else
                    comboBox.SelectedValue = uneditedValue;
            }
        }

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            ComboBox comboBox = (editingElement as ContentPresenter)?.Content as ComboBox;
            if (comboBox != null)
            {
                BindingExpressionBase expression = BindingOperations.GetBindingExpressionBase(comboBox, ComboBox.SelectedValueProperty);
                if (expression != null)
                {
                    // Writes the chosen value into the row item. A validation error left on the
                    // expression makes the commit report failure.
                    expression.UpdateSource();
                    return !expression.HasError;
                }
            }
            // With no combo box or no binding there is nothing to push, so the commit counts as
            // successful.
            return true;
        }

        private ComboBox CreateComboBox()
        {
            ComboBox comboBox = new ComboBox();
            comboBox.Margin = CellPadding;
            comboBox.ItemsSource = ItemsSource;
            comboBox.DisplayMemberPath = DisplayMemberPath;
            comboBox.SelectedValuePath = SelectedValuePath;
            // For example, with SelectedValueBinding null and Binding on CategoryId, the combo's
            // SelectedValue is bound to the item's CategoryId. With neither set, a selection
            // reaches no item.
            BindingBase valueBinding = SelectedValueBinding ?? Binding;
            if (valueBinding != null)
                BindingOperations.SetBinding(comboBox, ComboBox.SelectedValueProperty, valueBinding);
            return comboBox;
        }

        /// <summary>
        /// Shows only the selected item's text, as a TextBlock would.
        /// </summary>
        private static ControlTemplate TextOnlyTemplate
        {
            get
            {
                if (textOnlyTemplate == null)
                {
                    FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
                    // SelectionBoxItem and its template are what ComboBox fills from the selected
                    // item and DisplayMemberPath, so the cell shows just that text. The margin
                    // follows the combo's Padding.
                    content.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(ComboBox.SelectionBoxItemProperty));
                    content.SetValue(ContentPresenter.ContentTemplateProperty, new TemplateBindingExtension(ComboBox.SelectionBoxItemTemplateProperty));
                    content.SetValue(FrameworkElement.MarginProperty, new TemplateBindingExtension(Control.PaddingProperty));
                    ControlTemplate template = new ControlTemplate(typeof(ComboBox));
                    template.VisualTree = content;
                    // Sealing makes the template read-only, so the one cached instance can serve
                    // every combo box.
                    template.Seal();
                    textOnlyTemplate = template;
                }
                return textOnlyTemplate;
            }
        }
    }

    /// <summary>
    /// A cell drawn by the templates that CellTemplateSelector and CellEditingTemplateSelector
    /// choose for the row's item; without a selector the cell is a TextBlock (a TextBox while
    /// editing) bound to Binding.
    /// </summary>
    public class CustomCellTemplateColumn : DataGridBoundColumn
    {
        public DataTemplateSelector CellTemplateSelector { get; set; }
        public DataTemplateSelector CellEditingTemplateSelector { get; set; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // Each display cell gets its own presenter, and the selector picks its template from
            // the row item.
            if (CellTemplateSelector != null)
                return CreatePresenter(CellTemplateSelector);
            TextBlock textBlock = new TextBlock();
            if (Binding != null)
                BindingOperations.SetBinding(textBlock, TextBlock.TextProperty, Binding);
            return textBlock;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (CellEditingTemplateSelector != null)
                return CreatePresenter(CellEditingTemplateSelector);
            // Without Binding there is nothing to edit, so editing shows the same element as
            // display.
            if (Binding == null)
                return GenerateElement(cell, dataItem);
            TextBox textBox = new TextBox();
            BindingOperations.SetBinding(textBox, TextBox.TextProperty, Binding);
            return textBox;
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            // Only the TextBox fallback is prepared here. An editor built from a template gets no
            // focus from this method and returns null.
            TextBox textBox = editingElement as TextBox;
            if (textBox == null)
                return null;
            textBox.Focus();
            textBox.SelectAll();
            // This text is what CancelCellEdit later receives as uneditedValue.
            return textBox.Text;
        }

        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue)
        {
            // Restores the text saved by PrepareCellForEdit; a value that is not a string becomes
            // null.
            TextBox textBox = editingElement as TextBox;
            if (textBox != null)
                textBox.Text = uneditedValue as string;
        }

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            TextBox textBox = editingElement as TextBox;
            if (textBox != null)
            {
                BindingExpression expression = textBox.GetBindingExpression(TextBox.TextProperty);
                if (expression != null)
                {
                    // Pushes the typed text to the item. A binding error, such as failed
                    // conversion, makes the commit report failure.
                    expression.UpdateSource();
                    return !expression.HasError;
                }
            }
            return true;
        }

        private static ContentPresenter CreatePresenter(DataTemplateSelector selector)
        {
            ContentPresenter presenter = new ContentPresenter();
            presenter.ContentTemplateSelector = selector;
            // A Binding with no path takes the presenter's DataContext, which in a grid cell is
            // the row item. That item becomes the Content handed to the selector.
            BindingOperations.SetBinding(presenter, ContentPresenter.ContentProperty, new Binding());
            return presenter;
        }
    }
}
