using System;
using System.Xml;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Collections.Generic;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Controls;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.Common.Forms;
using System.CodeDom.Compiler;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Utils;
using TorriMex.iBolt.test;
using System.Reflection;

namespace TorriMex.iBolt.Triggers
{
    /// <summary>
    /// Interaction logic for WebServicesTrigger.xaml
    /// </summary>
    public partial class WebServicesTrigger : System.Windows.Controls.UserControl, IiBGeneric, IDialogContentProvider
    {
        #region Local Variables
        List<DialogButtonData> buttonsData;
        object dataObject;
        iBWebServicesTrigger userDataObj;
        iBStep stepRef;//will wrap the data object
        iBWebServicesTrigger configData;
        private CollectionViewSource WebServConfigData;
        private CollectionViewSource WebServConfigArgsData;
        private ObjectDataProvider WebServData;
        bool isDirty = false;
        #endregion Local Variables

        public WebServicesTrigger()
        {
            InitializeComponent();
            buttonsData = new List<DialogButtonData>();
            // The ids and the docking place the OK and Cancel buttons. Their commands are the ones
            // handled in ExecuteCommand.
            buttonsData.Add(new DialogButtonData((int)ButtonName.OK, DockSide.Bottom, "OK", Commands.AcceptCommand));
            buttonsData.Add(new DialogButtonData((int)ButtonName.CANCEL, DockSide.Bottom, "Cancel", Commands.CancelCommand));
        }

        #region IiBGeneric members
        public iBStep StepReference { get { return stepRef; } }
        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
            }
        }

        /// <returns>The status reported by the save handler, or SaveStatus.OK when no handler is attached.</returns>
        public SaveStatus Save()
        {
            SaveStatus status = SaveStatus.OK;

            // Only a picker choice sets the flag. If nothing was picked, the XML node is left
            // alone, but the save handler is still called with false.
            if (isDirty)
            {
                userDataObj.FaultExp = configData.FaultExp;
                userDataObj.PutArgumentXMLExp = configData.PutArgumentXMLExp;
                userDataObj.Name = configData.Name;
                userDataObj.ResourceID = configData.ResourceID;
                // SelectedIndex points into configData.Operations.Operation, the same list the
                // combo is bound to, so the index picks the operation the user sees. It replaces
                // the saved operation.
                userDataObj.Operations = new iBWSTOperationCollection() { Operation = new List<iBWSTOperation>() { configData.Operations.Operation[cmbOperationName.SelectedIndex] } };
                SaveChanges(userDataObj);
            }
            if (onSaveHandlers != null)
            {
                // The handler gets the node that SaveChanges just wrote, and the dirty flag before
                // it is reset.
                status = onSaveHandlers(dataObject, isDirty);
            }

            // Reset so that a second OK without new picks leaves the node alone.
            isDirty = false;
            return status;
        }

        /// <summary>
        /// Close the window.
        /// </summary>
        public virtual void Cancel()
        {
            //Close the Screen and discard the entire settings made.
            if (onCancelHandlers != null)
            {
                onCancelHandlers();
            }
        }

        /// <summary>
        /// Saves the User Data Object to the XNode
        /// </summary>
        /// <param name="UserDataObj">User Data Object</param>
        public void SaveChanges(iBBaseData UserDataObj)
        {
            // Writes into the node held in Data. This is the same object passed to SetXMLData, so
            // the caller sees the change without a copy being returned.
            iBUtility.ToXml(UserDataObj, this.Data as XmlNode);
        }
      
        /// <summary>
        /// Returns the UserDataObject initialized with the data from the XNode
        /// </summary>
        /// <returns>User Data Object</returns>
        public iBBaseData GetDataObject()
        {
            // Trigger steps and other steps are read with different namespaces from the IFC
            // definition.
            if (this.StepReference.IsTrigger)
                return iBUtility.FromXml(this.Data as XmlNode, false, this.StepReference.IFCDefinitionItem.TriggerDataNameSpace) as iBBaseData;

            return iBUtility.FromXml(this.Data as XmlNode, false, this.StepReference.IFCDefinitionItem.DataNameSpace) as iBBaseData;
        }
        #endregion

        #region Properties
        public List<iBUtilsData> MoveToData { get; set; }
        #endregion

        #region Events
       

        SaveData onSaveHandlers;
        CancelData onCancelHandlers;
        public event SaveData onSave
        {
            add
            {
                SaveData tmp = onSaveHandlers; // using a local variable
                SaveData tmp2;
                do
                {
                    tmp2 = tmp;
                    SaveData tmp3 = (SaveData)Delegate.Combine(tmp2, value);
                    // Lock-free add: if another thread swaps onSaveHandlers between the read and this
                    // exchange, the loop retries with the new list. Delegate.Combine on a null
                    // list returns just the added handler.
                    tmp = System.Threading.Interlocked.CompareExchange(ref onSaveHandlers, tmp3, tmp2);
                } while (tmp != tmp2);
            }
            remove
            {
                SaveData tmp = onSaveHandlers; // using a local variable
                SaveData tmp2;
                do
                {
                    tmp2 = tmp;
                    SaveData tmp3 = (SaveData)Delegate.Remove(tmp2, value);
                    // Delegate.Remove returns null once the last handler is gone, so onSaveHandlers goes back
                    // to null and Save skips the handler call.
                    tmp = System.Threading.Interlocked.CompareExchange(ref onSaveHandlers, tmp3, tmp2);
                } while (tmp != tmp2);
            }
        }

        public event CancelData onCancel
        {
            add
            {
                CancelData tmp = onCancelHandlers; // using a local variable
                CancelData tmp2;
                do
                {
                    tmp2 = tmp;
                    CancelData tmp3 = (CancelData)Delegate.Combine(tmp2, value);
                    tmp = System.Threading.Interlocked.CompareExchange(ref onCancelHandlers, tmp3, tmp2);
                } while (tmp != tmp2);
            }
            remove
            {
                CancelData tmp = onCancelHandlers; // using a local variable
                CancelData tmp2;
                do
                {
                    tmp2 = tmp;
                    CancelData tmp3 = (CancelData)Delegate.Remove(tmp2, value);
                    tmp = System.Threading.Interlocked.CompareExchange(ref onCancelHandlers, tmp3, tmp2);
                } while (tmp != tmp2);
            }
        }

        #endregion

        #region IiBGeneric Implementation
        /// <summary>
        /// Used to set the data Object and the step reference when a new screen is initialized
        /// </summary>
        /// <param name="DataObj">Data Object</param>
        /// <param name="StepReference">Step reference</param>
        public void SetXMLData(object DataObj, iBStep StepReference)
        {
            dataObject = DataObj;
            stepRef = StepReference;
        }

        public void ShowConfiguration()
        {	
			// Read from the step's node before the dialog opens, so Save has an object to update.
			this.userDataObj = this.GetDataObject() as iBWebServicesTrigger;
            IDialogContentProvider contentProvider = this;
            WindowInteropHelper interopHelper = new WindowInteropHelper(new Window());
            DialogWindow window = new DialogWindow(contentProvider, interopHelper.Handle, false);
            // ShowDialog blocks until ExecuteCommand returns a result that closes the dialog.
            window.ShowDialog();
        }

        public void Print()
        {
        }

        #region Generic Eventhandling methods
        public void Checker()
        {
        }

        public void TextSearch()
        {
        }

        public void CrossReference()
        {
        }
        #endregion
        #endregion

        public void MoveTo(NavigateArgs args)
        {
        }

        #region IDialogContentProvider Implementation
        #region IDialogContentProvider Members

        public List<DialogButtonData> ButtonsData
        {
            get
            {
                return buttonsData;
            }
            // Assigned lists are ignored, so the buttons always stay the two built in the
            // constructor.
            set
            {
            }
        }

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand { get; set; }

        public bool CanExecuteCommand(ICommand cmd)
        {
            // Only the two buttons built in the constructor are enabled. Every other command is
            // refused.
            if (cmd == Commands.CancelCommand || cmd == Commands.AcceptCommand)
                return true;

            return false;
        }

        public object Data
        {
            get
            {
                return dataObject;
            }
            set
            {
                dataObject = value;
            }
        }

        public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            SaveStatus status = SaveStatus.OK;
            // OK closes only the content when Save reports OK. Any other status returns Matched,
            // so the dialog stays open.
            if (cmd == Commands.AcceptCommand)
            {
                status = Save();
                if (status == SaveStatus.OK)
                {
                    return CommandResult.CloseContentOnly;
                }
                else
                    return CommandResult.Matched;
            }
            else if (cmd == Commands.CancelCommand)
            {
                Cancel();
                // Cancel discards the edits and closes the whole window, not only the content.
                return CommandResult.CloseWindow;
            }
            else
                return CommandResult.Matched;
        }

        public System.Windows.Size PreferredSize
        {
            get
            {
                // The dialog size is fixed, and the setter ignores assigned values.
                return new System.Windows.Size(650, 650);
            }
            set
            {
            }
        }

        public System.Windows.Controls.Control ContentPresenter
        {
            get { return this; }
        }

        public string Title
        {
            get { return "Web Services Trigger Configuration"; }
        }
        #endregion
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //Load the service file and get the Operations collection

            XmlDocument doc = new XmlDocument();
            // A null resolver stops DTDs or external entities named in the service file from being
            // fetched.
            doc.XmlResolver = null;
            string objFile = this.stepRef.ProjectNode.ServiceFilePath;
            doc.Load(objFile);
            // Takes the Resource_Properties entry whose ID child is 8. If there is no such entry,
            // configData.Operations stays null and the combo and grid stay empty.
            XmlNode node = doc.SelectSingleNode("/Resource_Settings/Resource_Element/Main_Resource_Defintion/Resource_Properties[ID=8]");
            // The saved name, resource ID and picks are kept; the operations come from the
            // service file.
            configData = new iBWebServicesTrigger() { Name = userDataObj.Name, ResourceID = userDataObj.ResourceID, PutArgumentXMLExp = userDataObj.PutArgumentXMLExp, FaultExp = userDataObj.FaultExp };

            if (node != null)
            {
                XmlNode valueBlob = node.SelectSingleNode("ExpressionValueBlob");
                // The blob holds the operations XML as Base64 text. It is decoded first, then
                // deserialized.
                string strXML = iBUtility.Base64ToText(valueBlob.InnerXml);
                configData.Operations = iBUtility.FromXmlString<iBWSTOperationCollection>(strXML);
            }

            WebServConfigData = (CollectionViewSource)this.FindResource("WebServConfigData"); //Operations Collection
            WebServConfigArgsData = (CollectionViewSource)this.FindResource("WebServConfigArgsData"); //Operation.Arguments Collection
            WebServData = (ObjectDataProvider)this.FindResource("WebServData"); // Properties Collection

            if (configData.Operations != null)
            {
                WebServConfigData.Source = configData.Operations.Operation;
                if (configData.Operations.Operation != null)
                {
                    WebServConfigArgsData.Source = configData.Operations.Operation[cmbOperationName.SelectedIndex].Arguments;
                }
            }
            // Set after the null checks, so the service name binding gets an object even when
            // there are no operations.
            WebServData.ObjectInstance = configData;
            // The saved operation and picks are shown again; selecting the operation on load does
            // not mark the screen dirty.
            if (userDataObj.Operations != null)
                cmbOperationName.SelectedValue = userDataObj.Operations.Operation[0].ID;
            pkArgXmlLocation.PART_TextBlock.Text = configData.PutArgumentXMLExp;
            pkResultFaultDesc.PART_TextBlock.Text = configData.FaultExp;
            isDirty = false;
        }

        private void cmbOperationName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            WebServConfigArgsData.Source = configData.Operations.Operation[cmbOperationName.SelectedIndex].Arguments;
            isDirty = true;
        }

        private void pkArgXmlLocation_ButtonClicked(object sender, RoutedEventArgs e, Object data)
        {
            PickList pk = null;
            PropertyInfo[] propertyInfo = configData.GetType().GetProperties();
            // The picker opens only if iBWebServicesTrigger exposes a public property with this
            // exact name.
            foreach (PropertyInfo prop in propertyInfo)
            {
                if (prop.Name == "PutArgumentXMLExp")
                {
                    pk = new PickList(typeof(TorriMex.iBolt.DataProviders.VariableListDataProvider), null, configData.PutArgumentXMLExp, PickListFilter.ALLVariables | PickListFilter.ExcludeSystemVariables, MagicType.Alpha, this.stepRef, ButtonDirection.False, false);
                    pk.PickerButton_Click(sender, e);
                    // SelectedObject is the picked variable only when Select was pressed; otherwise
                    // the stored expression and the dirty flag are left as they were.
                    if (pk.SelectedObject is RepositoryBaseItem picked)
                    {
                        configData.PutArgumentXMLExp = picked.Name;
                        // The value is kept in configData for Save and also copied into the
                        // control so the new choice shows.
                        pkArgXmlLocation.PART_TextBlock.Text = configData.PutArgumentXMLExp;
                        isDirty = true;
                    }
                }
            }
        }

        private void pkResultFaultDesc_ButtonClicked(object sender, RoutedEventArgs e, Object data)
        {
            PickList pk = null;
            PropertyInfo[] propertyInfo = configData.GetType().GetProperties();
            foreach (PropertyInfo prop in propertyInfo)
            {
                if (prop.Name == "FaultExp")
                {
                    pk = new PickList(typeof(TorriMex.iBolt.DataProviders.VariableListDataProvider), null, configData.FaultExp, PickListFilter.ALLVariables | PickListFilter.ExcludeSystemVariables, MagicType.Alpha, this.stepRef, ButtonDirection.False, false);
                    pk.PickerButton_Click(sender, e);
                    // Same rule as the argument picker: with no selection, FaultExp and the dirty
                    // flag are left as they were.
                    if (pk.SelectedObject is RepositoryBaseItem picked)
                    {
                        configData.FaultExp = picked.Name;
                        pkResultFaultDesc.PART_TextBlock.Text = configData.FaultExp;
                        isDirty = true;
                    }
                }
            }
        }
    }
}
