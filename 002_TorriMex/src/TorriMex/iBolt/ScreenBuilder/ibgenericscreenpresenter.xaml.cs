/*
 * WPF user control that serves as modal dialog content for editing a step's configuration object.
 * That object comes from the two-argument constructor or from the data set through SetXMLData or
 * Data. Before the dialog opens, the presenter subscribes to the object's property changes, which
 * set a dirty flag, and an iBScreenLayout builds the controls into it. The dialog's OK command
 * calls Save, which hands the object and the dirty flag to onSave subscribers and then clears the
 * flag. Cancel raises onCancel instead.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Markup;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Utils;
using TorriMex.iBolt.Classes;
using TorriMex.Common.Forms;
using TorriMex.iBolt.test;
using System.Windows.Interop;
using EnvDTE;
using System.Diagnostics;

namespace TorriMex.iBolt.ScreenBuilder
{
    /// <summary>
    /// Interaction logic for GenericScreenPresenter.xaml
    /// </summary>
    public partial class iBGenericScreenPresenter : UserControl, IDialogContentProvider, IiBGUI
    {
        /// <summary>
        /// Default constructor used by derived presenters: it registers OK and Cancel buttons bound
        /// to the accept and cancel commands, but leaves DataProvider and the configuration object
        /// unset.
        /// </summary>
        public iBGenericScreenPresenter()
            : base()
        {

            InitializeComponent();
            this.buttonsData = new List<DialogButtonData>();
            this.buttonsData.Add(new DialogButtonData((int)MessageBoxButton.OK, DockSide.Right, (object)"OK", Commands.AcceptCommand));
            this.buttonsData.Add(new DialogButtonData((int)MessageBoxResult.Cancel, DockSide.Right, (object)"Cancel", Commands.CancelCommand));
            this.Loaded += new RoutedEventHandler(iBGenericScreenPresenter_Loaded);
            this.Unloaded += new RoutedEventHandler(iBGenericScreenPresenter_Unloaded);

            this.screenTitle = "No Title";
        }

        /// <summary>
        /// Builds the same buttons as the default constructor and keeps stepConfigData for Save and
        /// ShowStepConfiguration. stepRef is dereferenced for its project node and flow data, so a
        /// null step throws here.
        /// </summary>
        public iBGenericScreenPresenter(iBBaseData stepConfigData, iBStep stepRef)
        {


            InitializeComponent();

            this.buttonsData = new List<DialogButtonData>();
            this.buttonsData.Add(new DialogButtonData((int)MessageBoxButton.OK, DockSide.Right, (object)"OK", Commands.AcceptCommand));
            this.buttonsData.Add(new DialogButtonData((int)MessageBoxResult.Cancel, DockSide.Right, (object)"Cancel", Commands.CancelCommand));
            this.Loaded += new RoutedEventHandler(iBGenericScreenPresenter_Loaded);
            this.Unloaded += new RoutedEventHandler(iBGenericScreenPresenter_Unloaded);

            this.screenTitle = "No Title";
            this.serviceConfigObj = stepConfigData;
            this.DataProvider = new CommonDataProvider(stepRef.ProjectNode, stepRef.FlowRef.FlowDataObj, stepRef);


        }

        private void iBGenericScreenPresenter_Unloaded(object sender, RoutedEventArgs e)
        {

        }

        private void iBGenericScreenPresenter_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Returns null when the stored data is not an iBBaseData; ShowConfiguration then skips
        /// building the layout.
        /// </summary>
        public virtual iBBaseData GetDataObject()
        {
            return dataObject as iBBaseData;
        }

        /// <summary>
        /// save data changes of screen into xml object
        /// </summary>
        /// <param name="UserDataObj"></param>
        public virtual void SaveChanges(iBBaseData UserDataObj)
        {


        }

        public virtual void OnDispose()
        {


        }

        /// <summary>
        /// Any property change on the configuration object marks the screen dirty until the next
        /// Save.
        /// </summary>
        public void DataObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.isScreenDirty = true;
        }



        public CommonDataProvider DataProvider
        {
            get;
            private set;
        }

        /// <summary>
        /// Untyped store read by GetDataObject and also written by SetXMLData.
        /// </summary>
        public object Data
        {
            get
            {
                return this.dataObject;
            }
            set
            {
                this.dataObject = value;
            }
        }

        public bool isDirty
        {
            get
            {
                return this.isScreenDirty;
            }
        }

        private List<DialogButtonData> buttonsData;
        private object dataObject;
        private bool isScreenDirty = false;
        private List<iBUtilsData> movetoData;
        private iBBaseData serviceConfigObj;


        #region IDialogContentProvider

        /// <summary>
        /// <see cref="IDialogContentProvider.ExecuteCommand"/>
        /// </summary>
        public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            SaveStatus saveStatus = SaveStatus.OK;
            // OK yields CommandResult.OK only when Save reports SaveStatus.OK, and a failed save
            // yields Cancel. The cancel command runs Cancel() and yields NOK. Any other command
            // yields Cancel.
            if (cmd == Commands.AcceptCommand)
            {
                saveStatus = this.Save();
                if (saveStatus == SaveStatus.OK)
                {
                    return CommandResult.OK;
                }

                return CommandResult.Cancel;
            }
            else if (cmd == Commands.CancelCommand)
            {
                this.Cancel();

                return CommandResult.NOK;
            }

            return CommandResult.Cancel;

        }

        /// <summary>
        /// <see cref="IDialogContentProvider.CanExecuteCommand"/>
        /// </summary>
        public bool CanExecuteCommand(ICommand cmd)
        {
            // Both dialog commands are always enabled, so no check on the screen data decides
            // whether OK can run.
            if (cmd == Commands.CancelCommand)
            {
                return true;
            }
            else if (cmd == Commands.AcceptCommand)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// <see cref="IDialogContentProvider.ContentPresenter"/>
        /// </summary>
        public Control ContentPresenter
        {
            get
            {
                // The control itself is the dialog content.
                return (Control)this;
            }
        }

        /// <summary>
        /// <see cref="IDialogContentProvider.ButtonsData"/>
        /// </summary>
        public List<DialogButtonData> ButtonsData
        {
            get
            {
                return this.buttonsData;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// <see cref="IDialogContentProvider.PreferredSize"/>
        /// </summary>
        public Size PreferredSize
        {
            get
            {
                // Fixed 800 by 500 whatever the content; assigning throws NotImplementedException.
                return new Size(800, 500);
            }
            set
            {
                throw new NotImplementedException();
            }
        }


        /// <summary>
        ///  <see cref="IDialogContentProvider.CallDefaultButtonCommand"/>
        /// </summary>
        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Reads "No Title" unless screenTitle is assigned after construction.
        /// </summary>
        public string Title
        {
            get
            {
                return screenTitle;
            }
        }

        public string screenTitle
        {
            get;
            set;
        }

        #endregion


        #region GenericScreenPresenter

        public virtual void SaveChanges()
        {

        }

        /// <summary>
        ///  Validate the screen data
        /// </summary>
        public void Validate()
        {

        }

        #endregion



        public SaveStatus Save()
        {
            SaveStatus status = SaveStatus.OK;
            // With no subscribers the status stays OK. With several handlers, the status comes
            // from the last one invoked.
            if (onSave != null)
                status = onSave(this.serviceConfigObj, this.isScreenDirty);

            // Cleared whatever status came back, so a later Save passes false unless another
            // property changes in between.
            this.isScreenDirty = false;

            return status;
        }

        public virtual void Cancel()
        {
            // Raised only when subscribed; the dirty flag is left as it is.
            if (onCancel != null)
                onCancel();
        }

        public List<iBUtilsData> MoveToData
        {
            get
            {
                return this.movetoData;
            }
            set
            {
                this.movetoData = value;
            }
        }

        public event SaveData onSave;

        public event CancelData onCancel;

        public string EADialog(iBExpression _Expression)
        {
            throw new NotImplementedException();
        }

        public string PickList(iBExpression _Expression)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Set Data to be shown in Screen Layout
        /// </summary>
        /// <param name="DataObj"> XML object type <see cref="iBFlowData"/> </param>
        /// <param name="StepReference"> The specific step configuration</param>
        public void SetXMLData(object DataObj, iBStep StepReference)
        {
            this.dataObject = DataObj;
            // Without a step, only the data changes. With one, DataProvider is rebuilt from the
            // flow data reached through the step's editor pane node, whereas the constructor uses
            // the flow reference's own data object.
            if (StepReference != null)
                this.DataProvider = new CommonDataProvider(StepReference.ProjectNode, StepReference.FlowRef.FlowEditorPane.FlowNode.FlowDataObj, StepReference);
        }

        /// <summary>
        /// show the configuration screen
        /// </summary>
        public void ShowConfiguration()
        {
            // Replaces the configuration object with the stored data, so a later Save reports this
            // object to onSave.
            this.serviceConfigObj = GetDataObject();
            if (this.serviceConfigObj != null)
            {
                // Each call adds one more handler; since the handler only sets a flag, extra
                // subscriptions give the same result.
                this.serviceConfigObj.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(DataObject_PropertyChanged);
                iBScreenLayout sl = new iBScreenLayout();
                sl.buildScreen(this.serviceConfigObj, this);

            }

            // The helper wraps a new, unshown Window, and its Handle is passed to DialogWindow.
            System.Windows.Interop.WindowInteropHelper window = new System.Windows.Interop.WindowInteropHelper(new System.Windows.Window());

            // ShowDialog blocks until the dialog closes, with OK and Cancel routed through
            // ExecuteCommand. The dialog opens even when no configuration object was found.
            bool activationResult = new DialogWindow(this, window.Handle, false) { WindowStartupLocation = WindowStartupLocation.CenterScreen, SizeToContent = SizeToContent.Height, Width = 550 }.ShowDialog().Value;
        }

        public void ShowStepConfiguration(NavigateArgs args)
        {
            Debug.WriteLine("ShowStepConfiguration");


            // Unlike ShowConfiguration, nothing at all is shown when no configuration object came
            // from the constructor.
            if (this.serviceConfigObj != null)
            {

                this.serviceConfigObj.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(DataObject_PropertyChanged);

                iBScreenLayout sl = new iBScreenLayout();
                sl.buildScreen(this.serviceConfigObj, this);
                // The control named by args.CtrlID is looked up only after the layout is built,
                // because the layout creates it. Focusable is set first so that controls not
                // focusable by default can still take focus. A missing name or a result that is
                // not a Control is ignored.
                if (args != null)
                {
                    var ctrl = this.FindName(args.CtrlID) as Control;
                    if (ctrl != null)
                    {
                        ctrl.Focusable = true;
                        ctrl.Focus();
                    }
                }

                System.Windows.Interop.WindowInteropHelper window = new System.Windows.Interop.WindowInteropHelper(new System.Windows.Window());
                new DialogWindow(this, window.Handle, false) { WindowStartupLocation = WindowStartupLocation.CenterScreen, SizeToContent = SizeToContent.Height, Width = 550 }.ShowDialog();
            }

        }

        public void Print()
        {
            throw new NotImplementedException();
        }

        public void Checker()
        {
            throw new NotImplementedException();
        }



        public void TextSearch()
        {
            return;
        }

        public void CrossReference()
        {
            throw new NotImplementedException();
        }

        public void MoveTo(NavigateArgs args)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Delegates to the virtual OnDispose, which derived presenters can override for their own
        /// cleanup.
        /// </summary>
        public void Dispose()
        {
            OnDispose();
        }

        /// <summary>
        /// Null until a step reaches the presenter through the constructor or SetXMLData.
        /// </summary>
        public object GetDataProvider()
        {
            return this.DataProvider;
        }
    }
}
