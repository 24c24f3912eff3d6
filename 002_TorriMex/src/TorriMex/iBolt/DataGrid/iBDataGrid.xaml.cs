/*
 * Wraps a WPF DataGrid in a user control that owns its own column list and item source. Columns
 * added to Columns are attached to the inner grid when it loads, and each gets its cell template
 * by the name of its runtime type and this control as GridParent. The columns then call back into
 * getTemplate, getItem and setValue. The item source can be set directly or through the dependency
 * property, and both paths keep the inner grid's ItemsSource in step. Rows are read and written by
 * reflection, through an Item indexer and public properties by name, so any list type with those
 * members works.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Markup;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;
using System.Reflection;

namespace TorriMex.iBolt.DataGrid
{
	/// <summary>
	/// Interaction logic for iBDataGrid.xaml
	/// </summary>
    public partial class iBDataGrid : System.Windows.Controls.UserControl
    {
        #region variables

        /// <summary>
        /// Per-row lists read by getGrid; each entry must be a List&lt;iBElement&gt;.
        /// </summary>
        ArrayList cols = new ArrayList();

        /// <summary>
        /// Copy of the current source used by the reflection helpers; kept equal to
        /// dataGrid1.ItemsSource.
        /// </summary>
        System.Collections.IEnumerable _itemSource;

        #endregion

        /// <summary>
        /// Chooses the template from the column's runtime type name, so a type with any other name
        /// gets null. Each case returns the XAML resource with the matching key; FindResource
        /// throws ResourceNotFoundException when that key is absent.
        /// </summary>
        private DataTemplate getTemplate(System.Type dt)
        {
           string s= dt.Name;
           switch(s)
           {
               case "iBDataGridExpColumne":
                   return this.FindResource("ExpColumne") as DataTemplate;
               case "iBDataGridPickListColumne":
                   return this.FindResource("PickListColumne") as DataTemplate;
               case "iBDataGridDropColumne":
                   return this.FindResource("DropDownColumne") as DataTemplate;
               case "iBDataGridEditColumne":
                   return this.FindResource("EditColumne") as DataTemplate;
               case "iBDataGridCheckBoxColumne":
                   return this.FindResource("CheckBoxColumne") as DataTemplate;
               case "DataGridMIXColumne":
                   return this.FindResource("MIXColumne") as DataTemplate;
            }
           return null;
        }

        /// <summary>
        /// Same six resources as the type-name overload, chosen by enum value; columns call this
        /// overload to fetch their own template.
        /// </summary>
        public DataTemplate getTemplate(iBDataGridColumneType dt)
        {
            iBDataGridColumneType type = dt;
            switch (type)
            {
                case iBDataGridColumneType.DataGridExpColumne:
                    return this.FindResource("ExpColumne") as DataTemplate;
                case iBDataGridColumneType.DataGridPickListColumne:
                    return this.FindResource("PickListColumne") as DataTemplate;
                case iBDataGridColumneType.DataGridDropColumne:
                    return this.FindResource("DropDownColumne") as DataTemplate;
                case iBDataGridColumneType.DataGridEditColumne:
                    return this.FindResource("EditColumne") as DataTemplate;
                case iBDataGridColumneType.DataGridCheckBoxColumne:
                    return this.FindResource("CheckBoxColumne") as DataTemplate;
                case iBDataGridColumneType.DataGridMIXColumne:
                    return this.FindResource("MIXColumne") as DataTemplate;
            }

            return null;
        }

        #region ItemSource Dependency Property

        /// <summary>
        /// Registered under the name ItemSource. Bindings and styles set it through SetValue
        /// without going through the CLR setter, so OnPropertyChanged repeats the sync.
        /// </summary>
        public static readonly DependencyProperty GridItemsSourceProperty =
            DependencyProperty.Register("ItemSource", typeof(System.Collections.IEnumerable), typeof(iBDataGrid));

        public System.Collections.IEnumerable ItemSource
        {
            get { return _itemSource; }
            set 
            {
                 _itemSource = value;

                SetValue(GridItemsSourceProperty, value);

                dataGrid1.ItemsSource = value;
            }
        }
        #endregion

        #region Columns Dependency Property

        /// <summary>
        /// Only the getter matters: XAML and code add columns to the returned collection, and the
        /// setter drops any assigned collection. Columns placed here must be DataGridColumn
        /// instances that implement IiBDataGridColumne, or the cast in dataGrid1_Loaded throws
        /// InvalidCastException.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DataGridColumn> Columns
        {
            get { return _list; }
            set { }
        }
        #endregion

        public System.Collections.ObjectModel.ObservableCollection<DataGridColumn> _list = new System.Collections.ObjectModel.ObservableCollection<DataGridColumn>();

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Keeps the field and the inner grid in step when the value arrives through the
            // dependency property.
            if (e.Property == GridItemsSourceProperty)
            {
                _itemSource = (System.Collections.IEnumerable)e.NewValue;
                dataGrid1.ItemsSource = (System.Collections.IEnumerable)e.NewValue;
            }
        }

        public iBDataGrid()
        {
            InitializeComponent();

            dataGrid1.Initialized += new EventHandler(dataGrid1_Initialized);
            dataGrid1.Loaded += new RoutedEventHandler(dataGrid1_Loaded);

            // Turned off so that only the columns from Columns appear.
            dataGrid1.AutoGenerateColumns = false;
            dataGrid1.GridLinesVisibility = DataGridGridLinesVisibility.None;
        }
        private void dataGrid1_Loaded(object sender, RoutedEventArgs e)
        {
            // Shown again after an unload, the grid is taken back, and the columns it still holds
            // are not added twice.
            dataGrid1 = (System.Windows.Controls.DataGrid)sender;
            foreach (TorriMex.iBolt.Interfaces.IiBDataGridColumne col in _list)
            {
                // Template picked by type name through the private getTemplate overload; a column
                // of an unlisted type gets a null template.
                col.CellTemplate = getTemplate(col.GetType());
                col.GridParent = this;
                if (!dataGrid1.Columns.Contains((DataGridColumn)col))
                    dataGrid1.Columns.Add((DataGridColumn)col);
            }
        }

        private void dataGrid1_Initialized(object sender, EventArgs e)
        {
            
        }

        #region Utilities functions

        public void AddControl(UIElement grid, iBDataGridColumneType colType)
        {
            
        }

        /// <summary>
        /// A Row or Col of -1, as from an empty selection, gives null. Other out-of-range indices
        /// throw ArgumentOutOfRangeException, and the element at [Row][Col] must be a Grid or the
        /// cast throws.
        /// </summary>
        public Grid getGrid(int Row, int Col)
        {
            if (Row == -1)
            {
                return null;
            }
            if (Col == -1)
            {
                return null;
            }

            List<iBElement> lstOfElement = (List<iBElement>)cols[Row];
            return (Grid)lstOfElement[Col].Grid;

        }

        internal void UpdateDataGridReference(System.Collections.IList list, bool clear)
        {
            
        }

        /// <summary>
        /// Clones the type of the first item and appends a new instance. The source needs an
        /// Item indexer, an Add method and at least one item. The item type must be defined in
        /// this assembly and have a parameterless constructor. For example, a list of 3 items of
        /// one type ends with 4.
        /// </summary>
        public void AddNewRow()
        {
            Type tb = _itemSource.GetType();
            MethodInfo pi =  tb.GetMethod("Add");
            PropertyInfo pi1= tb.GetProperty("Item");
            if ( pi1 != null)
            {
                object[] objs = new object[1];
                objs[0] = new object();
                objs[0] = 0;
                object obj = pi1.GetValue(_itemSource, objs );
                Type t = obj.GetType();
                // Assembly.CreateInstance calls the parameterless constructor and returns null
                // when the type name is not found in this assembly.
                object infostop = System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(t.FullName);

                object[] objs1 = new object[1];
                objs1[0] = new object();
                objs1[0] = infostop;
                pi.Invoke(_itemSource, objs1);
            }
        }

        /// <summary>
        /// Reads item index through the source's Item indexer; for example, a List of 5 items and
        /// index 2 return the third. A source without an indexer is taken to be a
        /// ListCollectionView, and its SourceCollection is indexed instead; any other type throws
        /// InvalidCastException. An index of -1 or past the end throws through the reflected
        /// indexer, wrapped in TargetInvocationException.
        /// </summary>
        public object getItem(int index)
        {
            Type tb = _itemSource.GetType();
            PropertyInfo pi1 = tb.GetProperty("Item");
            if (pi1 != null)
            {
                object[] objs = new object[1];
                objs[0] = new object();
                objs[0] = index;
                object obj = pi1.GetValue(_itemSource, objs);
                return obj;
            }
            
            if ( pi1 == null)
            {
                tb = ((System.Windows.Data.ListCollectionView)_itemSource).SourceCollection.GetType();
                pi1 = tb.GetProperty("Item");
                if (pi1 != null)
                {
                    object[] objs = new object[1];
                    objs[0] = new object();
                    objs[0] = index;
                    object obj = pi1.GetValue(((System.Windows.Data.ListCollectionView)_itemSource).SourceCollection, objs);
                    return obj;
                }
                
            }


            return null;
        }

        /// <summary>
        /// Reads a public instance property by name; a missing property gives null, the same result
        /// as a property holding null.
        /// </summary>
        public object getValue(object obj, string propName)
        { 

            Type tb = obj.GetType();
            PropertyInfo pi1 = tb.GetProperty(propName);

            if (pi1 != null)
            {
                object value = pi1.GetValue(obj, null);
                return value;
            }

            return null;
        }

        /// <summary>
        /// Writes a public instance property by name and does nothing when no property matches. The
        /// value must be assignable to the property type, or SetValue throws ArgumentException.
        /// </summary>
        public void setValue(object obj, string propName, object value)
        {
            Type tb = obj.GetType();
            PropertyInfo pi1 = tb.GetProperty(propName);

            if (pi1 != null)
            {
                pi1.SetValue(obj, value,null);
            }

        }

        #endregion


        /// <summary>
        /// A null ItemsSource yields a single null element, not an empty sequence, so callers must
        /// allow a null row. Items whose row container has not been generated, such as rows
        /// scrolled out of view under virtualization, are skipped.
        /// </summary>
        public IEnumerable<DataGridRow> GetDataGridRows(System.Windows.Controls.DataGrid grid)
        {
            System.Collections.IEnumerable itemsSource = grid.ItemsSource;
            if (null == itemsSource)
            {
                yield return null;
                yield break;
            }
            foreach (var item in itemsSource)
            {
                var row = grid.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
                if (null != row) yield return row;
            }
        }

        /// <summary>
        /// Same walk as GetDataGridRows, fixed to this control's inner grid.
        /// </summary>
        public IEnumerable<DataGridRow> getCellContent()
        { 
            System.Collections.IEnumerable itemsSource = dataGrid1.ItemsSource;
            if (null == itemsSource)
            {
                yield return null;
                yield break;
            }
            foreach (var item in itemsSource)
            {
                var row = dataGrid1.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
                if (null != row) yield return row;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        private void dataGrid1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Until the grid loads again, every member that touches dataGrid1 throws
            // NullReferenceException.
            this.dataGrid1 = null;
        }
        
    }

 
}
