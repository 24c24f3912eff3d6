/*
 * Shows the refresh-conversions step as an editable grid of conversion tables. On Loaded, the
 * step's ServiceData XML is read into an iBRefConvData. Each row gets the step reference, the
 * three template columns are built, and the grid is bound to a ListCollectionView over the row
 * list. Row property changes, currency changes, adds, deletes and picks all set IsDirty.
 * SaveChanges writes the same iBRefConvData object back to ServiceData as XML.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.ComponentModel;
using System.Reflection;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Resources;
using TorriMex.Common.Controls;
using TorriMex.iBolt.Component;

namespace TorriMex.iBolt.Services
{
    /// <summary>
    /// Interaction logic for RefreshConversionsService.xaml
    /// </summary>	
    public partial class iBRefreshConversionsService : TorriMex.iBolt.Classes.iBService
    {
        /// <summary>
        /// The model the grid edits; the view wraps its Rows list directly, so adds and deletes
        /// through MasterView change what SaveChanges serializes.
        /// </summary>
        private iBRefConvData refConvData;
        private CollectionViewSource MasterViewSource;
        public ListCollectionView MasterView;
        /// <summary>
        /// WPF runs a Loaded handler in the order it was added, so the anonymous handler runs after
        /// RefreshConversionsService_Loaded has built the columns. It then replaces the table
        /// column's fixed width of 150 with a star width that fills the remaining space.
        /// </summary>
        public iBRefreshConversionsService()
        {
            _screenTitle = "Refresh Conversion Service";
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(RefreshConversionsService_Loaded);
            this.Unloaded += new RoutedEventHandler(RefreshConversionsService_Unloaded);
            this.Loaded += delegate
            {
                dg.Columns[0].Width = new DataGridLength(1.0, DataGridLengthUnitType.Star);
            };
        }

        #region Event Handlers

        /// <summary>
        /// Used for rows added by the user; rows read from XML are hooked up in
        /// addNotifyChangedEvents instead.
        /// </summary>
        private void addPropertyChangeEvent(iBRefreshConversionsServiceData item)
        {
            item.PropertyChanged += new PropertyChangedEventHandler(refConvData_PropertyChanged);
        }
        
        /// <summary>
        /// Also called directly after add, delete and pick, so those actions mark the step dirty
        /// even when the current row does not move.
        /// </summary>
        void MasterView_CurrentChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }
        
        void RefreshConversionsService_Loaded(object sender, RoutedEventArgs e)
        {
            MasterViewSource = (CollectionViewSource)this.FindResource("MasterViewSource");
            refConvData = iBUtility.FromXml<iBRefConvData>(this.ServiceData, false);

            if (refConvData.Rows != null)
            {
                foreach (iBRefreshConversionsServiceData item in refConvData.Rows)
                {
                    // Rows come from XML without a step reference, and their derived getters need
                    // it to reach the converter repository, so it is set before the grid binds.
                    item.StepRef = this.StepReference;
                }
            }

            // The columns are made again on each Loaded, so those of an earlier one are removed.
            dg.Columns.Clear();
            // Table column
            DataGridTemplateColumn tableColumn = new DataGridTemplateColumn();
            // The same selector serves display and editing, so a cell looks the same in both
            // modes.
            tableColumn.CellEditingTemplateSelector = new BaseDataTemplateSelector(new TableNameResourceNameProvider(), dg, true);
            tableColumn.CellTemplateSelector = tableColumn.CellEditingTemplateSelector;
            tableColumn.Header = "Conversion Table Name";
            tableColumn.IsReadOnly = true;
            tableColumn.Width = 150;
            dg.Columns.Add(tableColumn);
            // Scope column
            DataGridTemplateColumn scopeColumn = new DataGridTemplateColumn();
            scopeColumn.CellEditingTemplateSelector = new BaseDataTemplateSelector(new ScopeResourceNameProvider(), dg, true);
            scopeColumn.CellTemplateSelector = scopeColumn.CellEditingTemplateSelector;
            scopeColumn.Header = "Scope";
            scopeColumn.Width = 75;
            dg.Columns.Add(scopeColumn);
            // File name column
            DataGridTemplateColumn fileNameColumn = new DataGridTemplateColumn();
            fileNameColumn.CellEditingTemplateSelector = new BaseDataTemplateSelector(new FileNameResourceNameProvider(), dg, true);
            fileNameColumn.CellTemplateSelector = fileNameColumn.CellEditingTemplateSelector;
            fileNameColumn.Header = "File Name";
            fileNameColumn.IsReadOnly = false;
            fileNameColumn.Width = 400;
            dg.Columns.Add(fileNameColumn);

            // An empty list lets Add work on a step that had no rows and makes SaveChanges write
            // an empty row list.
            if (refConvData.Rows == null)
            {
                refConvData.Rows = new List<iBRefreshConversionsServiceData>();               
            }

            MasterViewSource.Source = refConvData.Rows;
            
            MasterView = MasterViewSource.View as ListCollectionView;
            this.MasterView.CurrentChanged += new EventHandler(MasterView_CurrentChanged);
            // The grid binds to the view, not the list, so the add, commit and remove calls below
            // keep the grid and the list in step.
            dg.ItemsSource = MasterView;
      
            // Called after binding; it sees only the rows read from XML, because rows added later
            // subscribe in AddBtn_Click.
            addNotifyChangedEvents();        
        }

        private void addNotifyChangedEvents()
        {
            // Guards a null list, although Loaded has already replaced null with an empty list
            // before calling this.
            if ((refConvData.Rows != null) && (refConvData.Rows.Count > 0))
            {
                foreach (iBRefreshConversionsServiceData item in refConvData.Rows)
                {
                    item.PropertyChanged += new PropertyChangedEventHandler(refConvData_PropertyChanged);
                }
            }
        }

        private void RefreshConversionsService_Closing(object sender, CancelEventArgs e)
        {

        }

        private void RefreshConversionsService_Unloaded(object sender, RoutedEventArgs e)
        {
            // Nothing for now.
        }

        private void refConvData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsDirty = true;
        }
        #endregion
        #region Event Handlers

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Save();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// Writes the whole model back into ServiceData; only ID, ConvFileGUID and ConvFileExp of
        /// each row reach the XML.
        /// </summary>
        public override void SaveChanges()
        {
            iBUtility.ToXml(refConvData, ServiceData);
        }

        private void fx_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("TBD");
        }

        private void pk_Click(object sender, RoutedEventArgs e)
        {
            // Uses the row that is current in the view.
            iBRefreshConversionsServiceData temp = MasterView.CurrentItem as iBRefreshConversionsServiceData;

            object actualValue = temp.TableName.ToString();
            PropertyInfo[] properties = temp.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                if (property.Name == "TableName")
                {
                    iBScreenBuilderPickListAttribute pickAttr = Attribute.GetCustomAttribute(property, typeof(iBScreenBuilderPickListAttribute)) as iBScreenBuilderPickListAttribute;
                    // For the TableName property, the step is marked dirty and the view is
                    // refreshed, so the derived Scope and File Name cells re-read the repository.
                    MasterView_CurrentChanged(sender, e);
                    MasterView.Refresh();
                }
            }
            
        }

        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            // StepRef is set before the row enters the view, so its derived cells can resolve as
            // soon as they are drawn.
            iBRefreshConversionsServiceData newConvItem = new iBRefreshConversionsServiceData();
            newConvItem.StepRef = this.StepReference;
            addPropertyChangeEvent(newConvItem);
            this.MasterView.AddNewItem(newConvItem);
            // CommitNew ends the add transaction started by AddNewItem, so the row is kept in the
            // list instead of being pending.
            this.MasterView.CommitNew();
            MasterView_CurrentChanged(sender, e);
        }

        private void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // A position of -1 means no row is current, so nothing is deleted and no prompt is
            // shown.
            if (MasterView.CurrentPosition > -1)
            {
                iBMessageBoxResult result = iBMessageBox.ConfirmMessageOKCancel(iBResource.ConfirmDeleteApplication);
                if (result == iBMessageBoxResult.OK)
                {
                    MasterView.RemoveAt(MasterView.CurrentPosition);
                    MasterView_CurrentChanged(sender, e);
                }
            }
        }

        #endregion
    }
}
