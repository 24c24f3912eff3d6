/*
 * Provides a WPF grid dialog for editing the argument rows of a flow invocation. The constructor
 * takes the iBinvokeFlowArgsData to edit. On load, the control adds destination, direction, source
 * and source-expression columns and binds the grid, through a ListCollectionView, to that object's
 * own Rows list (creating it when missing), so adding and deleting rows changes that list
 * directly. Cell buttons go through EditRowExpression, which edits a copy of the chosen expression
 * and puts it into the row only if its text changed. Row property changes, current-row changes,
 * additions and deletions set IsDirty, which Save clears, and ShowConfiguration shows the control
 * in a DialogWindow with OK and Cancel buttons.
 */
using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;
using System.Collections.Generic;
using System;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using TorriMex.iBolt.Component;
using TorriMex.Common.Controls;
using System.Windows.Data;
using System.Windows.Interop;

namespace TorriMex.iBolt.Services
{
    /// <summary>
    /// Interaction logic for iBInvokeFlowArguments.xaml
    /// </summary>
    public partial class iBInvokeFlowArguments : UserControl, IiBGeneric, IDialogContentProvider
    {
        /// <summary>
        /// Filled by ShowConfiguration; ButtonsData returns null before that call.
        /// </summary>
        public List<DialogButtonData> buttonsData;
        private bool isDirty;
        private iBinvokeFlowArgsData refArgData;        
        /// <summary>
        /// The XAML resource MasterViewSource is looked up on load, and MasterView is its view, so
        /// both stay null until the control has loaded.
        /// </summary>
        private System.Windows.Data.CollectionViewSource MasterViewSource;
        public System.Windows.Data.ListCollectionView MasterView;
        /// <summary>
        /// Set by any row change, current-row change, add or delete; cleared only by Save.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                isDirty = value;
            }
        }
        public event SaveData onSave;
        public event CancelData onCancel;
        /// <summary>
        /// The flow's data, from the screen that opens the grid; the rows' expressions take it from here.
        /// </summary>
        public event iBExpression.getOBJDataProvider getDataProvider;
        /// <summary>
        /// Only stores the data. Columns and binding wait for Loaded, which needs the XAML
        /// resources.
        /// </summary>
        public iBInvokeFlowArguments(iBinvokeFlowArgsData data)
        {
            refArgData = data;
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(iBInvokeFlowArguments_Loaded);
            this.Unloaded += new RoutedEventHandler(iBInvokeFlowArguments_Unloaded);
            // Subscribed after iBInvokeFlowArguments_Loaded, so WPF runs it second, once the
            // columns have been added. The first column then takes whatever width the others
            // leave.
            this.Loaded +=
                (s, e) =>
                   ((System.Windows.Controls.DataGrid)dg).Columns[0].Width = new DataGridLength(1, DataGridLengthUnitType.Star)
                ;
        }

        /// <summary>
        /// Hooks rows added through AddBtn_Click; rows present at load are hooked in
        /// addNotifyChangedEvents.
        /// </summary>
        private void addPropertyChangeEvent(iBInvokeFlowArg item)
        {
            item.PropertyChanged += new PropertyChangedEventHandler(refConvData_PropertyChanged);
        }

        private void OpenExpressionEditor_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EditRowExpression(sender, e, false);
        }

        private void OpenPickListEditor_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EditRowExpression(sender, e, true);
        }

        /// <summary>
        /// A cell's "..." picks a variable, its fx opens the expression editor, on the row's
        /// destination (the button's parameter "Destination") or its source. A changed result
        /// replaces the row's expression, which refreshes its column and marks the grid dirty.
        /// </summary>
        private void EditRowExpression(object sender, ExecutedRoutedEventArgs e, bool pick)
        {
            // Buttons inside a cell inherit the row as DataContext; a click from anything else is
            // ignored.
            iBInvokeFlowArg row = ((FrameworkElement)e.OriginalSource).DataContext as iBInvokeFlowArg;
            if (row == null)
                return;
            bool destination = "Destination".Equals(e.Parameter);
            iBExpression current = destination ? row.DestinationExp : row.SourceExp;
            // before keeps the old text for comparison. The row's own expression is never handed
            // to the editor, so closing it without a change leaves the row untouched.
            string before = current == null ? null : current.ExpressionVal;
            // Typed and directed as the row's DestinationExpression and SourceExpression setters do.
            iBExpression edited = new iBExpression() { ExpressionVal = before, ExpectedType = MagicType.Alpha, Direction = destination ? "O" : "I" };
            // Gives the copy the same route to the flow's data as the grid's rows. The pick list
            // reads its DataProvider for the step reference.
            edited.getDataProvider += getDataProvider;
            if (pick)
                new Controls.PickList(typeof(DataProviders.VariableListDataProvider), null, null, PickListFilter.ALLVariables | PickListFilter.ExcludeSystemVariables, MagicType.Alpha,
                    edited.DataProvider.StepReference, ButtonDirection.False, false) { SelectedExpression = edited }.PickerButton_Click(sender, e);
            else
                new Controls.Expression() { SelectedExpression = edited }.ExpButton_Click(sender, e);
            // Strings compare by value: with before "A", an editor left at "A" returns here, while
            // one set to "B" replaces the row's expression through its property setter.
            if (edited.ExpressionVal == before)
                return;
            if (destination)
                row.DestinationExp = edited;
            else
                row.SourceExp = edited;
        }

        /// <summary>
        /// Also called directly after add and delete, so those edits mark the grid dirty even when
        /// the current row does not move.
        /// </summary>
        private void MasterView_CurrentChanged(object sender, EventArgs e)
        {
                IsDirty = true;
        }

        private void iBInvokeFlowArguments_Loaded(object sender, RoutedEventArgs e)
        {
            // FindResource throws if the resource is not defined in the XAML.
            MasterViewSource = (System.Windows.Data.CollectionViewSource)this.FindResource("MasterViewSource");

            DataGridTemplateColumn col = new DataGridTemplateColumn();
            // The editing and display templates are one, so a cell shows the same button (and
            // here the destination's text) whether or not it is in edit mode.
            col.CellEditingTemplate = (DataTemplate)this.FindResource("DestinationPL");
            col.CellTemplate = col.CellEditingTemplate;
            col.Header = "Destination Variable";
            dg.Columns.Add(col);

            // The combo writes the chosen item's Selected value into the row's Direction and shows
            // its Display text.
            DataGridComboBoxColumn cmb = new DataGridComboBoxColumn();
            cmb.Header = "In/Out";
            cmb.ItemsSource = new iBDirectionComboList();
            cmb.SelectedValuePath = "Selected";
            cmb.DisplayMemberPath = "Display";
            Binding c1 = new Binding("Direction");
            cmb.SelectedValueBinding = c1;
            dg.Columns.Add(cmb);

            // Both source columns choose a template per cell through BaseDataTemplateSelector.
            // Their providers name PL and EA for every row, and editing and display share one
            // selector.
            DataGridTemplateColumn col1 = new DataGridTemplateColumn();
            col1.CellEditingTemplateSelector =
                new BaseDataTemplateSelector(new PickListResourceNameProvider()
                                , dg
                                , true);
            col1.CellTemplateSelector = col1.CellEditingTemplateSelector;
            col1.Header = "Source Variable";
            dg.Columns.Add(col1);

            DataGridTemplateColumn col2 = new DataGridTemplateColumn();
            col2.CellEditingTemplateSelector =
                new BaseDataTemplateSelector(new ExpressionResourceNameProvider()
                                , dg
                                , true);
            col2.CellTemplateSelector = col2.CellEditingTemplateSelector;
            col2.Header = "Source Variable Expression";
            dg.Columns.Add(col2);


            // A missing object or list is replaced by an empty one so the view always has a
            // source. When only Rows was missing, the new list is stored on the caller's object.
            if (refArgData == null)
                refArgData = new iBinvokeFlowArgsData();

            if (refArgData.Rows == null)
            {
                refArgData.Rows = new List<iBInvokeFlowArg>();
            }

            // The view wraps the very list the rows live in, so AddNewItem, CommitNew and RemoveAt
            // below change refArgData.Rows itself.
            MasterViewSource.Source = refArgData.Rows;
            MasterView = (System.Windows.Data.ListCollectionView)MasterViewSource.View;
            MasterView.CurrentChanged += new EventHandler(MasterView_CurrentChanged);

            #region Datagrid settings
            dg.CanUserResizeColumns = false;
            dg.ItemsSource = MasterView;
            #endregion

            addNotifyChangedEvents();
        }

        /// <summary>
        /// Hooks only the rows already present when the grid loads.
        /// </summary>
        private void addNotifyChangedEvents()
        {
            if (refArgData.Rows != null && refArgData.Rows.Count > 0)
            {
                foreach (var item in refArgData.Rows)
                {
                    item.PropertyChanged += new PropertyChangedEventHandler(refConvData_PropertyChanged);
                    // Rows read back reach the flow's data as the grid's new expressions do.
                    foreach (iBExpression exp in new[] { item.DestinationExp, item.SourceExp })
                        if (exp != null)
                            exp.getDataProvider += getDataProvider;
                }
            }
        }

        private void iBInvokeFlowArguments_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void iBInvokeFlowArguments_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        void refConvData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsDirty = true;
        }

        private void fx_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("TBD");
        }

        private void pk_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("TBD");
        }

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            // The row is hooked before it enters the view so its later edits set IsDirty.
            // AddNewItem followed by CommitNew appends it to the list.
            iBInvokeFlowArg per = new iBInvokeFlowArg();
            addPropertyChangeEvent(per);
            MasterView.AddNewItem(per);
            MasterView.CommitNew();
            MasterView_CurrentChanged(sender, e);
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // CurrentPosition is -1 when no row is current, and then Delete does nothing.
            if (MasterView.CurrentPosition > -1)
            {
                // Asks for confirmation with the iBResource.ConfirmDeleteApplication text; only OK
                // removes the row.
                iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel(TorriMex.iBolt.Resources.iBResource.ConfirmDeleteApplication);
                if (result == iBMessageBoxResult.OK)
                {
                    MasterView.RemoveAt(MasterView.CurrentPosition);
                    MasterView_CurrentChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// The interface members this control does not serve throw NotSupportedException.
        /// </summary>
        public List<Utils.iBUtilsData> MoveToData
        {
            get
            {
                throw new System.NotSupportedException();
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        public void ShowConfiguration()
        {
            // Rebuilt on each call. The buttons carry AcceptCommand and CancelCommand, which
            // ExecuteCommand recognizes.
            buttonsData = new List<DialogButtonData>();
            buttonsData.Add(new DialogButtonData(1, DockSide.Bottom, "OK", Commands.AcceptCommand));
            buttonsData.Add(new DialogButtonData(2, DockSide.Bottom, "Cancel", Commands.CancelCommand));
            WindowInteropHelper helper = new WindowInteropHelper(new Window());
            DialogWindow window = new DialogWindow(this, helper.Handle, true);
            // A true result calls Save, which only clears IsDirty; the rows were already changed
            // in place.
            if ((bool)window.ShowDialog())
            {
                this.Save();
            }
            else
            {
                // Cancel does nothing to the rows, so edits made in the grid stay in the list.
                // onCancel then informs its subscriber.
                this.Cancel();
                onCancel();
                MessageBox.Show("Cancel");
            }
        }

        public void SetXMLData(object _dataXML, iBolt.Classes.iBStep _Obj)
        {
            throw new System.NotSupportedException();
        }

        public void Print()
        {
            throw new System.NotSupportedException();
        }

        public void Checker()
        {
            throw new System.NotSupportedException();
        }

        public void TextSearch()
        {
            throw new System.NotSupportedException();
        }

        public void CrossReference()
        {
            throw new System.NotSupportedException();
        }

        public void MoveTo(iBolt.test.NavigateArgs args)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Only the two dialog commands are recognized; any other command returns Invalid.
        /// </summary>
        public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            if (cmd == Commands.AcceptCommand)
            {
                return CommandResult.OK;
            }
            else if (cmd == Commands.CancelCommand)
            {
                return CommandResult.Cancel;
            }
            else
            {
                return CommandResult.Invalid;
            }
        }

        /// <summary>
        /// Every command is allowed at any time.
        /// </summary>
        public bool CanExecuteCommand(ICommand cmd)
        {
            return true;
        }

        public System.Windows.Controls.Control ContentPresenter
        {
            get
            {
                return this;
            }
        }

        public List<DialogButtonData> ButtonsData
        {
            get
            {
                return buttonsData;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        public System.Windows.Size PreferredSize
        {
            get
            {
                // Adds room around the control: a 600 by 400 control asks for 630 by 450.
                return new Size(this.Width + 30, this.Height + 50);
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        public string Title
        {
            get
            {
                return "this.screenTitle";
            }
        }

        public object Data
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand
        {
            get;
            set;
        }

        public void Save()
        {
            #region VS
            IsDirty = false;
            #endregion
        }

        public void Cancel()
        {
        }

        public virtual object LoadData()
        {
            return null;
        }

        public virtual void Validate()
        {
        }

        public string EADialog(iBExpression expression)
        {
            return null;
        }

        public string PickList(iBExpression expression)
        {
            return null;
        }
    }

    /// <summary>
    /// Gives the resource key EA for every item, whatever the row.
    /// </summary>
    class ExpressionResourceNameProvider : ITemplateResourceNameProvider
    {
        #region ITemplateResourceNameProvider Members

        public string GetTemplateResourceName(object item)
        {
            return "EA";
        }

        #endregion
    }

    /// <summary>
    /// Gives the resource key PL for every item, whatever the row.
    /// </summary>
    class PickListResourceNameProvider : ITemplateResourceNameProvider
    {
        #region ITemplateResourceNameProvider Members

        public string GetTemplateResourceName(object item)
        {
            return "PL";
        }

        #endregion
    }

    public class iBDirectionComboBox
    {
        private string display;
        private string selected;

        public string Display
        {
            get { return display; }
            set { display = value; }
        }

        public string Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public iBDirectionComboBox(string display, string selected)
        {
            Display = display;
            Selected = selected;
        }
    }

    /// <summary>
    /// Display text and stored value are equal, so a row's Direction holds exactly In, Out or
    /// In/Out.
    /// </summary>
    public class iBDirectionComboList : List<iBDirectionComboBox>
    {
        public iBDirectionComboList()
        {
            Add(new iBDirectionComboBox("In", "In"));
            Add(new iBDirectionComboBox("Out", "Out"));
            Add(new iBDirectionComboBox("In/Out", "In/Out"));
        }
    }
}
