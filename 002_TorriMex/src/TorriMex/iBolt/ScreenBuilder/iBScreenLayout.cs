using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.iBolt.Classes;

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
                FrameworkElement control = CreateControl(field, configObj);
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

                SetDependency(prop, control, configObj);
            }

            presenter.Content = new ScrollViewer() { Content = form, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        private static FrameworkElement CreateControl(DataList field, iBBaseData configObj)
        {
            PropertyInfo prop = field.Propitem;
            bool isExpression = typeof(iBExpression).IsAssignableFrom(prop.PropertyType);
            // An expression property shows and stores its text through ExpressionVal.
            string valuePath = isExpression ? prop.Name + ".ExpressionVal" : prop.Name;
            if (isExpression && prop.GetValue(configObj, null) == null && prop.CanWrite)
                prop.SetValue(configObj, new iBExpression() { ExpressionVal = string.Empty }, null);

            switch (field.Attr.Controltype)
            {
                case ControlType.CheckBox:
                {
                    CheckBox checkBox = new CheckBox() { VerticalAlignment = VerticalAlignment.Center };
                    iBScreenBuilderCheckBoxAttribute chk = (iBScreenBuilderCheckBoxAttribute)Attribute.GetCustomAttribute(prop, typeof(iBScreenBuilderCheckBoxAttribute));
                    if (prop.PropertyType == typeof(bool) || prop.PropertyType == typeof(bool?))
                        checkBox.SetBinding(CheckBox.IsCheckedProperty, MakeBinding(prop.Name, configObj));
                    else if (chk != null)
                        checkBox.IsChecked = chk.Cheched;
                    return checkBox;
                }
                case ControlType.ComboBox:
                {
                    ComboBox comboBox = new ComboBox() { DisplayMemberPath = "DisplayValue", SelectedValuePath = "SelectedValue" };
                    comboBox.ItemsSource = GetComboItems(prop, configObj);
                    comboBox.SetBinding(ComboBox.SelectedValueProperty, MakeBinding(valuePath, configObj));
                    return comboBox;
                }
                case ControlType.ExpressionAssistor:
                {
                    iBScreenBuilderExpressionAttribute exp = (iBScreenBuilderExpressionAttribute)Attribute.GetCustomAttribute(prop, typeof(iBScreenBuilderExpressionAttribute));
                    Controls.Expression expression = exp != null ? new Controls.Expression(exp.ExpressionReturnType, exp.ExpressionDirection) : new Controls.Expression();
                    expression.SetBinding(Controls.Expression.SelectedExpressionProperty, MakeBinding(prop.Name, configObj));
                    return expression;
                }
                case ControlType.PickList:
                {
                    iBScreenBuilderPickListAttribute pick = (iBScreenBuilderPickListAttribute)Attribute.GetCustomAttribute(prop, typeof(iBScreenBuilderPickListAttribute));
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
                    textBox.SetBinding(TextBox.TextProperty, MakeBinding(valuePath, configObj));
                    return textBox;
                }
            }
        }

        private static Binding MakeBinding(string path, object source)
        {
            return new Binding(path) { Source = source, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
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
