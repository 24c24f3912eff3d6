/*
 * Edits a step's list of flow-data rows. On load it deserializes the service's XML into an
 * iBFlowData, binds its Rows to the "MasterView" collection view, and marks the screen dirty when
 * a row changes. Each row pairs an action with a target type and a data type. Static tables map an
 * action to the targets it allows, and map the static-or-dynamic choice from getcombotype to the
 * data types offered. Selection handlers reset dependent row fields and refill dependent combos
 * through ChangeComboBox; a cell's "..." button opens a variable pick list or expression editor,
 * and SaveChanges serializes flowData back into ServiceData.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Data;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataGrid;
using TorriMex.iBolt.Utility;
using System.Windows.Markup;

namespace TorriMex.iBolt.Services
{
    /// <summary>
    /// Interaction logic for iBFlowDataService.xaml
    /// </summary>
    public partial class iBFlowDataService : iBService
    {
        #region combo's 
        /// <summary>
        /// Static, so every instance of the screen shares these lists; the Fill methods clear them
        /// before adding, so a reload rebuilds the entries rather than duplicating them.
        /// </summary>
        public static List<iBCombo> ActionTypeComboList = new List<iBCombo>();
        public static List<iBCombo> TargetTypeComobList = new List<iBCombo>();
        public static List<iBCombo> DataTypeComboList = new List<iBCombo>();

        /// <summary>
        /// Keyed by the actionType value cast to int; Action_Changed reads the entry for the chosen
        /// action to get the target types it offers.
        /// </summary>
        public static Dictionary<int, iBActionData> ActionDataDictionary = new Dictionary<int, iBActionData>();
        /// <summary>
        /// Keyed by the value getcombotype returns; a key with no entry makes the TryGetValue
        /// lookups below leave their list null.
        /// </summary>
        public static Dictionary<int, List<iBCombo>> DataTypeDictionary= new Dictionary<int, List<iBCombo>>();

        #endregion 
        /// <summary>
        /// Deserialized from ServiceData on load and written back by SaveChanges; AddBtn_Click
        /// replaces it with a new instance when no rows were bound on load.
        /// </summary>
        iBFlowData flowData;
        private  List<iBFlowDataServiceData> FDList = new List<iBFlowDataServiceData>();
        /// <summary>
        /// Holds the entry for the action last chosen in any row, set by Action_Changed; an action
        /// with no dictionary entry sets it to null.
        /// </summary>
        public iBActionData actdata;

        /// <summary>
        /// Taken from the XAML resource named "MasterView" on load; AddBtn_Click assigns its Source
        /// when no view exists yet, so it must be set first.
        /// </summary>
        private System.Windows.Data.CollectionViewSource MasterViewSource;
        /// <summary>
        /// Stays null until rows are bound, either on load when the XML has rows or by the first
        /// AddBtn_Click.
        /// </summary>
        public System.Windows.Data.ListCollectionView MasterView;


        #region constructor / initializer/ loaded
        public iBFlowDataService()
        {
            // Must run before the handler below is attached, since it creates the named
            // iBDataGrid.
            InitializeComponent();            
            // The cells' "..." buttons carry no handler of their own; their clicks reach the screen.
            iBDataGrid.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(CellButton_Click));
        }

        private void FlowDataService_Loaded(object sender, RoutedEventArgs e)
        {
            MasterViewSource = ((System.Windows.Data.CollectionViewSource)(this.FindResource("MasterView")));
            


            FillActionData();
            
            flowData = iBUtility.FromXml<iBFlowData>(ServiceData, false);
            
            // Rows is null when the stored XML holds none; then no view is set up here and
            // MasterView stays null until a row is added.
            if (flowData.Rows != null)
            {
                MasterViewSource.Source = flowData.Rows;
                MasterView = (ListCollectionView)MasterViewSource.View;
                MasterView.CurrentChanged += new EventHandler(MasterView_CurrentChanged);
                loopFlowDataRows();
            }
           
            // Rebuilds the shared action, target and data-type lists used by the grid's combos.
            FillCombos();
           
        }

        /// <summary>
        /// Subscribes the rows present at this point, which is what lets flowdata_PropertyChanged
        /// mark later edits as unsaved.
        /// </summary>
        public void loopFlowDataRows()
        {
            foreach (iBFlowDataServiceData temp in flowData.Rows)
            {
                temp.PropertyChanged += new PropertyChangedEventHandler(flowdata_PropertyChanged);
            }
        }
        #endregion

        #region event handlers
        private void AddNewRecords()
        {

        }
        private void FillCombos()
        {
            FillActionTypeCombo();
            FillTargetTypeCombo();
            FillDataType();
        }
        /// <summary>
        /// Gives each action its own target list and read-only flags. Update offers all seven
        /// targets with an editable update expression, Clear the same seven with it read-only,
        /// Reset the first four (Flow to BP), and Delete and Insert just the two ODS targets. Every
        /// action keeps its condition expression editable.
        /// </summary>
        public static void FillActionData()
        {

            // Clearing first keeps the Add calls below from throwing on duplicate keys when the
            // screen loads again.
            ActionDataDictionary.Clear();

            List<iBCombo> arr1 = new List<iBCombo>();
   
            arr1.Add(new iBCombo(1, "Flow"));
            arr1.Add(new iBCombo(2, "Context"));
            arr1.Add(new iBCombo(3, "Global"));
            arr1.Add(new iBCombo(4, "BP"));
            arr1.Add(new iBCombo(5, "ODS Global"));
            arr1.Add(new iBCombo(6, "ODS Local"));
            arr1.Add(new iBCombo(7, "Environment"));

            iBActionData actdata1 = new iBActionData();
            actdata1.TypeCombo = arr1;
            actdata1.UpdateExpnReadOnly = false;
            actdata1.ConditionExpnReadOnly = false;
            actdata1.ActionID = (int)actionType.Update;
            ActionDataDictionary.Add((int)actionType.Update, actdata1);



            arr1 = new List<iBCombo>();
            arr1.Add(new iBCombo(1, "Flow"));
            arr1.Add(new iBCombo(2, "Context"));
            arr1.Add(new iBCombo(3, "Global"));
            arr1.Add(new iBCombo(4, "BP"));
            arr1.Add(new iBCombo(5, "ODS Global"));
            arr1.Add(new iBCombo(6, "ODS Local"));
            arr1.Add(new iBCombo(7, "Environment"));
            
            actdata1 = new iBActionData();
            actdata1.TypeCombo = arr1;
            actdata1.UpdateExpnReadOnly = true;
            actdata1.ConditionExpnReadOnly = false;

            actdata1.ActionID = (int)actionType.ClearValue;
            ActionDataDictionary.Add((int)actionType.ClearValue, actdata1);



            arr1 = new List<iBCombo>(); //Flow,Context,Global,BP 
            arr1.Add(new iBCombo(1, "Flow"));
            arr1.Add(new iBCombo(2, "Context"));
            arr1.Add(new iBCombo(3, "Global"));
            arr1.Add(new iBCombo(4, "BP"));

            actdata1 = new iBActionData();
            actdata1.TypeCombo = arr1;
            actdata1.UpdateExpnReadOnly = true;
            actdata1.ConditionExpnReadOnly = false;
            actdata1.ActionID = (int)actionType.Reset;
            ActionDataDictionary.Add((int)actionType.Reset, actdata1);

            arr1 = new List<iBCombo>(); //ODS Global //ODS Local 
            arr1.Add(new iBCombo(5, "ODS Global"));
            arr1.Add(new iBCombo(6, "ODS Local"));

            actdata1 = new iBActionData();
            actdata1.TypeCombo = arr1;
            actdata1.UpdateExpnReadOnly = true;
            actdata1.ConditionExpnReadOnly = false;
            actdata1.ActionID = (int)actionType.Delete;
            ActionDataDictionary.Add((int)actionType.Delete, actdata1);


            arr1 = new List<iBCombo>(); //ODS Global //ODS Local 
            arr1.Add(new iBCombo(5, "ODS Global"));
            arr1.Add(new iBCombo(6, "ODS Local"));

            actdata1 = new iBActionData();
            actdata1.TypeCombo = arr1;
            actdata1.UpdateExpnReadOnly = true;
            actdata1.ConditionExpnReadOnly = false;
            actdata1.ActionID = (int)actionType.Insert;
            ActionDataDictionary.Add((int)actionType.Insert, actdata1);




        }
        /// <summary>
        /// Key 1 (static target) gets six data types; key 2 (dynamic target) gets the same six plus
        /// a seventh entry with value 7.
        /// </summary>
        public static void FillDataType()
        {
            // Cleared first for the same reason as ActionDataDictionary: Add throws on a key
            // already present.
            DataTypeDictionary.Clear();
            
             List<iBCombo> arr1 = new List<iBCombo>();


            arr1.Add(new iBCombo(1, "Alpha"));
            arr1.Add(new iBCombo(2, "Numeric"));
            arr1.Add(new iBCombo(3, "Logical"));
            arr1.Add(new iBCombo(4, "Date"));
            arr1.Add(new iBCombo(5, "Time"));
            arr1.Add(new iBCombo(6, "BLOB"));

            DataTypeDictionary.Add(1, arr1);   // static target 

            arr1 = new List<iBCombo>();


            arr1.Add(new iBCombo(1, "Alpha"));
            arr1.Add(new iBCombo(2, "Numeric"));
            arr1.Add(new iBCombo(3, "Logical"));
            arr1.Add(new iBCombo(4, "Date"));
            arr1.Add(new iBCombo(5, "Time"));
            arr1.Add(new iBCombo(6, "BLOB"));
            arr1.Add(new iBCombo(7, "UDSSSS"));

            
            DataTypeDictionary.Add(2, arr1);   // dynamic target


        }
        /// <summary>
        /// Stores the check box state as the current row's dynamic flag, swaps the target cell's
        /// editor, then recomputes the data types offered in grid column 4, since getcombotype
        /// depends on the flag.
        /// </summary>
        private void DynamicCheckBox_CheckBoxChanged(object sender, RoutedEventArgs e)
        {
            bool temp = true;
            iBDataGridCheckBoxColumne cb = sender as iBDataGridCheckBoxColumne;
            // Row index of the check box, handed to ChangeComboBox below together with column
            // number 4.
            int i = cb.getCurrentIndex();
            // The row comes from the grid's CurrentItem, not from the sender, so the clicked row
            // must be the current one.
            DataGridRow dgr = GetDataGridRow();
         
            if (cb.IsChecked)
            {
                ((iBFlowDataServiceData)dgr.Item).isTargetDynamic = true;
            }
            else
            {
                ((iBFlowDataServiceData)dgr.Item).isTargetDynamic = false;
            }

            iBDataGridExpColumne ic;
            iBDataGridPickListColumne pl;

            // Swaps the target cell between a pick list for a static target and an expression
            // editor for a dynamic one, seeding either with the current target name so the text
            // carries over; a row with no target yet gives none.
            if (!((iBFlowDataServiceData)dgr.Item).isTargetDynamic)
            {
                pl = new iBDataGridPickListColumne();
                pl.MixData = ((iBFlowDataServiceData)dgr.Item).MixData;
                pl.Path = "MixData";
                ((iBFlowDataServiceData)dgr.Item).MIX.DataGridCell = pl;
            }
            else if (((iBFlowDataServiceData)dgr.Item).isTargetDynamic == temp)
            {
                ic = new iBDataGridExpColumne();
                ic.MixData = ((iBFlowDataServiceData)dgr.Item).MixData;
                ic.Path = "MixData";
                ((iBFlowDataServiceData)dgr.Item).MIX.DataGridCell = ic;
            }

            // Column 4 is the data-type column refilled below; the cast needs that column to be an
            // iBDataGridDropColumne.
            iBDataGridDropColumne combo3 = (iBDataGridDropColumne)cb.GridParent.Columns[4];



            List<iBCombo> arr1 = null;
            int action = ((iBFlowDataServiceData)dgr.Item).Action;
            int target = ((iBFlowDataServiceData)dgr.Item).TargetType;
            bool dyn = ((iBFlowDataServiceData)dgr.Item).isTargetDynamic;
            
            // Example: action Update, target Flow, flag just checked gives Dynamic, and the
            // dictionary list stored for that value is offered; unchecking gives Static.
            int cbstatic = getcombotype(action, target, dyn);

            if (cbstatic != 0)
            { 
                // On a miss TryGetValue sets arr1 to null, and null is what ChangeComboBox then
                // receives.
                DataTypeDictionary.TryGetValue(cbstatic, out arr1);
                    

             }

            combo3.ChangeComboBox(arr1, "Displayvalue", "DataType", 4, i);
           
        }
        private void FlowDataService_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
           
        }

        private void FlowDataService_Unloaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Handles a new action in a row. It looks up the action's entry and resets the row's
        /// target, data type and all three expressions to defaults. It then refills the target
        /// combo with the allowed targets, shows the update expression for Update alone, and
        /// refills the data-type combo last.
        /// </summary>
        private void Action_Changed(object sender, SelectionChangedEventArgs e)
        {
            iBDataGridDropColumne cb = sender as iBDataGridDropColumne;

            // Reads the first added item, so the handler expects a selection to have been made
            // rather than cleared.
            int actionvalue = ((iBCombo)e.AddedItems[0]).Itemvalue;
         
            ActionDataDictionary.TryGetValue(actionvalue, out actdata);

            int i = cb.getCurrentIndex();
            DataGridRow dgr = GetDataGridRow();

            // The default target must be one the action allows: Insert and Delete offer the ODS
            // targets alone, so they start at ODS Global, while every other action starts at Flow.
            switch (actionvalue)
            {
                case (int)actionType.Insert :
                    ((iBFlowDataServiceData)dgr.Item).TargetType = (int)dataGridKeyCol.ODSGlobal;
                    break;
                case (int)actionType.Delete :
                    ((iBFlowDataServiceData)dgr.Item).TargetType = (int)dataGridKeyCol.ODSGlobal;
                    break;
                default :
                    ((iBFlowDataServiceData)dgr.Item).TargetType = (int)targetType.Flow;
                    break;
            }
            
            ((iBFlowDataServiceData)dgr.Item).Action = actionvalue;
            ((iBFlowDataServiceData)dgr.Item).DataType = (int)dataType.AlphaVal;
            ((iBFlowDataServiceData)dgr.Item).IndexExpressionValue = "";
            ((iBFlowDataServiceData)dgr.Item).UpdateExpressionValue = "";
            ((iBFlowDataServiceData)dgr.Item).ConditionExpressionValue = "";
            // Passes this action's allowed target list, with Flow as the value argument, to refill
            // the TargetType combo for row i.
            cb.ChangeComboBox(actdata.TypeCombo, "Displayvalue", "TargetType", (int)targetType.Flow, i);

            // Matches FillActionData, where Update is the action whose update expression is not
            // read-only.
            if(actionvalue == (int)actionType.Update)
                ((iBFlowDataServiceData)dgr.Item).UpdateExpVisibility = "Visible"; 
            else
                ((iBFlowDataServiceData)dgr.Item).UpdateExpVisibility = "Hidden"; 


            // Action and TargetType were stored on the row above, so getcombotype reads the new
            // values; e.g. Insert with its default ODS Global target gives Static.
            List<iBCombo> arr1 = null;
            int action = ((iBFlowDataServiceData)dgr.Item).Action;
            int target = ((iBFlowDataServiceData)dgr.Item).TargetType;
            bool dyn = ((iBFlowDataServiceData)dgr.Item).isTargetDynamic;

            int cbstatic = getcombotype(action, target, dyn);

            if (cbstatic != 0)
            {
                DataTypeDictionary.TryGetValue(cbstatic, out arr1);


            }

            cb.ChangeComboBox(arr1, "Displayvalue", "DataType", 4, i);
        }

        /// <summary>
        /// Stores the chosen data type on the current row; CellButton_Click later reads it to set
        /// the expected type of the target pick list or expression.
        /// </summary>
        private void DataType_Changed(object sender, SelectionChangedEventArgs e)
        {
            iBDataGridDropColumne cb = sender as iBDataGridDropColumne;
            int datatypevalue = ((iBCombo)e.AddedItems[0]).Itemvalue;
            int i = cb.getCurrentIndex();
            DataGridRow dgr = GetDataGridRow();

            ((iBFlowDataServiceData)dgr.Item).DataType = datatypevalue;


        }
        /// <summary>
        /// Chooses which data-type list applies. The result starts as Static and becomes Dynamic
        /// when the target is flagged dynamic and the action is Reset, or is Update or Clear with a
        /// target other than ODS Global or ODS Local. Delete and Insert always give Static.
        /// Example: Update, Flow, dynamic gives Dynamic; Update, ODS Global, dynamic gives Static.
        /// </summary>
        public static int getcombotype(int action, int target, bool isdyn) 
        {
            int cbstatic = (int)staticORdyn.Static;
            switch (action)
            {
                case (int)actionType.Update :
                    if (target == (int)dataGridKeyCol.ODSGlobal || target == (int)dataGridKeyCol.ODSLocal)
                    {
                        cbstatic = (int)staticORdyn.Static;
                    }
                    else
                    {
                        if (isdyn)
                            cbstatic = (int)staticORdyn.Dynamic;
                    }
                    break;
                case (int)actionType.ClearValue :
                    if (target == (int)dataGridKeyCol.ODSGlobal || target == (int)dataGridKeyCol.ODSLocal)
                    {
                        cbstatic = (int)staticORdyn.Static;
                    }
                    else
                    {
                        if (isdyn)
                            cbstatic = (int)staticORdyn.Dynamic;
                    }
                       
                    break;
                case (int)actionType.Reset :
                    if (isdyn)
                        cbstatic = (int)staticORdyn.Dynamic;
                    break;
                case (int)actionType.Insert :
                    if ( target == (int)dataGridKeyCol.ODSGlobal || target == (int)dataGridKeyCol.ODSLocal)
                        cbstatic = (int)staticORdyn.Static;
                    break;
        } 
            return cbstatic; 
        }
        /// <summary>
        /// Clears all three expressions written for the old target, stores the new target, then
        /// refills the data-type combo for the row's action and new target.
        /// </summary>
        private void TargetTypeCombo_Changed(object sender, SelectionChangedEventArgs e)
        {
            iBDataGridDropColumne cb = sender as iBDataGridDropColumne;
            int targettypevalue = ((iBCombo)e.AddedItems[0]).Itemvalue;
            int i = cb.getCurrentIndex();
            DataGridRow dgr = GetDataGridRow();
            ((iBFlowDataServiceData)dgr.Item).IndexExpressionValue = "";
            ((iBFlowDataServiceData)dgr.Item).UpdateExpressionValue = "";
            ((iBFlowDataServiceData)dgr.Item).ConditionExpressionValue = "";

            List<iBCombo> arr1 = null;
            ((iBFlowDataServiceData)dgr.Item).TargetType = targettypevalue;
            int action = ((iBFlowDataServiceData)dgr.Item).Action;
            bool dyn = ((iBFlowDataServiceData)dgr.Item).isTargetDynamic;

            // Uses the new target value directly; it equals what was just stored on the row.
            int cbstatic = getcombotype(action, targettypevalue, dyn);

            if (cbstatic != 0)
            {
                DataTypeDictionary.TryGetValue(cbstatic, out arr1);
            }

            cb.ChangeComboBox(arr1, "Displayvalue", "DataType", 4, i);
        }

        #endregion

        #region Private Functions
        
        /// <summary>
        /// Returns the row container of the grid's current item; each handler here casts its Item
        /// to iBFlowDataServiceData, so the current item must be such a row with a generated
        /// container.
        /// </summary>
        private DataGridRow GetDataGridRow()
        {
            DataGridRow dgr = (DataGridRow)(iBDataGrid.dataGrid1.ItemContainerGenerator.ContainerFromItem(iBDataGrid.dataGrid1.CurrentItem));
            return dgr;
        }

        private void Dc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            System.Windows.MessageBox.Show("Dc_SelectionChanged");
            DataGridRow dgr = GetDataGridRow();
        }

        /// <summary>
        /// Values 1 to 5 name the actions in the order Update, Clear, Reset, Delete, Insert;
        /// CreateDefaultFlowData's Action of 1 is the first.
        /// </summary>
        private void FillActionTypeCombo()
        {

            ActionTypeComboList.Clear();
            
            ActionTypeComboList.Add(new iBCombo(1, "Update"));
            ActionTypeComboList.Add(new iBCombo(2, "Clear"));
            ActionTypeComboList.Add(new iBCombo(3, "Reset"));
            ActionTypeComboList.Add(new iBCombo(4, "Delete"));
            ActionTypeComboList.Add(new iBCombo(5, "Insert"));

        }

        /// <summary>
        /// Same targets as the full list in FillActionData, without Environment (7).
        /// </summary>
        private void FillTargetTypeCombo()
        {
            TargetTypeComobList.Clear();

            TargetTypeComobList.Add(new iBCombo(1, "Flow"));
            TargetTypeComobList.Add(new iBCombo(2, "Context"));
            TargetTypeComobList.Add(new iBCombo(3, "Global"));
            TargetTypeComobList.Add(new iBCombo(4, "BP"));
            TargetTypeComobList.Add(new iBCombo(5, "ODS Global"));
            TargetTypeComobList.Add(new iBCombo(6, "ODS Local"));

        }

        /// <summary>
        /// Same six entries as DataTypeDictionary's key-1 list, put into the shared
        /// DataTypeComboList.
        /// </summary>
        private void FillDataTypeCombo()
        {
            DataTypeComboList.Clear();

            DataTypeComboList.Add(new iBCombo(1, "Alpha"));
            DataTypeComboList.Add(new iBCombo(2, "Numeric"));
            DataTypeComboList.Add(new iBCombo(3, "Logical"));
            DataTypeComboList.Add(new iBCombo(4, "Date"));
            DataTypeComboList.Add(new iBCombo(5, "Time"));
            DataTypeComboList.Add(new iBCombo(6, "BLOB"));

        }

        #endregion

        private void DataType_OnFocus(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Any property change on a subscribed row marks the screen as having unsaved edits.
        /// </summary>
        private void flowdata_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsDirty = true;
        }
        
        #region Private Methods

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Save();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Cancel();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Writes the edited flowData, rows included, back into the ServiceData XML node it was
        /// read from.
        /// </summary>
        public override void SaveChanges()
        {
            iBUtility.ToXml(flowData, ServiceData);
            
        }
        #endregion

        private void updateXML()
        {
            ServiceData.SelectSingleNode("/delay/IntervalExp/ExpressionVal");

        }

        private void New_Click(object sender, RoutedEventArgs e)
        {
            iBDataGrid.AddNewRow();
        }

        /// <summary>
        /// Adds a row built by CreateDefaultFlowData. If nothing was bound on load, it first
        /// creates an empty flowData, binds its row list and hooks CurrentChanged, as the Loaded
        /// handler does for loaded rows.
        /// </summary>
        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            iBFlowDataServiceData FlowDefaultData = CreateDefaultFlowData();
            if (MasterView != null)
            {
                MasterView.AddNewItem(FlowDefaultData);
            }
            else
            {
                flowData = new iBFlowData();
                flowData.Rows = new List<iBFlowDataServiceData>();
                MasterViewSource.Source = flowData.Rows;
                MasterView = (ListCollectionView)MasterViewSource.View;
                MasterView.CurrentChanged += new EventHandler(MasterView_CurrentChanged);
                MasterView.AddNewItem(FlowDefaultData);
            }
            // AddNewItem leaves the view in a pending add; CommitNew ends it so the row becomes an
            // ordinary item.
            MasterView.CommitNew();
        }

        /// <summary>
        /// A "..." in a row: a fixed target picks a variable and stores its name; an expression cell
        /// (Index, Update, Condition or a dynamic target) opens the expression editor on the row's
        /// text and stores what it returns. Both reach the flow's data through the step.
        /// </summary>
        private void CellButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicks arrive bubbled from any button in the grid, so the original source is used,
            // and the loop climbs the visual tree to find the cell holding the button.
            Button button = e.OriginalSource as Button;
            iBFlowDataServiceData row = button == null ? null : button.DataContext as iBFlowDataServiceData;
            DependencyObject cell = button;
            while (cell != null && !(cell is DataGridCell))
                cell = System.Windows.Media.VisualTreeHelper.GetParent(cell);
            // Buttons not bound to a row, or not inside a cell, are ignored.
            if (row == null || cell == null)
                return;
            // Relies on the cell template putting the button in a Grid whose first child is the
            // shown TextBlock and whose second may be the edit TextBox.
            Grid cellGrid = (Grid)button.Parent;
            TextBlock shownText = (TextBlock)cellGrid.Children[0];
            DataGridColumn column = ((DataGridCell)cell).Column;
            // A fixed (non-dynamic) target in the MIX column takes a variable name instead of an
            // expression.
            if (column is DataGridMIXColumne && !row.isTargetDynamic)
            {
                // Lists all variables except system ones, passing the row's data type as converted
                // by getDataTypeChar.
                Controls.PickList pickList = new Controls.PickList(typeof(DataProviders.VariableListDataProvider), null, row.MixData, PickListFilter.ALLVariables | PickListFilter.ExcludeSystemVariables, iBFlowDataServiceData.getDataTypeChar(row.DataType), StepReference, Interfaces.ButtonDirection.False, false);
                pickList.PickerButton_Click(sender, e);
                // If nothing is picked, SelectedObject is not a RepositoryBaseItem and the row is
                // left unchanged.
                if (pickList.SelectedObject is Repositories.RepositoryBaseItem picked)
                {
                    row.MixData = picked.Name;
                    shownText.Text = picked.Name;
                    IsDirty = true;
                }
                return;
            }
            // The types are those the row's setters give: Index and Condition Numeric, Update Alpha.
            string path = column is iBDataGridExpColumne expColumn ? expColumn.Path : "MixData";
            string before = (string)iBDataGrid.getValue(row, path);
            iBExpression edited = new iBExpression() { ExpressionVal = before,
                ExpectedType = path == "MixData" ? iBFlowDataServiceData.getDataTypeChar(row.DataType) : path == "UpdateExpressionValue" ? MagicType.Alpha : MagicType.Numeric };
            // Lets the editor resolve names through the flow editor pane's data provider, so
            // StepReference and its FlowRef must be set.
            edited.getDataProvider += new iBExpression.getOBJDataProvider(StepReference.FlowRef.FlowEditorPane.GetDataProvider);
            new Controls.Expression() { SelectedExpression = edited }.ExpButton_Click(sender, e);
            // Unchanged text writes nothing back and leaves IsDirty as it was.
            if (edited.ExpressionVal != before)
            {
                iBDataGrid.setValue(row, path, edited.ExpressionVal);
                shownText.Text = edited.ExpressionVal;
                // A cell being edited commits its box's text, so the box gets the new text too.
                if (cellGrid.Children[1] is TextBox editBox)
                    editBox.Text = edited.ExpressionVal;
                IsDirty = true;
            }
        }

         /// <summary>
         /// Moving the current item also marks the screen dirty, even when no value changed.
         /// </summary>
         private void MasterView_CurrentChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }
         /// <summary>
         /// Action 1 and TargetType 1 are the first entries of the action and target lists (Update,
         /// Flow); each expression object, the target's name expression included, is created with
         /// empty text, so none of them is null.
         /// </summary>
         public iBFlowDataServiceData CreateDefaultFlowData( )
        {
            iBFlowDataServiceData FlowDefaultData = new iBFlowDataServiceData();
            FlowDefaultData.Action = 1;
            FlowDefaultData.TargetType = 1;

            iBTargetInfo TargetInfo = new iBTargetInfo();
            iBExpression Exp = new iBExpression
            {
                ExpressionVal = ""
            };
            TargetInfo.NameExp = Exp;
            FlowDefaultData.TargetInfo = TargetInfo;
            iBExpression IndexExpression = new iBExpression();
            IndexExpression.ExpressionVal = "";
            FlowDefaultData.IndexExpression = IndexExpression;
            iBExpression UpdateExpression = new iBExpression();
            UpdateExpression.ExpressionVal = "";
            FlowDefaultData.UpdateExpression = UpdateExpression;
            iBExpression ConditionExpression = new iBExpression();
            ConditionExpression.ExpressionVal = "";
            FlowDefaultData.ConditionExpression = ConditionExpression;
            return FlowDefaultData;
        }
       
    }
}
