/*
 * Edits the method list of a DAM step. A grid of configured methods drives, through its selected
 * row, a parameter grid and a description text, and buttons add, delete, reorder, save or cancel
 * the methods. The DAMViewModel built in the constructor owns the configuration, and the view
 * reaches it through the MethodViewSource collection view and the view model's SelectedMethod.
 * Every view model property change sets isDirty, as do the add, delete and move buttons. The
 * enabled state of Move Up and Move Down follows the collection view's current position and is
 * recomputed whenever that view's collection changes, and after a delete, a move or a selection
 * change.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using TorriMex.iBolt.Classes;
using TorriMex.Common;
using System.Data.SqlClient;
using TorriMex.iBolt.Utility;
using TorriMex.Common.Controls.DataGrid;
using TorriMex.Common.Controls;
using TorriMex.iBolt.DataProviders;

namespace TorriMex.iBolt.Component
{
    public partial class DAMView : iBComponent
    {
        /// <summary>
        /// Holds the step's configuration; created once in the constructor and used as the
        /// DataContext.
        /// </summary>
        DAMViewModel damViewModel;
        CollectionViewSource MethodViewSource;
        CollectionViewSource MethodParamViewSource;
        CollectionViewSource MethodComboListView;
        public CommonDataProvider DataProvider { get; private set; }
        public PickListFilter Filters { get; private set; }
        public Type PickListDataType { get; private set; }
        public MagicType PickListExpectedType  { get; private set; }

        public DAMView(iBStep stepRef, iBStepConfigInfo stepconfigdata)
        {
            // Runs first so that the XAML-named elements used below (NameColumn, dgparam) exist.
            InitializeComponent();
            this.StepReference = stepRef;
            this.StepConfigData = stepconfigdata;
            // Created before the view model because the view model receives it.
            this.DataProvider = new CommonDataProvider(stepRef.ProjectNode, stepRef.FlowRef.FlowDataObj, stepRef);

            // Pick list settings exposed by this component: all variables, with no expected type.
            Filters=PickListFilter.ALLVariables;
            PickListDataType=typeof(VariableListDataProvider);
            PickListExpectedType = MagicType.None; 

            this.damViewModel = new DAMViewModel(stepconfigdata, stepRef, DataProvider);
            // Any property change on the view model marks the component as having unsaved changes.
            this.damViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(damViewModel_PropertyChanged);
            // The resource exists only after InitializeComponent has loaded the XAML. It is taken
            // before DataContext is set, whose binding can already raise SelectionChanged.
            MethodViewSource = (CollectionViewSource)Resources["MethodViewSource"];
            this.DataContext = this.damViewModel;
            // The XAML Name column gets its choices from the view model's method combo list.
            this.NameColumn.ItemsSource = this.damViewModel.MethodComboList;
            // Adds the Value column to the parameter grid after the XAML-defined columns.
            AddDynamicColumnToParamDG();
        }

        void iBComponent_Loaded(object sender, RoutedEventArgs e)
        {
            // Selecting the first row fills the description and parameter grid through
            // dgmethod_SelectionChanged.
            if (dgmethod.Items.Count > 0)
                dgmethod.SelectedItem = dgmethod.Items[0];

            // Subscribed here rather than in the constructor, once the view of the collection
            // source is in use.
            MethodViewSource.View.CollectionChanged += new NotifyCollectionChangedEventHandler(View_CollectionChanged);             
        }

        void damViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            isDirty = true;
        }

        void View_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Recomputed on any change to the method view, including removals and resets.
            UpdateButttonsEnableState();
            // On an add, the last row becomes current.
            if(e.Action == NotifyCollectionChangedAction.Add)
                MethodViewSource.View.MoveCurrentToLast();
        }

        private void InitializeMethodDataGrid()
        {
            // Read-only order column: the "#" header shows each method's OrderNo.
            IdColumn idColumn = new IdColumn()
            {
                Header = "#",
                Binding = new Binding("OrderNo"),
                Width = new DataGridLength(25),
                IsReadOnly = true,
            };
            dgmethod.Columns.Add(idColumn);

            // Shows MethodName, but stores and binds the MethodCode, so the row holds the code and
            // not the name.
            ComboBoxValueColumn cbCol = new ComboBoxValueColumn();
            cbCol.Header = "Name";
            cbCol.CellPadding = new Thickness(4, 0, 4, 0);
            cbCol.Width = new DataGridLength(115);
            cbCol.Binding = new Binding("MethodCode");
            cbCol.DisplayMemberPath = "MethodName";
            cbCol.SelectedValuePath = "MethodCode";
            cbCol.SelectedValueBinding = new Binding("MethodCode");
            cbCol.ItemsSource = this.damViewModel.MethodComboList;
            dgmethod.Columns.Add(cbCol);

            // Takes the remaining width and shows the display text of the method's condition
            // expression.
            CustomCellTemplateColumn ExpColumn = new  CustomCellTemplateColumn();
            ExpColumn.Header = "Condition";
            ExpColumn.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            ExpColumn.Binding = new Binding("MethodCondition.DisplayExpVal");            
            dgmethod.Columns.Add(ExpColumn);
        }

        /// <summary>
        /// Add a dyanmically generated third column (Value Column) containg cell template to display output expression text 
        /// and cell template selector to define whether to Data Template or Editing Template 
        /// according to cell editablity
        /// </summary>
        private void AddDynamicColumnToParamDG()
        {
            CustomCellTemplateColumn paramValusCol = new CustomCellTemplateColumn();
            // The display and editing selectors differ only in the false or true flag passed to
            // iBTemplateSelector.
            paramValusCol.CellTemplateSelector = new BaseDataTemplateSelector(new iBTemplateSelector(false),this.dgparam, true);
            paramValusCol.CellEditingTemplateSelector = new BaseDataTemplateSelector(new iBTemplateSelector(true), this.dgparam, true);
            paramValusCol.IsReadOnly = false;
            paramValusCol.Header = "Value";
            paramValusCol.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            this.dgparam.Columns.Add(paramValusCol);
        }

        /// <summary>
        /// The view model loads the configuration in the constructor.
        /// </summary>
        public override bool LoadData()
        {
            // Reports success only when the view model produced configuration data.
            return this.damViewModel.ConfigurationData != null;
        }

        /// <summary>
        /// Save the configured values to config data
        /// </summary>
        public override void SaveChanges()
        {
            damViewModel.SaveConfigDataData();
        }

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            damViewModel.AddNewMethod();
            isDirty = true;
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // Acts only when the method view has a current item; a position of -1 means none.
            if (MethodViewSource.View.CurrentPosition > -1)
            {
                iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel("Confirm delete Application.");
                if (result == iBMessageBoxResult.OK)
                {                                                                
                    damViewModel.ConfigurationData.Remove((DAMMethodData)MethodViewSource.View.CurrentItem);
                    UpdateButttonsEnableState();
                }
            }

            isDirty = true;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Commits any cell still in edit mode in both grids, so its value reaches the bound
            // objects before saving.
            this.dgmethod.CommitEdit();
            this.dgparam.CommitEdit();
            this.Save();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Cancel();
        }

        private void btnMoveDown_Click(object sender, RoutedEventArgs e)
        {
            // The view model reorders the data; Refresh makes the grid show the new order before
            // the buttons are recomputed.
            damViewModel.MoveDown(MoveDirection.MoveDown);
            this.MethodViewSource.View.Refresh();
            UpdateButttonsEnableState();
            isDirty = true;
        }

        private void btnMoveUp_Click(object sender, RoutedEventArgs e)
        {
            damViewModel.MoveUp(MoveDirection.MoveUp);
            this.MethodViewSource.View.Refresh();
            UpdateButttonsEnableState();
            isDirty = true;
        }

        public void interchangeData(int cnt)
        {
            int temp = 0;
            DAMMethodData tempRow = new DAMMethodData();
            // Swaps the OrderNo values of the current row and the row cnt positions away, then
            // swaps the two list entries. Each position thus keeps its number. For example, with
            // cnt = 1 the item at index 2 (OrderNo 3) moves to index 3 and takes OrderNo 4.
            // CurrentPosition + cnt must be a valid index of MethodsList, and the grid order must
            // match the list order.
            temp = damViewModel.ConfigurationData.MethodsList[dgmethod.Items.CurrentPosition].OrderNo;
            damViewModel.ConfigurationData.MethodsList[dgmethod.Items.CurrentPosition].OrderNo = damViewModel.ConfigurationData.MethodsList[dgmethod.Items.CurrentPosition + cnt].OrderNo;
            damViewModel.ConfigurationData.MethodsList[dgmethod.Items.CurrentPosition + cnt].OrderNo = temp;

            // Swaps the list entries after the numbers, so the numbers end up in position order.
            tempRow = damViewModel.ConfigurationData.MethodsList[dgmethod.Items.CurrentPosition];
            damViewModel.ConfigurationData.MethodsList[dgmethod.Items.CurrentPosition] = damViewModel.ConfigurationData.MethodsList[dgmethod.Items.CurrentPosition + cnt];
            damViewModel.ConfigurationData.MethodsList[dgmethod.Items.CurrentPosition + cnt] = tempRow;
        }

        private void dgmethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Trace.WriteLine("dgmethod_SelectionChanged-Sender:" + sender.GetType().Name);
            // SelectionChanged bubbles up from ComboBoxes inside the cells, so only events raised
            // by the grid itself, with a newly added item, are handled.
            if (e.OriginalSource is Common.Controls.DataGrid.DataGrid && e.AddedItems.Count > 0)
            {
                // Reads the selection from the view model's SelectedMethod and not from the event
                // arguments.
                int methodCode = this.damViewModel.SelectedMethod.MethodCode;
                this.TxtMethodDesc.Text = this.damViewModel.ComponentDefinitionData.GetMethodDefByMethodCode(methodCode).Description;
                this.dgparam.ItemsSource = this.damViewModel.SelectedMethod.ParametersList;
                UpdateButttonsEnableState();
            }
        }

        /// <summary>
        ///  when cell is about to enter into edit mode, set the reference of column to sender object
        /// </summary>
        private void dgmethod_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            Trace.WriteLine("dgmethod_PreparingCellForEdit");
            // Only the method-name combo column needs a handler, so that a new method choice can
            // reload the parameters.
            if (e.Column is ComboBoxValueColumn)
            {
                ContentPresenter cp = e.EditingElement as ContentPresenter;
                // Searches the editing element's visual tree for the first ComboBox.
                ComboBox comboBox = GetVisualChild<ComboBox>(cp);
                comboBox.SelectionChanged += new SelectionChangedEventHandler(cmb_SelectionChanged);
            }            
        }

        private void cmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Needs both an added and a removed item, so the combo's first selection when editing
            // starts is ignored and only a real switch from one method to another is handled.
            if (e.OriginalSource is ComboBox && e.AddedItems.Count > 0 && e.RemovedItems.Count > 0)
            {
                int methodCode = ((DAMMethodMaster)e.AddedItems[0]).MethodCode;
                DAMMethodDefinition DAMMethodMst = this.damViewModel.ComponentDefinitionData.GetMethodDefByMethodCode(methodCode);
                DAMMethodData Method = this.damViewModel.SelectedMethod;
                Method.MethodCode = methodCode;
                Method.PublicName = ((DAMMethodMaster)e.AddedItems[0]).MethodName;
                // A new method code gives the method a new parameter list.
                this.dgparam.ItemsSource = Method.ParametersList;
                // The new code and name are already written on SelectedMethod above, before the
                // method grid's pending row edit is cancelled.
                dgmethod.CancelRowEdit();                
            }
        }

        public void UpdateButttonsEnableState()
        {
            if (MethodViewSource.View != null)
            {
                // On the last row Move Down is disabled. With 3 rows and position 2 it is off,
                // while Move Up stays on.
                if (MethodViewSource.View.CurrentPosition == dgmethod.Items.Count - 1)
                {
                    btnMoveDown.IsEnabled = false;
                }
                else
                {
                    btnMoveDown.IsEnabled = true;
                }

                // On the first row Move Up is disabled. With a single row at position 0, both
                // buttons are off.
                if (MethodViewSource.View.CurrentPosition == 0)
                {
                    btnMoveUp.IsEnabled = false;
                }
                else
                {
                    btnMoveUp.IsEnabled = true;
                }
            }
            else
            {
                btnMoveDown.IsEnabled = false;
                btnMoveUp.IsEnabled = false;
            }
        }
        
        private T GetVisualChild<T>(Visual parent) where T : Visual
        {
            // Because T is a Visual, and so a reference type, the result is null when no match is
            // found.
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                // Depth-first: each child is tested, and its subtree is searched before the next
                // sibling. The first match found ends the loop.
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }
    }
}
