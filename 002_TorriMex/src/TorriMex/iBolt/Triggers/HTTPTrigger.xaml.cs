/*
 * Hosts the WPF dialog content for configuring an HTTP trigger step. It reads a service definition
 * from the project's service file and lists that definition's operations in an endpoint combo box.
 * The chosen operation's arguments are bound to a grid, where each argument can be mapped to a
 * variable. Two models run side by side: httpServiceData holds the service definition, and
 * httpTriggerData holds the step's own settings, which are rebuilt from the definition whenever
 * the operation selection changes. SetXMLData must supply the data node and step before
 * ShowConfiguration loads everything and opens a modal DialogWindow. On OK the settings are
 * serialized into the data node and handed on through onSave.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.test;
using TorriMex.iBolt.Utility;
using System.ComponentModel;
using System.Windows.Markup;
using TorriMex.Common.Forms;
using System.Windows.Interop;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utils;
using TorriMex.iBolt.Controls;
using TorriMex.iBolt.Repositories;


using iBUtility = TorriMex.iBolt.Utility.iBUtility;

namespace TorriMex.iBolt.Triggers
{
    /// <summary>
    /// Interaction logic for HTTPTrigger.xaml
    /// </summary>
    public partial class HTTPTrigger : UserControl,IiBGeneric, IDialogContentProvider
    {
        /// <summary>
        /// Resource_Properties node with ID 3 from the service file; its ExpressionValueBlob child
        /// carries the Base64-encoded service definition.
        /// </summary>
        public System.Xml.XmlNode _serviceData;
        /// <summary>
        /// Deserialized service definition. Its operations feed the combo, and its argument
        /// MapVariable values are kept in step with picked mappings so a rebuilt operation keeps
        /// them.
        /// </summary>
        HTTPServiceTrigger httpServiceData;
        /// <summary>
        /// The step's own settings: operation, argument mappings and return value expression.
        /// ShowConfiguration replaces it when saved XML exists, and every combo selection replaces
        /// its Operation.
        /// </summary>
        iBHTTPTrigger httpTriggerData;

       
 /// <summary>
 /// Raised by the save handler only when the screen is dirty; a true return keeps the step's cloned
 /// configuration unchanged.
 /// </summary>
 public event DataChangedView OnStepDataChanged;

        /// <summary>
        /// Combo items built in the same order as httpServiceData.Operation, so a combo index is
        /// also an index into the service operations.
        /// </summary>
        List<iBHTTPServiceOperation> httpOperation;
        /// <summary>
        /// Argument list of the selected service operation; addNotifyChangedEvents only subscribes
        /// when this holds at least one entry.
        /// </summary>
        List<iBHTTPServiceArgument> _httpArgument;
        /// <summary>
        /// Combo index of the chosen operation, reused later to reach the matching service
        /// operation when a mapping is picked.
        /// </summary>
        int selectedOperation;

        /// <summary>
        /// Set by SetXMLData and used for the service file path, cloned configuration, picker
        /// context and saving.
        /// </summary>
        iBStep stepInfo;
        /// <summary>
        /// Data node that saved settings are read from in ShowConfiguration and written into by
        /// SaveChanges.
        /// </summary>
        private object _dataObject;

        

        #region IIBContent Members
        public object Data
        {
            get
            {
                return _dataObject;
            }
            set
            {
               _dataObject = value;
            }
        }

        /// <summary>
        /// Set by property-change handlers and picker actions; passed to onSave and checked by the
        /// save handler.
        /// </summary>
        private bool _isDirty;
        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        private iBStep _StepRef;
        /// <summary>
        /// Filled only when ShowConfiguration runs or OK is accepted; null before then.
        /// </summary>
        public iBStep StepReference
        {
            get { return _StepRef; }
        }
        public List<iBHTTPServiceArgument> httpServiceArgData
        {
            get
            {
                return _httpArgument;
            }
            set
            {
                _httpArgument = value;
            }
        }
       
        #endregion

        public HTTPTrigger()
        {
            InitializeComponent();
            httpTriggerData = new iBHTTPTrigger();
            AddButtonData();
        }

        /// <summary>
        /// The step argument is not stored; the step arrives later through SetXMLData.
        /// </summary>
        public HTTPTrigger(iBStep step)
        {
            InitializeComponent();
            httpTriggerData = new iBHTTPTrigger();
            AddButtonData();
        }

        /// <summary>
        /// Needs stepInfo set first. The service file must be read before the combo can be built
        /// from the parsed operations.
        /// </summary>
        public void LoadServiceData()
        {
            tempServiceFilePath = stepInfo.ProjectNode.ServiceFilePath;
            ReadServiceDetails(tempServiceFilePath);
            CreateEndPointCombo();
        }

        /// <summary>
        /// Runs only when dirty. With no OnStepDataChanged subscriber, bStopSave stays false, so
        /// the document is stored as the step's cloned configuration. The result is OK in every
        /// case.
        /// </summary>
        private SaveStatus iBHTTPTrigger_onSave(object _doc, bool isDirty)
        {
            SaveStatus result = SaveStatus.OK;
            bool bStopSave = false;
         if (_isDirty)
                {
                    if (OnStepDataChanged != null)
                         bStopSave = OnStepDataChanged();
                if (bStopSave == false)
                {
                    _isDirty = true;
                    stepInfo.ClonedConfigXML = _doc as XmlNode;
                }
                }
         return result;
        }

        /// <summary>
        /// OK and Cancel, both docked left in that order; their commands are the ones
        /// CanExecuteCommand enables and ExecuteCommand handles.
        /// </summary>
        public void AddButtonData()
        {
            buttonsData = new List<DialogButtonData>();

            // Ok button will be at the left side
            buttonsData.Add(new DialogButtonData((int)ButtonAccess.OK, DockSide.Left, "OK", Commands.AcceptCommand));

            buttonsData.Add(new DialogButtonData((int)ButtonAccess.Cancel, DockSide.Left, "Cancel", Commands.CancelCommand));
        }

        /// <summary>
        /// With XmlResolver set to null, external resources referenced by the file are not resolved
        /// during Load.
        /// </summary>
        private void ReadServiceDetails(string serviceFilePath)
        {
            XmlDocument _tempServiceFile = new XmlDocument();
            _tempServiceFile.XmlResolver = null;
            XmlNode tempProperty = null;
            string blobData = null;

            XmlNode serviceDataXML = null;

            _tempServiceFile.Load(serviceFilePath);

            /*** Service Data ***/
            _serviceData = _tempServiceFile.SelectSingleNode("/Resource_Settings/Resource_Element/Main_Resource_Defintion/Resource_Properties[ID=3]");
            // The blob is decoded in stages: inner XML as Base64, then text to an XmlNode, then
            // that node deserialized into an HTTPServiceTrigger by type name.
            tempProperty = _serviceData.SelectSingleNode("ExpressionValueBlob");
            blobData = iBUtility.Base64ToText(tempProperty.InnerXml);
            serviceDataXML = iBUtility.FromXmlString<XmlNode>(blobData);
            httpServiceData = (HTTPServiceTrigger)iBUtility.FromXml(serviceDataXML, true, "TorriMex.iBolt.Triggers.HTTPServiceTrigger");
        }

        /// <summary>
        /// Copies each operation's ID, name and argument list into a new item for the combo, then
        /// clears the selection.
        /// </summary>
        private void CreateEndPointCombo()
        {
            iBHTTPServiceOperation tempData = null;
            httpOperation = new List<iBHTTPServiceOperation>();
            tempData = new iBHTTPServiceOperation();
            foreach (iBHTTPServiceOperation operationData in httpServiceData.Operation)
            {
                tempData = new iBHTTPServiceOperation();
                tempData.OperationID = operationData.OperationID;
                tempData.OperationName = operationData.OperationName;
                tempData.ArgumentData = operationData.ArgumentData;
                httpOperation.Add(tempData);
            }

            cmbOperation.ItemsSource = httpOperation;
            if (cmbOperation.ItemsSource != null)
            {
                // Leaves no operation chosen, so nothing is rebuilt until the user picks one or
                // LoadData selects the saved one.
                cmbOperation.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Order matters. Saved mappings are pushed into the service definition before the saved
        /// OperationID is selected. If that selection raises cmbOperation_SelectionChanged, the
        /// operation is rebuilt from the service definition and still carries the saved mappings.
        /// </summary>
        public void LoadData()
        {
            if (httpTriggerData != null)
            {
                SetGridData();
                UpDateSetrviceData();
                cmbOperation.SelectedValue = httpTriggerData.Operation.OperationID;
                pkReturnValue.PART_TextBlock.Text = httpTriggerData.ReturnValueExp;
                mgArgumentGrid.Items.Refresh();
            }
        }

        /// <summary>
        /// For the service operation whose ID matches the saved one, copies each saved
        /// MappingVariable onto the service argument at the same index. For example, a saved
        /// mapping at index 1 lands on service argument 1. The saved list is expected to be at
        /// least as long as the service list.
        /// </summary>
        public void UpDateSetrviceData()
        {
            for (int i = 0; i < httpServiceData.Operation.Count; i++)
            {
                if (httpServiceData.Operation[i].OperationID == httpTriggerData.Operation.OperationID)
                {
                    for (int j = 0; j < httpServiceData.Operation[i].ArgumentData.Count; j++)
                    {
                        httpServiceData.Operation[i].ArgumentData[j].MapVariable = httpTriggerData.Operation.ArgumentData[j].MappingVariable;
                    }
                }
            }
        }

        /// <summary>
        /// Use the Input source of Grid
        /// </summary>
        public void SetGridData()
        {
            // Points the XAML MasterViewSource resource at the current argument list and rebinds
            // the grid. It is called again after every selection because that list is replaced.
            MasterViewSource = (CollectionViewSource)FindResource("MasterViewSource");
            MasterViewSource.Source = httpTriggerData.Operation.ArgumentData;
            MasterView = (ListCollectionView)MasterViewSource.View;
            mgArgumentGrid.ItemsSource = MasterView;
        }

        /// <summary>
        /// Relies on SetGridData having created MasterView; a change of the grid's current row then
        /// marks the screen dirty.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MasterView.CurrentChanged += new EventHandler(MasterView_CurrentChanged);
            addNotifyChangedEvents();
       }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            addNotifyChangedEvents();
        }

        /// <summary>
        /// While loading the Trigger UI select the cmbOperation
        /// It loads the Operation Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbOperation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Rebuilds the trigger's Operation from the service operation at the selected index,
            // copying every argument field. MapVariable becomes MappingVariable. So if Var1 is
            // picked for argument 0 of operation A, switching to B and back to A restores Var1.
            selectedOperation = cmbOperation.SelectedIndex;
            _httpArgument = httpServiceData.Operation[selectedOperation].ArgumentData;
            httpTriggerData.Operation = new iBHTTPOperation();
            httpTriggerData.Operation.OperationID = httpServiceData.Operation[selectedOperation].OperationID;
            httpTriggerData.Operation.OperationName = httpServiceData.Operation[selectedOperation].OperationName;
            httpTriggerData.Operation.ArgumentData = new List<iBHTTPArgument>();
            // Index of the argument just added, so each field copy targets that entry.
            int i=-1;
            foreach (iBHTTPServiceArgument serviceData in httpServiceData.Operation[selectedOperation].ArgumentData)
            {
                i++;
                httpTriggerData.Operation.ArgumentData.Add(new iBHTTPArgument());
                httpTriggerData.Operation.ArgumentData[i].ID = serviceData.ID;
                httpTriggerData.Operation.ArgumentData[i].DataType = serviceData.DataType;
                httpTriggerData.Operation.ArgumentData[i].DefaultValue = serviceData.DefaultValue;
                httpTriggerData.Operation.ArgumentData[i].Mandatory = serviceData.Mandatory;
                httpTriggerData.Operation.ArgumentData[i].Name = serviceData.Name;
                httpTriggerData.Operation.ArgumentData[i].Picture = serviceData.Picture;
                httpTriggerData.Operation.ArgumentData[i].MappingVariable = serviceData.MapVariable;
            }
                // The old argument list was replaced, so the grid must be rebound to the new one.
                SetGridData();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Pick List button click event for the Picktool
        /// Load the pickTool using the Variable Repository
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="data"></param>
        private void pkReturnValue_ButtonClicked(object sender, RoutedEventArgs e, object data)
        {
           // The reflection loop finds the ReturnValueExp property, so the body runs at most once.
           // It needs a selected endpoint and offers all non-system variables of BLOB type.
           PickList plc = null;
           System.Reflection.PropertyInfo[] pi;
           pi = httpTriggerData.GetType().GetProperties();
           iBHTTPServiceArgument tempserviceData = new iBHTTPServiceArgument();
           foreach (System.Reflection.PropertyInfo tempProperty in pi)
            {
                if (tempProperty.Name == "ReturnValueExp")
                {
                    if (cmbOperation.SelectedIndex == -1)
                    {
                        // Stops before a picker is built, leaving the return value as it was.
                        System.Windows.MessageBox.Show("Select an Endpoint name", "Error", System.Windows.MessageBoxButton.OK);
                        break;
                    }
                    if (mgArgumentGrid.SelectedIndex >= 0)
                        tempserviceData.DataTypeFormat(httpTriggerData.Operation.ArgumentData[mgArgumentGrid.SelectedIndex].DataType);
                    // Opens with the current expression preselected. Only a RepositoryBaseItem
                    // result is written back to the model and the text block.
                    plc = new PickList(typeof(TorriMex.iBolt.DataProviders.VariableListDataProvider), null, httpTriggerData.ReturnValueExp, PickListFilter.ALLVariables | PickListFilter.ExcludeSystemVariables, MagicType.BLOB, stepInfo, ButtonDirection.False, false);
                    plc.PickerButton_Click(sender, e);
                    // SelectedObject is the picked variable only when Select was pressed.
                    if (plc.SelectedObject is RepositoryBaseItem picked)
                    {
                        httpTriggerData.ReturnValueExp = picked.Name;
                        pkReturnValue.PART_TextBlock.Text = httpTriggerData.ReturnValueExp;
                    }
                }
            }
        }
        /// <summary>
        /// Pick List button click event for the Picktool
        /// Load the pickTool using the Variable Repository
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="data"></param>
        private void pkMappingVariable_ButtonClicked(object sender, RoutedEventArgs e, object data)
        {
             // Offers variables of the type derived from the argument's DataType. A picked name is
             // written both to the trigger argument and to the service argument at the same index.
             PickList plc = null;
             // The clicked picker's row is selected first, so the pick goes to that argument. The
             // row index equals the argument index because the grid is bound to
             // httpTriggerData.Operation.ArgumentData.
             mgArgumentGrid.SelectedItem = ((FrameworkElement)sender).DataContext;
             iBHTTPArgument tempData = httpTriggerData.Operation.ArgumentData[mgArgumentGrid.SelectedIndex];
             System.Reflection.PropertyInfo[] pi;
            pi = tempData.GetType().GetProperties();
            iBHTTPServiceArgument tempserviceData = new iBHTTPServiceArgument();
            MagicType stringDataType;
            foreach (System.Reflection.PropertyInfo tempProperty in pi)
            {
                if (tempProperty.Name == "MappingVariable")
                {
                    // DataTypeFormat turns the argument's DataType into the MagicType that filters
                    // the picker.
                    stringDataType = tempserviceData.DataTypeFormat(httpTriggerData.Operation.ArgumentData[mgArgumentGrid.SelectedIndex].DataType);
                    plc = new PickList(typeof(TorriMex.iBolt.DataProviders.VariableListDataProvider), null, httpTriggerData.Operation.ArgumentData[mgArgumentGrid.SelectedIndex].MappingVariable, PickListFilter.ALLVariables | PickListFilter.ExcludeSystemVariables, stringDataType, stepInfo, ButtonDirection.False, false);
                    plc.PickerButton_Click(sender, e);
                    // The row's text is bound to MappingVariable, so the pick shows there.
                    if (plc.SelectedObject is RepositoryBaseItem picked)
                    {
                        httpTriggerData.Operation.ArgumentData[mgArgumentGrid.SelectedIndex].MappingVariable = picked.Name;
                        // Kept in the service definition too, so rebuilding this operation on a
                        // later reselection keeps the mapping.
                        httpServiceData.Operation[selectedOperation].ArgumentData[mgArgumentGrid.SelectedIndex].MapVariable = picked.Name;
                        
                    }
                }
            }
            // Marks the screen dirty after every picker click, whether or not a variable was
            // chosen.
            MasterView_CurrentChanged(sender, e);
        }
        private void MasterView_CurrentChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// Re-renders the rows so each template shows the current values of the bound arguments.
        /// </summary>
        private void mgArgumentGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mgArgumentGrid.Items.Refresh();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
        }
        public event SaveData onSave;

        public event CancelData onCancel;


        /// <summary>
        /// Must run before ShowConfiguration, which needs the step for the service file path and
        /// the cloned configuration.
        /// </summary>
        public void SetXMLData(object DataObj, iBStep StepReference)
        {
            this._dataObject = DataObj;
            this.stepInfo = StepReference;
        }

        /// <summary>
        /// This function raise the event OnCancel
        /// </summary>
        protected virtual void RaiseOnCancelEvent()
        {
            // If no code subscribed the event, then the event is null
            if (onCancel != null)
            {
                // raise the IIB_Cancel event
                onCancel();
            }
        }

        /// <summary>
        /// This function raise the event OnSave
        /// </summary>
        /// <param name="doc">save the user data in xml</param>
        protected virtual void RaiseOnSaveEvent(object doc)
        {
            // If no code subscribed the event, then the event is null
            if (onSave != null)
            {
                // raise the IIB_Save event
                onSave(doc, IsDirty);
            }
        }


        #region IiBGeneric Members

        public void MoveTo(NavigateArgs args)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Order: load service data, then, only if the cloned configuration has an /Http node,
        /// deserialize the saved settings and load them into the controls. Otherwise the empty
        /// trigger from the constructor stays in use. ShowDialog blocks until the dialog closes.
        /// </summary>
        public void ShowConfiguration()
        {
            string customTypeNamespace = stepInfo.IFCDefinitionItem.TriggerDataNameSpace;
            XmlNode webServicesXML = null;
            _StepRef = stepInfo;
            webServicesXML = stepInfo.ClonedConfigXML.SelectSingleNode("/Http");

            LoadServiceData();
            if (webServicesXML != null)
            {
                // The settings are read from Data using the step's trigger namespace; the /Http
                // node only decides whether saved settings exist.
                _userDataObj = iBUtility.FromXml(Data as XmlNode, false, customTypeNamespace) as iBBaseData;

                httpTriggerData = _userDataObj as iBHTTPTrigger;
                LoadData();
                // Subscribed after LoadData, so loading the saved values does not mark the screen
                // dirty.
                _userDataObj.PropertyChanged += new PropertyChangedEventHandler(_userDataObj_PropertyChanged);
            }
            // Attached after LoadData, so only the user's edits (an endpoint chosen, a return value
            // picked) mark the screen dirty.
            httpTriggerData.PropertyChanged += new PropertyChangedEventHandler(httpTriggerData_PropertyChanged);

            // The dialog gets this control as its content provider, plus the handle of a new,
            // unshown Window as its owner handle.
            IDialogContentProvider ibDialogCont = (IDialogContentProvider)this;
            WindowInteropHelper informationObj1 = new WindowInteropHelper(new System.Windows.Window());
            DialogWindow winPopup = new DialogWindow(ibDialogCont, informationObj1.Handle, false);
            winPopup.ShowDialog();
        }

        private void httpTriggerData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsDirty = true;
        }
        private void _userDataObj_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {            
            IsDirty = true;
        }
        /// <summary>
        /// add events to bind change of property values into change of the IsDirty value
        /// </summary>
        private void addNotifyChangedEvents()
        {
            // The check uses the service argument list, but the subscriptions go on the trigger's
            // arguments. Each Loaded call adds further subscriptions, which all just set IsDirty.
            if (_httpArgument != null && _httpArgument.Count > 0)
            {
                    foreach (iBHTTPArgument item in httpTriggerData.Operation.ArgumentData)
                    {
                        addPropertyChangeEvent(item);
                    }

            }
        }

        private void addPropertyChangeEvent(iBHTTPArgument item)
        {
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
        }
        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsDirty = true;
        }

        public void CrossReference()
        {
            throw new NotImplementedException();
        }

        public void Print()
        { throw new NotImplementedException(); }
        public void Checker()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Does nothing, unlike the other IiBGeneric members here, which throw.
        /// </summary>
        public void TextSearch()
        {
        }
        private List<iBUtilsData> _movetoData;
        public List<iBUtilsData> MoveToData
        {
            get { return _movetoData; }
            set { _movetoData = value; }
        }

        #endregion
        /// <summary>
        /// Created from the MasterViewSource resource in SetGridData; MasterView is null until that
        /// runs.
        /// </summary>
        System.Windows.Data.CollectionViewSource MasterViewSource;
        public System.Windows.Data.ListCollectionView MasterView;
        List<DialogButtonData> buttonsData;
        /// <summary>
        /// Deserialized saved settings; set to httpTriggerData on OK before serializing.
        /// </summary>
        iBBaseData _userDataObj;

        /// <summary>
        /// Service file path taken from the step's project node in LoadServiceData.
        /// </summary>
        string tempServiceFilePath;


        #region IDialogContentProvider Members

        /// <summary>
        /// Buttons built in the constructors; the setter throws, so the dialog may only read them.
        /// </summary>
        List<DialogButtonData> IDialogContentProvider.ButtonsData
        {
            get
            {
                return buttonsData;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        CallDefaultButtonCommandDelegate IDialogContentProvider.CallDefaultButtonCommand { get; set; }

        /// <summary>
        /// Only Accept and Cancel are enabled; every other command is refused.
        /// </summary>
        bool IDialogContentProvider.CanExecuteCommand(ICommand cmd)
        {
            // examines the current context we are implementing
            if (cmd == Commands.CancelCommand || cmd == Commands.AcceptCommand)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// The dialog hosts this control itself as its content.
        /// </summary>
        Control IDialogContentProvider.ContentPresenter
        {
            get { return this; }
        }

        object IDialogContentProvider.Data
        {
            get
            {
                return _dataObject;
            }
        }

        /// <summary>
        /// On Accept, serializes httpTriggerData into the data node, subscribes the save handler
        /// and raises onSave with the node and dirty flag. Any other command, Cancel included,
        /// returns Accept without saving.
        /// </summary>
        CommandResult IDialogContentProvider.ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            // examines the current context we are implementing
            if (cmd == Commands.AcceptCommand)
            {
                _StepRef = stepInfo;
                _userDataObj = httpTriggerData;
                    SaveChanges(_userDataObj);
                    this.onSave += new SaveData(iBHTTPTrigger_onSave);
                    onSave(_dataObject, _isDirty);
            }
            return CommandResult.Accept;
        }

        /// <summary>
        /// Returns null when Data does not hold an iBBaseData.
        /// </summary>
        public virtual iBBaseData GetDataObject()
        {
            return _dataObject as iBBaseData;
        }

        Size IDialogContentProvider.PreferredSize
        {
            get
            {
                // Fixed dialog size in device-independent units; the setter throws.
                return new Size(880, 560);
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        string IDialogContentProvider.Title
        {
            get { return "Component Configuration: HTTP"; }
        }

        /// <summary>
        /// Private, parameterless and empty; OK goes through the public overload below.
        /// </summary>
        private void SaveChanges()
        {
        }

        /// <summary>
        /// Writes the given object's state into the existing Data node.
        /// </summary>
        public virtual void SaveChanges(iBBaseData UserDataObj)
        {
            iBUtility.ToXml(UserDataObj, Data as XmlNode);
        }
        #endregion
    }
}
