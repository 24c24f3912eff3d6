/*
 * A modal WPF picker that lists the variables visible to a step in a one-column, read-only grid
 * and reports the one the user chooses. The caller sets StepReference, and optionally DataType and
 * SelectedValue, before ShowPickList. On load the list is filled and any entry whose name matches
 * SelectedValue is preselected. Select or a double-click stores the chosen row in Row and returns
 * true; Cancel returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;


namespace TorriMex.iBolt.GUI
{
    /// <summary>
    /// Interaction logic for iBVariablPickList.xaml
    /// </summary>
    public partial class iBVariablPickList : Window
    {
        /// <summary>
        /// Filled on load and appended to, never cleared, so it also serves as the grid's item
        /// source.
        /// </summary>
        List<VariableRepositoryItem> lst = new List<VariableRepositoryItem>();
        VariableRepositoryItem _row;
        string _dataType;
        iBStep _stepReference;
        string _guid;

        public iBStep StepReference { get { return _stepReference; } set { _stepReference = value; } }
        public string DataType { get { return _dataType; } set { _dataType = value; } }
        public VariableRepositoryItem Row { get { return _row; } set { _row = value; } }

        public System.Windows.ResourceDictionary resDir = new System.Windows.ResourceDictionary();

        public iBVariablPickList()
        {
            InitializeComponent();
            this.Loaded += (s, e) =>
               {
                   // Stretches the first grid column to fill the remaining width; at least one
                   // column must exist by the time Loaded fires, or the index throws.
                   dg.Columns[0].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
               };
        }

        public iBVariablPickList(string dataType)
        {
            // Set before InitializeComponent so the filter is already in place when loading reads
            // it.
            DataType = dataType;
            InitializeComponent();
            this.Loaded += (s, e) =>
            {
                dg.Columns[0].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            };
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DataGridTextColumn column = new DataGridTextColumn();
            column.Binding = new Binding("Name");
            column.Header = "Name";
            column.Width = DataGridLength.Auto;
            column.IsReadOnly = true;
            dg.Columns.Add(column);

            
            dg.MouseDoubleClick += new MouseButtonEventHandler(dg_MouseDoubleClick);

            resDir.Source = new System.Uri(iBUtility.PathCombine(iBConstants.iBoltRootPath, "Resources\\iBScreenBuilderResource.xaml"), UriKind.RelativeOrAbsolute);
            Style DataGridStyle = resDir["DataGridStyle"] as Style;
            dg.Style = DataGridStyle;
            // The step's flow, global and context variables; a data type (its code or name, whose
            // first letter is the MagicType value) keeps only the variables of that type.
            VariableListDataProvider variables = new VariableListDataProvider((CommonDataProvider)StepReference.FlowRef.FlowEditorPane.GetDataProvider());
            if (!string.IsNullOrEmpty(DataType))
                variables.ExpectedDataType = (MagicType)DataType[0];
            lst.AddRange(variables.GetList().OfType<VariableRepositoryItem>());
            dg.ItemsSource = lst;
            if (SelectedValue != null)
            {
                // If SelectedValue is "Total" and a variable named "Total" is listed, that row is
                // selected; with no match, null leaves nothing selected.
                object curItem = getName((string)SelectedValue, lst);
                dg.SelectedItem = curItem;
            }
        }


        void dg_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectButton_Click(sender, new RoutedEventArgs());
        }

        private object getName(string id, List<VariableRepositoryItem> inList)
        {
            // Linear scan that returns the first item with exactly this name.
            foreach (VariableRepositoryItem item in inList)
            {
                if (item.Name == id)
                    return item;
            }
            return null;
        }

        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            // Row becomes null when nothing is selected, yet the result is still true, so callers
            // must check Row.
            _row = dg.SelectedItem as VariableRepositoryItem;
            this.DialogResult = true;
            this.Hide();
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Hide();
        }
        public object SelectedValue
        {
            get
            {
                // A chosen row takes precedence and overwrites the value that was set: preset
                // "Total", then picking "Count", makes this return "Count".
                if (Row != null)
                {
                    _guid = Row.Name;
                }
                return _guid;
            }
            set
            {
                // A non-string value throws InvalidCastException here.
                _guid = (string)value;
            }
        }


        public Nullable<bool> ShowPickList()
        {
            // Returns true after Select or a double-click and false after Cancel.
            return this.ShowDialog();
        }



    }
}
