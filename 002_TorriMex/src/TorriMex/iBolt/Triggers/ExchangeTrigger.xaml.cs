namespace TorriMex.iBolt.Triggers
{
	using iBoltParser;
	using TorriMex.Common.Forms;
	using TorriMex.iBolt.Classes;
	using TorriMex.iBolt.Controls;
	using TorriMex.iBolt.Interfaces;
	using TorriMex.iBolt.Repositories;
	using TorriMex.iBolt.ScreenBuilder;
	using TorriMex.iBolt.test;
	using TorriMex.iBolt.Utility;
	using TorriMex.iBolt.Utils;
	using Microsoft.Build.Evaluation;
	using Microsoft.Build.Execution;
	using Microsoft.Build.Framework;
	using Microsoft.VisualStudio.TextManager.Interop;
	using Microsoft.Win32;
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using System.Windows.Input;
	using System.Windows.Interop;
	using System.Xml;

	/// <summary>
	/// Interaction logic for ExchangeTrigger.xaml
	/// </summary>
	public partial class ExchangeTrigger : UserControl, IiBGeneric, IDialogContentProvider
	{
		#region Private variables
		private iBExchangeTrigger configData;
		private CollectionViewSource MasterViewSource;
		private CollectionViewSource EntityComboListView;
		private CollectionViewSource OperationComboListView;
		private CollectionViewSource FolderListVisibleView;
		private ObjectDataProvider ExchangeConfigSource;
		public static ListCollectionView MasterView;
		private object _dataObject = null;
		private bool _isDirty;
		private List<iBUtilsData> _movetoData;
		private iBStep stepRef;
		private iBBaseData _userDataObj;
		private XmlNode _serviceData = null;
		private List<DialogButtonData> buttonsData;
		private List<ExchangeTriggerData> Opr;  // Operation
		private List<ExchangeEntityData> EntityFolderList;
		private List<System.Windows.Visibility> FolderListVisible;
		#endregion

		#region Public properties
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

		public bool isDirty
		{
			get
			{
				return _isDirty;
			}
		}

		public iBStep StepReference
		{
			get
			{
				return stepRef;
			}
		}
		#endregion

		#region Public variables
		public List<String> EnList = new List<String>();
		#endregion

		public ExchangeTrigger()
		{
			InitializeComponent();

			// Both constructors do the same setup, so the lists exist before Loaded.
			buttonsData = new List<DialogButtonData>();
			buttonsData.Add(new DialogButtonData((int)ButtonName.OK, DockSide.Left, "OK", Commands.AcceptCommand));
			buttonsData.Add(new DialogButtonData((int)ButtonName.CANCEL, DockSide.Left, "Cancel", Commands.CancelCommand));

			FillData();
		}

		/// <summary>
		/// Handles the CurrentChanged event of the MasterView control.
		/// sets a new source and marks the data as dirty.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void MasterView_CurrentChanged(object sender, EventArgs e)
		{
			// Rebinding to the list makes the grid show edits made straight to ExConfigDetails,
			// such as those from the folder dialog. The new view replaces MasterView and gets no
			// CurrentChanged handler; only the view made in Window_Loaded has one. Any change of
			// current row on that view marks the data dirty.
			MasterViewSource.Source = configData.ExTable.ExConfigDetails;
			MasterView = (ListCollectionView)MasterViewSource.View;
			_isDirty = true;
		}

		private void Row_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			_isDirty = true;
		}

		public ExchangeTrigger(iBStep stepInfo)
		{
			InitializeComponent();

			buttonsData = new List<DialogButtonData>();
			buttonsData.Add(new DialogButtonData((int)ButtonName.OK, DockSide.Left, "OK", Commands.AcceptCommand));
			buttonsData.Add(new DialogButtonData((int)ButtonName.CANCEL, DockSide.Left, "Cancel", Commands.CancelCommand));
			stepRef = stepInfo;
			FillData();
		}

		/// <summary>
		/// Fills the data to be displayed in the controls.
		/// </summary>
		private void FillData()
		{
			// These strings are compared literally in Entity_SelectionChanged and validateEntity,
			// and renaming one here breaks those checks.
			EnList.Add("Mail");
			EnList.Add("Calendar");
			EnList.Add("Contact");
			EnList.Add("Task");
			Opr = new List<ExchangeTriggerData>();
			// The Operation column displays OprName and writes the item's OprValue into the row. btnNew
			// stores "A" directly as its default.
			Opr.Add(new ExchangeTriggerData("Add", "A"));
			Opr.Add(new ExchangeTriggerData("Update", "U"));
			Opr.Add(new ExchangeTriggerData("Delete", "D"));
			Opr.Add(new ExchangeTriggerData("Move", "M"));
			Opr.Add(new ExchangeTriggerData("Copy", "C"));
			Opr.Add(new ExchangeTriggerData("NewMail", "N"));

			EntityFolderList = new List<ExchangeEntityData>();
			EntityFolderList.Add(new ExchangeEntityData("Mail", System.Windows.Visibility.Visible));
			EntityFolderList.Add(new ExchangeEntityData("Calendar", System.Windows.Visibility.Hidden));
			EntityFolderList.Add(new ExchangeEntityData("Contact", System.Windows.Visibility.Hidden));
			EntityFolderList.Add(new ExchangeEntityData("Task", System.Windows.Visibility.Hidden));
			FolderListVisible = new List<Visibility>();
			// Kept in the same order as EnList: only Mail shows the folder picker.
			FolderListVisible.Add(System.Windows.Visibility.Visible);
			FolderListVisible.Add(System.Windows.Visibility.Hidden);
			FolderListVisible.Add(System.Windows.Visibility.Hidden);
			FolderListVisible.Add(System.Windows.Visibility.Hidden);
		}

		/// <summary>
		/// Handles the Loaded event of the Window control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// ShowConfiguration sets _userDataObj before the dialog opens, so it is present when
			// Loaded fires.
			configData = _userDataObj as iBExchangeTrigger;

			// These keys must match the resources declared in the XAML.
			MasterViewSource = (CollectionViewSource)FindResource("MasterView");
			EntityComboListView = (CollectionViewSource)FindResource("EntityComboListView");
			OperationComboListView = (CollectionViewSource)FindResource("OperationComboListView");
			ExchangeConfigSource = (ObjectDataProvider)FindResource("ExchangeConfigSource");
			FolderListVisibleView = (CollectionViewSource)FindResource("FolderListVisibleView");

			// With no saved data an empty configuration is built, so the grid starts with no rows.
			if (configData == null)
			{
				configData = new iBExchangeTrigger();
				configData.ExConfig = new iBExchangeConfig();
				configData.ExTable = new iBExchangeConfigDetailsTable();
				configData.ExTable.ExConfigDetails = new List<iBExchangeConfigDetails>();
			}
			MasterViewSource.Source = configData.ExTable.ExConfigDetails;
			MasterView = (ListCollectionView)MasterViewSource.View;
			MasterView.CurrentChanged += new EventHandler(MasterView_CurrentChanged);
			ExchangeConfigSource.ObjectInstance = configData.ExConfig;
			// An edit of a row's cells marks the data dirty too.
			foreach (iBExchangeConfigDetails row in configData.ExTable.ExConfigDetails)
				row.PropertyChanged += Row_PropertyChanged;
			pkXmlResultVar.PART_TextBlock.Text = configData.ExConfig.ResultTarget_Exp;
			pkRowLabelVar.PART_TextBlock.Text = configData.ExConfig.ResultLabel_Exp;
			pkUniqueIDVar.PART_TextBlock.Text = configData.ExConfig.UniqIdentifier_Exp;
			// The box shows and edits the saved text through the expression, and its "..."
			// reaches the flow's data.
			expKAInterval.SelectedExpression = new iBExpression() { ExpectedType = MagicType.Numeric };
			expKAInterval.SelectedExpression.getDataProvider += new iBExpression.getOBJDataProvider(stepRef.FlowRef.FlowEditorPane.GetDataProvider);
			expKAInterval.SelectedExpression.DisplayExpVal = configData.ExConfig.KeepAlive_Exp;

			ExchangeTriggerData exchangeTriggerData = new ExchangeTriggerData();

			this.OperationComboListView.Source = Opr;
			EntityComboListView.Source = EnList;
			FolderListVisibleView.Source = EntityFolderList;
		}

		/// <summary>
		/// Handles the SelectionChanged event of the Entity control
		/// based upon the entity selected, shows the content of the FolderList Textbox and FolderList Button else hides it.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void Entity_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ComboBox cb = sender as ComboBox;
			DataGridCell ctrlFolderText = null;
			DataGridCell ctrlFolderButton = null;
			// The edited row is taken as the view's current item, which the grid keeps in step
			// through IsSynchronizedWithCurrentItem.
			iBExchangeConfigDetails currItem = MasterView.CurrentItem as iBExchangeConfigDetails;

			// Nothing changes when the selection is cleared.
			if (cb.SelectedItem != null)
			{
				if (cb.SelectedItem.ToString() == "Mail")
				{
					 ctrlFolderText = dgDetails.GetCell(MasterView.CurrentPosition, 2);
					 ctrlFolderText.Visibility = System.Windows.Visibility.Visible;
					 // For Mail the folder cell is shown, and a folder name set earlier for
					 // another entity is cleared so that a mail folder has to be picked.
					 if (currItem.FolderList == "Tasks" 
                         || currItem.FolderList == "Calendar"
                         || currItem.FolderList == "Contacts")
					 {
						currItem.FolderList = string.Empty;
					 }
					 return;
				}

				ctrlFolderButton = dgDetails.GetCell(MasterView.CurrentPosition, 2);
				ctrlFolderButton.Visibility = System.Windows.Visibility.Hidden;

				// Other entities get a fixed folder. "Calendar" stays as it is, while "Contact"
				// and "Task" get an "s" and become "Contacts" and "Tasks". These are the same
				// names the Mail branch clears.
				if (cb.SelectedItem.ToString() == "Calendar")
				{
					currItem.FolderList = cb.SelectedItem.ToString();
				}
				else
				{
					currItem.FolderList = cb.SelectedItem.ToString() + "s";
				}
			}
		}

		/// <summary>
		/// Shows the picker for selecting a result variable.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		/// <param name="data">The data.</param>
		private void pkXmlResultVar_ButtonClicked(object sender, RoutedEventArgs e, object data)
		{
			PickList pkResTrg = null;
			System.Reflection.PropertyInfo[] pi = configData.ExConfig.GetType().GetProperties();
			foreach (System.Reflection.PropertyInfo PI in pi)
			{
				if (PI.Name == "ResultTarget_Exp")
				{
					// The loop only locates the property by name, and the picker runs once.
					// configData and the pick list are updated only when something was picked. The
					// XML result takes a BLOB variable, while the label and ID pickers take Alpha
					// variables.
					pkResTrg = new PickList(typeof(TorriMex.iBolt.DataProviders.VariableListDataProvider), null, configData.ExConfig.ResultTarget_Exp, PickListFilter.ALLVariables | PickListFilter.ExcludeSystemVariables, MagicType.BLOB, stepRef, ButtonDirection.False, false);
					pkResTrg.PickerButton_Click(sender, e);
					if (pkResTrg.SelectedObject is RepositoryBaseItem picked)
					{
						configData.ExConfig.ResultTarget_Exp = picked.Name;
						pkXmlResultVar.PART_TextBlock.Text = configData.ExConfig.ResultTarget_Exp;
						_isDirty = true;
					}
				}
			}
		}

		/// <summary>
		/// Shows the picker for selecting Row label variable.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		/// <param name="data">The data.</param>
		private void pkRowLabelVar_ButtonClicked(object sender, RoutedEventArgs e, object data)
		{
			PickList pkLabel = null;
			System.Reflection.PropertyInfo[] pi = configData.ExConfig.GetType().GetProperties();
			foreach (System.Reflection.PropertyInfo PI in pi)
			{
				if (PI.Name == "ResultLabel_Exp")
				{
					pkLabel = new PickList(typeof(TorriMex.iBolt.DataProviders.VariableListDataProvider), null, configData.ExConfig.ResultLabel_Exp, PickListFilter.ALLVariables | PickListFilter.ExcludeSystemVariables, MagicType.Alpha, stepRef, ButtonDirection.False, false);
					pkLabel.PickerButton_Click(sender, e);
					if (pkLabel.SelectedObject is RepositoryBaseItem picked)
					{
						configData.ExConfig.ResultLabel_Exp = picked.Name;
						pkRowLabelVar.PART_TextBlock.Text = configData.ExConfig.ResultLabel_Exp;
						_isDirty = true;
					}
				}
			}
		}

		/// <summary>
		/// Shows the picker for selecting unique ID variable.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		/// <param name="data">The data.</param>
		private void pkUniqueIDVar_ButtonClicked(object sender, RoutedEventArgs e, object data)
		{
			PickList pkID = null;
			System.Reflection.PropertyInfo[] pi = configData.ExConfig.GetType().GetProperties();
			foreach (System.Reflection.PropertyInfo PI in pi)
			{
				if (PI.Name == "UniqIdentifier_Exp")
				{
					pkID = new PickList(typeof(TorriMex.iBolt.DataProviders.VariableListDataProvider), null, configData.ExConfig.UniqIdentifier_Exp, PickListFilter.ALLVariables | PickListFilter.ExcludeSystemVariables, MagicType.Alpha, stepRef, ButtonDirection.False, false);
					pkID.PickerButton_Click(sender, e);
					if (pkID.SelectedObject is RepositoryBaseItem picked)
					{
						configData.ExConfig.UniqIdentifier_Exp = picked.Name;
						pkUniqueIDVar.PART_TextBlock.Text = configData.ExConfig.UniqIdentifier_Exp;
						_isDirty = true;
					}
				}
			}
		}

		/// <summary>
		/// Interchanges the data between i-th and (i+ cnt)-th data. cnt is either -1 or 1.
		/// </summary>
		/// <param name="cnt">The CNT.</param>
		public void interchangeData(int cnt)
		{
			// Swaps the current row with its neighbour in the backing list; the view shows the
			// change only after refreshGrid. The grid position is used directly as a list index,
			// which holds while the view is neither sorted nor filtered. Callers keep position +
			// cnt inside the list.
			iBExchangeConfigDetails dummy = new iBExchangeConfigDetails();
			dummy = configData.ExTable.ExConfigDetails[((ItemsControl)dgDetails).Items.CurrentPosition];
			configData.ExTable.ExConfigDetails[((ItemsControl)dgDetails).Items.CurrentPosition] = configData.ExTable.ExConfigDetails[((ItemsControl)dgDetails).Items.CurrentPosition + cnt];
			configData.ExTable.ExConfigDetails[((ItemsControl)dgDetails).Items.CurrentPosition + cnt] = dummy;
		}

		/// <summary>
		/// Refreshes the grid.
		/// </summary>
		public void refreshGrid()
		{
			MasterView.Refresh();
		}

		#region IVisualStudioExtender implementation

		public iBBaseData GetDataObject()
		{
            // Trigger steps read their XML with the trigger namespace and other steps with the
            // data namespace. Data must hold an XmlNode.
            if (StepReference.IsTrigger)
            {
                return iBUtility.FromXml(Data as XmlNode, false, StepReference.IFCDefinitionItem.TriggerDataNameSpace) as iBBaseData;
            }
            else
            {
                return iBUtility.FromXml(Data as XmlNode, false, StepReference.IFCDefinitionItem.DataNameSpace) as iBBaseData;
            }
		}

		public void SaveChanges(iBBaseData UserDataObj)
		{
			// Writes back into the same XmlNode held in Data.
			iBUtility.ToXml(UserDataObj, Data as XmlNode);
		}

		public List<iBUtilsData> MoveToData
		{
			get
			{
				return _movetoData;
			}
			set
			{
				_movetoData = value;
			}
		}

		#region Events

		public event SaveData onSave;
		public event CancelData onCancel;


		#endregion Events

		#endregion

		#region IVisualStudioExtender implementation

		/// <summary>
		/// Sets the data that should be displayed upon starting the visual studio extender screen.
		/// </summary>
		/// <param name="DataObj">The data object.</param>
		/// <param name="StepReference">The step reference.</param>
		public void SetXMLData(object DataObj, iBStep StepReference)
		{
			_dataObject = DataObj;
			stepRef = StepReference;
		}

		/// <summary>
		/// Shows a dialog with the configuration options.
		/// </summary>
		public void ShowConfiguration()
		{
			// Must run before ShowDialog, since Window_Loaded reads _userDataObj.
			_userDataObj = GetDataObject();

			IDialogContentProvider dialog = this;
			// The helper's window is never shown, so its Handle is zero when passed on.
			WindowInteropHelper windowHelper = new WindowInteropHelper(new Window());

			DialogWindow d = new DialogWindow(dialog, windowHelper.Handle, false);
			d.ShowDialog();
		}

		#endregion IVisualStudioExtender implementation

		#region IiBGeneric implementation

		public void Print()
		{
			throw new NotImplementedException();
		}

		public void Checker()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Shows the search window to search details like variables, rules, modules, task and pqs.
		/// </summary>
		public void TextSearch()
		{
			iBBaseData i = this.GetDataObject();
			iBUtilsParse.Find(i, stepRef);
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
		/// Handles the Click event of the btnMoveUp control.
		/// moves up the data by one in the datagrid.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnMoveUp_Click(object sender, RoutedEventArgs e)
		{
			// Row 0 has no row above it, and Count > 1 rules out a one-row table.
			if (MasterView.CurrentPosition != 0 && MasterView.Count > 1)
			{
				interchangeData(-1);
				refreshGrid();
			}
		}

		/// <summary>
		/// Handles the Click event of the btnMoveDown control.
		/// moves down the data by one in the datagrid.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnMoveDown_Click(object sender, RoutedEventArgs e)
		{
			// The last row has no row below it.
			if (MasterView.CurrentPosition != MasterView.Count - 1 && MasterView.Count > 1)
			{
				interchangeData(1);
				refreshGrid();
			}
		}

		/// <summary>
		/// dispalys the Folder List Window on the click of the FolderList button.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnFolderList_Click(object sender, RoutedEventArgs e)
		{
			FolderList dlgBox = new FolderList(configData, MasterView.CurrentPosition);
			WindowInteropHelper windowHelper = new WindowInteropHelper(new Window());
			DialogWindow d = new DialogWindow(dlgBox, windowHelper.Handle, false);
			d.ShowDialog();
			// The folder dialog edits configData for the current row directly. Calling this
			// afterwards rebinds the grid and marks the data dirty, whatever the user chose in the
			// dialog.
			MasterView_CurrentChanged(sender, e);
		}

        /// <summary>
        /// Reads the service XML to determine the data type.
        /// </summary>
        /// <param name="path">The path.</param>
        private void ReadServiceXml(string path)
        {
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, DTDs and external resources named in the file are not fetched.
            xDoc.XmlResolver = null;
            xDoc.Load(path);
            // The file must contain this element with an ExpressionValueBlob child, because
            // SelectSingleNode returns null otherwise.
            _serviceData = xDoc.SelectSingleNode("/Resource_Settings/Resource_Element/Main_Resource_Defintion/Resource_Properties[ID=3]");
            XmlNode ExpressionValueData = _serviceData.SelectSingleNode("ExpressionValueBlob");
            Utility.iBUtility.Base64ToText(ExpressionValueData.InnerXml);
        }

        /// <summary>
        /// Handles the Click event of the btnPollingInterval control to call the Polling
        /// Interval function.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnPollingInterval_Click(object sender, RoutedEventArgs e)
        {
            configData.ExConfig.Interval = getInterval();
            _isDirty = true;
        }

        /// <summary>
        /// calculates and Gets the polling interval from the polling interval Window.
        /// </summary>
        /// <returns></returns>
        private string getInterval()
        {
            // Parses the text this method writes back, such as "2 Days 03:15", by splitting on "
            // Days " and ":" and dropping empty pieces. Three pieces are days, hours and minutes.
            // Two pieces, as in "03:15", are hours and minutes. One piece, as in "2 Days ", is
            // days. With no text no piece is found, and the page keeps its own starting values.
            // Each piece must be a whole number or Convert.ToInt32 throws.
            string[] charArr, strArr;
            charArr = new string[] { " Days ", ":" };

            PollingInterval pollIntervalPage = new PollingInterval();
            strArr = txtPollingInterval.Text.Split(charArr, System.StringSplitOptions.RemoveEmptyEntries);
            if (strArr.Length == 1)
            {
                pollIntervalPage.Days = strArr[0] != string.Empty ? Convert.ToInt32(strArr[0]) : 0;
                pollIntervalPage.Hours = 0;
                pollIntervalPage.Minutes = 0;
            }
            else if (strArr.Length == 2)
            {
                pollIntervalPage.Days = 0;
                pollIntervalPage.Hours = strArr[0] != string.Empty ? Convert.ToInt32(strArr[0]) : 0;
                pollIntervalPage.Minutes = strArr[1] != string.Empty ? Convert.ToInt32(strArr[1]) : 0;
            }

            if (strArr.Length == 3)
            {
                pollIntervalPage.Days = strArr[0] != string.Empty ? Convert.ToInt32(strArr[0]) : 0;
                pollIntervalPage.Hours = strArr[1] != string.Empty ? Convert.ToInt32(strArr[1]) : 0;
                pollIntervalPage.Minutes = strArr[2] != string.Empty ? Convert.ToInt32(strArr[2]) : 0;
            }

            WindowInteropHelper windowHelper = new WindowInteropHelper(new Window());
            DialogWindow d = new DialogWindow(pollIntervalPage, new IntPtr(), false);
            d.ShowDialog();
            // Rebuilds the text in the same form it was parsed from. Days are written first, and
            // only when above zero. Hours and minutes are padded to two digits and written only
            // when either is above zero. Example: 1 day, 0 hours and 5 minutes give "1 Days
            // 00:05"; 4 hours alone give "04:00"; all zero gives an empty string.
            StringBuilder strCombinedIntrvl = new StringBuilder();
            if (pollIntervalPage.Days > 0)
            {
                strCombinedIntrvl.Append(pollIntervalPage.Days.ToString());
                strCombinedIntrvl.Append(" Days ");
                
            }
            if (pollIntervalPage.Minutes > 0 || pollIntervalPage.Hours > 0)
            {
                if (pollIntervalPage.Hours > 0)
                {
                    strCombinedIntrvl.Append(pollIntervalPage.Hours.ToString().PadLeft(2, '0'));
                    strCombinedIntrvl.Append(":");
                }
                else
                {
                    strCombinedIntrvl.Append("00");
                    strCombinedIntrvl.Append(":");
                }

                if (pollIntervalPage.Minutes > 0)
                {
                    strCombinedIntrvl.Append(pollIntervalPage.Minutes.ToString().PadLeft(2, '0'));
                }
                else
                {
                    strCombinedIntrvl.Append("00");
                }
            }
			return strCombinedIntrvl.ToString();
        }

		/// <summary>
		/// Validates that for each selected entity, the folder list must be selected when the entity selected is mail.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>true if folder is not empty when entity is mail, else false</returns>
        private bool validateEntity(int index)
        {
            // True means the row passes. Only a Mail row needs a non-empty folder; the other
            // entities have their folder set when they are selected.
            iBExchangeConfigDetails item = MasterView.GetItemAt(index) as iBExchangeConfigDetails;
            if ((item.Entity == "Mail") && item.FolderList == string.Empty)
            {
				return false;
            }
			return true;
        }

		/// <summary>
		/// Handles the Click event of the btnNew control to add a new row to the grid.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
           //Set operation & entity
            bool validate = validateSave();
            bool mailFolderEmpty;
            // Only the last row is checked for a folder. With no rows there is nothing to check,
            // so the first row is always added.
            if (MasterView.Count > 0)
            {
                mailFolderEmpty = validateEntity(MasterView.Count - 1);
            }
            else
            {
                mailFolderEmpty = true;
            }
            if (validate)
            {
                if (mailFolderEmpty)
                {
                    // A new row starts as Mail with Add ("A") and an empty folder. It fails
                    // validateEntity until a folder is picked, so no further row can be added
                    // before then. The duplicate check ran before this row was added, so a second
                    // Mail/Add row is caught only on the next New or on Save.
                    iBExchangeConfigDetails exConfigObj = new iBExchangeConfigDetails();
                    exConfigObj.Entity = "Mail";
                    exConfigObj.Operation = "A";
                    exConfigObj.FolderList = string.Empty;
                    exConfigObj.RowLabel = string.Empty;
                    exConfigObj.PropertyChanged += Row_PropertyChanged;
                    MasterView.AddNewItem(exConfigObj);
                    // Ends the add transaction, which Delete's RemoveAt is not allowed during.
                    MasterView.CommitNew();
                }
                else
                {
                    MessageBox.Show("Select a folder.");
                }
            }
            else
            {
                MessageBox.Show("The data object and action were already entered.");
            }
        }

		/// <summary>
		/// Handles Click event of the btnDelete control to delete the selected row from the grid.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			if (MasterView.Count > 0)
			{
				MasterView.RemoveAt(MasterView.CurrentPosition);
			}
		}

		/// <summary>
		/// Validates that when saving the current data to catalog/configuration file validates and returns true if no duplicate data in entity and operation is present
		/// </summary>        
		/// <returns></returns>
		private bool validateSave()
		{
			bool bSaveCurrent = false;
			try
			{
				// Compares every pair of rows once, so n rows take n(n-1)/2 checks; 4 rows take 6.
				// The first pair with the same Entity and Operation returns false. No rows or a
				// single row return true.
				for (int i = 0; i < MasterView.Count; i++)
				{
					iBExchangeConfigDetails exConfigFirst = MasterView.GetItemAt(i) as iBExchangeConfigDetails;
					for (int j = i + 1; j < MasterView.Count; j++)
					{
						iBExchangeConfigDetails exConfigSecond = MasterView.GetItemAt(j) as iBExchangeConfigDetails;
						if (exConfigFirst.Entity == exConfigSecond.Entity && exConfigFirst.Operation == exConfigSecond.Operation)
						{
							bSaveCurrent = false;

						    return bSaveCurrent;
						}
					}
				}
				bSaveCurrent = true;
			    return bSaveCurrent;
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
                return bSaveCurrent;
			}
		}

		#endregion IiBGeneric implementation

		/// <summary>
		/// Saves the data and updated configuration variable to the catalog file.
		/// </summary>
		/// <returns></returns>
		public SaveStatus Save()
		{
			SaveStatus isSaved = SaveStatus.OK;
			bool bSaveCurrent = validateSave();
			bool mailFolderEmpty=false;
			// With no rows mailFolderEmpty stays false, which leads to the "Enter trigger
			// details." branch below, so an empty table is never saved. Otherwise every row must
			// pass, so each Mail row has a folder.
			if (MasterView.Count > 0)
			{
				mailFolderEmpty = true;
				for (int i = 0; i < MasterView.Count && mailFolderEmpty; i++)
					mailFolderEmpty = validateEntity(i);
			}
			if (!bSaveCurrent)
			{
				MessageBox.Show("The data object and action were already entered");
				isSaved = SaveStatus.CANCEL;
			}
			else if (mailFolderEmpty)
			{   
				// The XML is rewritten only when something was marked dirty. onSave is called
				// either way and receives the flag.
				if (_isDirty)
				{
					_userDataObj = configData;
					this.SaveChanges(_userDataObj);
				}

				if (onSave != null)
				{
					isSaved = onSave(_dataObject, _isDirty);
				}

				// The flag is reset even when onSave returns a status other than OK.
				_isDirty = false;
			}
			else
			{
				if (MasterView.Count == 0)
				{
					MessageBox.Show("Enter trigger details.");
				}
				else
				{
					MessageBox.Show("Select a folder.");
				}

				isSaved = SaveStatus.CANCEL;
			}
			return isSaved;
		}

		/// <summary>
		/// Cancels the save function
		/// </summary>
		public virtual void Cancel()
		{
			// Cancel writes nothing back; it only raises onCancel.
			if (onCancel != null)
			{
				onCancel();
			}
		}

		#region IDialogContentProvider implementation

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

		CallDefaultButtonCommandDelegate IDialogContentProvider.CallDefaultButtonCommand
		{
			get;
			set;
		}

		bool IDialogContentProvider.CanExecuteCommand(ICommand cmd)
		{
			// Only OK and Cancel are enabled.
			if (cmd == Commands.CancelCommand || cmd == Commands.AcceptCommand)
			{
				return true;
			}

			return false;
		}

		Control IDialogContentProvider.ContentPresenter
		{
			get
			{
				return this;
			}
		}

		CommandResult IDialogContentProvider.ExecuteCommand(DialogWindow d, ICommand cmd)
		{
			SaveStatus sts = SaveStatus.OK;

			if (cmd == Commands.AcceptCommand)
			{
				// Any status other than OK returns DIALOG_OPEN_ERR instead of closing.
				sts = Save();
				if(sts == SaveStatus.OK)
				{
					return CommandResult.DIALOG_CLOSE_OK;
				}
				else
				{
					return CommandResult.DIALOG_OPEN_ERR;
				}
			}
			else if (cmd == Commands.CancelCommand)
			{
				Cancel();
				return CommandResult.DIALOG_CLOSE_CANCEL;
			}
			return CommandResult.DIALOG_OPEN_ERR;
		}

		Size IDialogContentProvider.PreferredSize
		{
			get
			{
				return new Size(650, 650);
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		string IDialogContentProvider.Title
		{
			get { return "Exchange Trigger"; }
		}
		#endregion
		/// <summary>
		/// Handles the Click event of the chkIsSynchronous control.
		/// Ticking or unticking the box marks the data as dirty.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void chkIsSynchronous_Checked(object sender, RoutedEventArgs e)
		{
			this._isDirty = true;
		}

		/// <summary>
		/// Handles the LostFocus event of the expKAInteral.
		/// Sets the textbox text to the expressssion and marks the data as dirty.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void expKAInteral_LostFocus(object sender, RoutedEventArgs e)
		{
			// The text is copied and the flag is set on every focus loss, even when the text is
			// unchanged.
			if(expKAInterval.PART_TextBox.Text != null)
			{
				configData.ExConfig.KeepAlive_Exp = expKAInterval.PART_TextBox.Text;
				_isDirty = true;
			}
		}
	}
}
