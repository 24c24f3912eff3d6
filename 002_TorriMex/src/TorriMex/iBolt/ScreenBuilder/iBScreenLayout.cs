using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;

namespace TorriMex.iBolt.ScreenBuilder
{
    /// <summary>
    /// Builds a configuration form from the iBScreenBuilder* and iBScreenTitle attributes of a
    /// configuration class: one labelled control per marked property, in Sequense order, grouped
    /// by GroupName, each bound two-way to the property and named after it.
    /// </summary>
    public class iBScreenLayout
    {
        private string title;
        private List<DataList> fields = new List<DataList>();

        /// <summary>
        /// The iBScreenTitle text of the class, or null when it has none.
        /// </summary>
        public string Title { get { return title; } }

        /// <summary>
        /// The marked properties in screen order (equal Sequense values keep declaration order).
        /// </summary>
        public List<DataList> Fields { get { return fields; } }

        /// <summary>
        /// Reads the title and the marked properties of the object's class.
        /// </summary>
        public void ReadLayout(object configObj)
        {
            Type type = configObj.GetType();
            iBScreenTitleAttribute titleAttr = (iBScreenTitleAttribute)Attribute.GetCustomAttribute(type, typeof(iBScreenTitleAttribute));
            title = titleAttr != null ? titleAttr.Title : null;
            fields = type.GetProperties()
                .Select(p => new DataList { Propitem = p, Attr = (iBScreenBuilderAttribute)Attribute.GetCustomAttribute(p, typeof(iBScreenBuilderAttribute)) })
                .Where(d => d.Attr != null)
                .OrderBy(d => d.Attr.Sequense)
                .ToList();
        }

        /// <summary>
        /// Fills the presenter with the form of configObj and sets its screen title.
        /// </summary>
        public void buildScreen(iBBaseData configObj, iBGenericScreenPresenter presenter)
        {
            ReadLayout(configObj);
            if (title != null)
                presenter.screenTitle = title;

            if (NameScope.GetNameScope(presenter) == null)
                NameScope.SetNameScope(presenter, new NameScope());

            StackPanel form = new StackPanel() { Margin = new Thickness(6) };
            Dictionary<string, Grid> groups = new Dictionary<string, Grid>();
            foreach (DataList field in fields)
            {
                string groupName = field.Attr.GroupName ?? string.Empty;
                Grid grid;
                if (!groups.TryGetValue(groupName, out grid))
                {
                    grid = new Grid();
                    grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(150) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                    groups.Add(groupName, grid);
                    if (groupName.Length > 0)
                        form.Children.Add(new GroupBox() { Header = groupName, Content = grid, Margin = new Thickness(0, 0, 0, 6) });
                    else
                        form.Children.Add(grid);
                }

                PropertyInfo prop = field.Propitem;
                FrameworkElement control = CreateControl(field, configObj, presenter);
                Label label = new Label() { Content = GetDisplayName(prop), Target = control };

                int row = grid.RowDefinitions.Count;
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                Grid.SetRow(label, row);
                Grid.SetRow(control, row);
                Grid.SetColumn(control, 1);
                control.Margin = new Thickness(2);
                grid.Children.Add(label);
                grid.Children.Add(control);

                if (presenter.FindName(prop.Name) != null)
                    presenter.UnregisterName(prop.Name);
                presenter.RegisterName(prop.Name, control);
                // A combo or check box on an expression writes ExpressionVal, which raises no PropertyChanged.
                Binding.AddSourceUpdatedHandler(control, (s, e) => presenter.DataObject_PropertyChanged(configObj, new PropertyChangedEventArgs(prop.Name)));

                SetDependency(prop, control, configObj);
            }

            presenter.Content = new ScrollViewer() { Content = form, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        private static FrameworkElement CreateControl(DataList field, iBBaseData configObj, iBGenericScreenPresenter presenter)
        {
            PropertyInfo prop = field.Propitem;
            bool isExpression = typeof(iBExpression).IsAssignableFrom(prop.PropertyType);
            // A combo stores its value through ExpressionVal.
            string valuePath = isExpression ? prop.Name + ".ExpressionVal" : prop.Name;
            iBScreenBuilderExpressionAttribute exp = (iBScreenBuilderExpressionAttribute)Attribute.GetCustomAttribute(prop, typeof(iBScreenBuilderExpressionAttribute));
            iBScreenBuilderPickListAttribute pick = (iBScreenBuilderPickListAttribute)Attribute.GetCustomAttribute(prop, typeof(iBScreenBuilderPickListAttribute));
            if (isExpression && prop.GetValue(configObj, null) == null && prop.CanWrite)
                prop.SetValue(configObj, new iBExpression() {
                    ExpectedType = exp != null ? exp.ExpressionReturnType : pick != null ? pick.ReturnDataType : MagicType.None }, null);
            // The expression's editors ("..." buttons, DisplayExpVal) reach the flow's data through the presenter.
            iBExpression current = isExpression ? (iBExpression)prop.GetValue(configObj, null) : null;
            if (current != null)
            {
                current.getDataProvider += presenter.GetDataProvider;
                // Edits through DisplayExpVal (typed, editor, picker) raise the expression's own PropertyChanged.
                current.PropertyChanged += presenter.DataObject_PropertyChanged;
            }

            switch (field.Attr.Controltype)
            {
                case ControlType.CheckBox:
                {
                    CheckBox checkBox = new CheckBox() { VerticalAlignment = VerticalAlignment.Center };
                    iBScreenBuilderCheckBoxAttribute chk = (iBScreenBuilderCheckBoxAttribute)Attribute.GetCustomAttribute(prop, typeof(iBScreenBuilderCheckBoxAttribute));
                    if (prop.PropertyType == typeof(bool) || prop.PropertyType == typeof(bool?))
                        checkBox.SetBinding(CheckBox.IsCheckedProperty, MakeBinding(prop.Name, configObj));
                    else if (isExpression)
                        checkBox.SetBinding(CheckBox.IsCheckedProperty, MakeBinding(valuePath, configObj, new NumericCheckConverter()));
                    else if (chk != null)
                        checkBox.IsChecked = chk.Cheched;
                    return checkBox;
                }
                case ControlType.ComboBox:
                {
                    System.Collections.IEnumerable items = GetComboItems(prop, configObj);
                    // A list may fill SelectedValue_String (VariableRepositoryItemTypeComboList) rather than SelectedValue.
                    Utility.iBCombo first = items == null ? null : items.OfType<Utility.iBCombo>().FirstOrDefault();
                    ComboBox comboBox = new ComboBox() { DisplayMemberPath = "DisplayValue",
                        SelectedValuePath = first != null && first.SelectedValue_String != null ? "SelectedValue_String" : "SelectedValue" };
                    comboBox.ItemsSource = items;
                    comboBox.SetBinding(ComboBox.SelectedValueProperty, MakeBinding(valuePath, configObj));
                    return comboBox;
                }
                case ControlType.ExpressionAssistor:
                {
                    Controls.Expression expression = exp != null ? new Controls.Expression(exp.ExpressionReturnType, exp.ExpressionDirection) : new Controls.Expression();
                    expression.SetBinding(Controls.Expression.SelectedExpressionProperty, MakeBinding(prop.Name, configObj));
                    return expression;
                }
                case ControlType.PickList:
                {
                    if (pick != null && !isExpression && typeof(IiBGeneric).IsAssignableFrom(pick.PickListXAMLClass))
                        return CreateScreenButton(prop, pick.PickListXAMLClass, configObj, presenter);
                    Controls.PickList pickList = new Controls.PickList();
                    if (pick != null)
                    {
                        pickList.PickListDataType = pick.PickListClass;
                        pickList.PickListXAMLType = pick.PickListXAMLClass;
                        pickList.Filters = pick.Filters;
                        pickList.ExpectedReturnType = pick.ReturnDataType;
                    }
                    if (isExpression)
                        pickList.SetBinding(Controls.PickList.SelectedExpressionProperty, MakeBinding(prop.Name, configObj));
                    return pickList;
                }
                default:
                {
                    TextBox textBox = new TextBox();
                    // An expression is typed in its display form and stored in its development form,
                    // converted once when the box loses focus rather than on each keystroke.
                    Binding text = MakeBinding(isExpression ? prop.Name + ".DisplayExpVal" : valuePath, configObj);
                    if (isExpression)
                        text.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
                    textBox.SetBinding(TextBox.TextProperty, text);
                    return textBox;
                }
            }
        }

        /// <summary>
        /// A field whose pick list names its own screen (an IiBGeneric made on the field's value, as
        /// iBInvokeFlowArguments) gets a button opening that screen. The screen edits the value in
        /// place, so the form is marked dirty once it closes; one with a getDataProvider event takes
        /// the flow's data through it.
        /// </summary>
        private static FrameworkElement CreateScreenButton(PropertyInfo prop, Type screenType, iBBaseData configObj, iBGenericScreenPresenter presenter)
        {
            Button button = new Button() { Content = "...", HorizontalAlignment = HorizontalAlignment.Left, MinWidth = 30 };
            button.Click += (s, e) =>
            {
                if (prop.GetValue(configObj, null) == null && prop.CanWrite)
                    prop.SetValue(configObj, Activator.CreateInstance(prop.PropertyType), null);
                IiBGeneric screen = (IiBGeneric)Activator.CreateInstance(screenType, prop.GetValue(configObj, null));
                // The screen raises onCancel without a check when its dialog is cancelled.
                EventInfo cancel = screenType.GetEvent("onCancel");
                if (cancel != null)
                    cancel.AddEventHandler(screen, new CancelData(() => { }));
                EventInfo provider = screenType.GetEvent("getDataProvider");
                if (provider != null)
                    provider.AddEventHandler(screen, new iBExpression.getOBJDataProvider(presenter.GetDataProvider));
                screen.ShowConfiguration();
                presenter.DataObject_PropertyChanged(configObj, new PropertyChangedEventArgs(prop.Name));
            };
            return button;
        }

        private static Binding MakeBinding(string path, object source, IValueConverter converter = null)
        {
            return new Binding(path) { Source = source, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                NotifyOnSourceUpdated = true, Converter = converter };
        }

        /// <summary>
        /// A check box on an expression: its data class reads a Numeric expression, 1 when checked
        /// and 0 when not.
        /// </summary>
        private class NumericCheckConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return (value as string) == "1";
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return true.Equals(value) ? "1" : "0";
            }
        }

        /// <summary>
        /// Items of the combo: from an IiBListCombo class, or from the list held in the named
        /// property of the configuration object.
        /// </summary>
        private static System.Collections.IEnumerable GetComboItems(PropertyInfo prop, object configObj)
        {
            iBScreenBuilderComboAttribute combo = (iBScreenBuilderComboAttribute)Attribute.GetCustomAttribute(prop, typeof(iBScreenBuilderComboAttribute));
            if (combo == null)
                return null;
            if (combo.Combotype == ComboType.Type && combo.ComboClass != null)
            {
                IiBListCombo list = Activator.CreateInstance(combo.ComboClass, true) as IiBListCombo;
                return list != null ? list.getComboList() as System.Collections.IEnumerable : null;
            }
            PropertyInfo source = combo.ComboPropertyName != null ? configObj.GetType().GetProperty(combo.ComboPropertyName) : null;
            return source != null ? source.GetValue(configObj, null) as System.Collections.IEnumerable : null;
        }

        private static string GetDisplayName(PropertyInfo prop)
        {
            DisplayNameAttribute name = (DisplayNameAttribute)Attribute.GetCustomAttribute(prop, typeof(DisplayNameAttribute));
            return name != null && !string.IsNullOrEmpty(name.DisplayName) ? name.DisplayName : prop.Name;
        }

        /// <summary>
        /// Enables or shows the control only while the property it depends on holds one of the
        /// listed values; follows the object's changes.
        /// </summary>
        private static void SetDependency(PropertyInfo prop, FrameworkElement control, iBBaseData configObj)
        {
            iBScreenBuilderDependantAttribute dep = (iBScreenBuilderDependantAttribute)Attribute.GetCustomAttribute(prop, typeof(iBScreenBuilderDependantAttribute));
            if (dep == null)
                return;
            PropertyInfo master = configObj.GetType().GetProperty(dep.DependantControlName);
            if (master == null)
                return;
            Action update = () =>
            {
                bool on = IsDependencyMet(master.GetValue(configObj, null), dep.DependantValues);
                if (dep.VisibleEnable == DependencyAction.Enable)
                    control.IsEnabled = on;
                else
                    control.Visibility = on ? Visibility.Visible : Visibility.Collapsed;
            };
            configObj.PropertyChanged += (s, e) => { if (e.PropertyName == master.Name) update(); };
            update();
        }

        /// <summary>
        /// True when the value (an expression's text for an iBExpression) equals one of the values
        /// as text; no values means any value.
        /// </summary>
        public static bool IsDependencyMet(object value, object[] values)
        {
            if (values == null || values.Length == 0)
                return true;
            iBExpression exp = value as iBExpression;
            string text = exp != null ? exp.ExpressionVal : value == null ? null : value.ToString();
            return values.Any(v => v != null && v.ToString() == text);
        }
    }
}
