using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TorriMex.iBolt;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.Controls
{
	/// <summary>
	/// Interaction logic for PickList.xaml
	/// </summary>
	public partial class PickList : UserControl, INotifyPropertyChanged
	{
        #region Private variables

        /// <summary>
        /// These must match the x:Name values in PickList.xaml, because FindName looks the elements
        /// up by them.
        /// </summary>
        private const string ElementTextBlock = "PART_TextBlock";
        private const string ElementPickListButton = "PART_Button";
        private const string ElementGrid = "PART_Grid";

        private System.Type pickListXAMLType;
        private object selectedObject;
        private bool parseString;
        private ButtonDirection _buttonafterText;
        #endregion

        /// <summary>
        /// Raised by the button in place of the picker when a screen handles it; data is the
        /// current SelectedObject.
        /// </summary>
        public event PickListButtonClicked ButtonClicked;
        public delegate void PickListButtonClicked(object sender, RoutedEventArgs e, object data);

        #region Dependancy properties

        public static readonly DependencyProperty FiltersProperty = DependencyProperty.Register("Filters", typeof(PickListFilter), typeof(PickList), new UIPropertyMetadata(PickListFilter.ALLVariables));
        public static readonly DependencyProperty ExpectedReturnTypeProperty = DependencyProperty.Register("ExpectedReturnType", typeof(MagicType), typeof(PickList), new UIPropertyMetadata(MagicType.None));
        public static readonly DependencyProperty PickListDataTypeProperty = DependencyProperty.Register("PickListDataType", typeof(System.Type), typeof(PickList), new UIPropertyMetadata(null));
        public static readonly DependencyProperty SelectedExpressionProperty = DependencyProperty.Register("SelectedExpression", typeof(TorriMex.iBolt.Classes.iBExpression), typeof(PickList));
                       
        #endregion

        /// <summary>
        /// constructor used form the Linage - Expression Builder, Value Selector
        /// </summary>
        public PickList()
		{
			this.InitializeComponent();

            // Setting this lets bindings on the text box resolve against this control's own
            // properties.
            this.PART_TextBlock.DataContext = this;
        }

        /// <summary>
        ///  constructor used from Expression Builder, Field Mapping
        /// </summary>
        /// <param name="PickListDataType"></param>
        /// <param name="PickListXAMLType"></param>
        /// <param name="SelectedValue"></param>
        public PickList(System.Type PickListDataType, System.Type PickListXAMLType, object SelectedValue, PickListFilter Filters, MagicType ReturnDataType, TorriMex.iBolt.Classes.iBStep stepReference, ButtonDirection ButtonAfterText, bool ParseString)
        {
            InitializeComponent();
            this.selectedObject = SelectedValue;
            this.pickListXAMLType = PickListXAMLType;
            this.parseString = ParseString;
            this.PickListDataType = PickListDataType;
            this.Filters = Filters;
            this.ExpectedReturnType = ReturnDataType;
            this.ButtonAfterText = ButtonAfterText;
            // The picker takes the flow's data from the expression, and the expression takes it
            // from the step's flow.
            this.SelectedExpression = new TorriMex.iBolt.Classes.iBExpression();
            this.SelectedExpression.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(stepReference.FlowRef.FlowEditorPane.GetDataProvider);

            this.PART_TextBlock.DataContext = this;

        }

        #region Properties

        /// <summary>
        /// Constraints of the pickList, needed for the Value Selector Scenario
        /// </summary>
        public PickListFilter Filters
        {
            get { return (PickListFilter)GetValue(PickList.FiltersProperty); }
            set { SetValue(PickList.FiltersProperty, value); }
        }

        /// <summary>
        /// Type of return variable. needed for expression validation
        /// </summary>
        public MagicType ExpectedReturnType
        {
            get { return (MagicType)GetValue(PickList.ExpectedReturnTypeProperty); }
            set { SetValue(PickList.ExpectedReturnTypeProperty, value); }
        }

        public object SelectedObject
        {
            get { return selectedObject; }
            set { selectedObject = value; }
        }

        public System.Type PickListXAMLType
        {
            get { return pickListXAMLType; }
            set { pickListXAMLType = value; }
        }

        public bool ParseString
        {
            get { return parseString; }
            set { parseString = value; }
        }

        public System.Type PickListDataType
        {
            get { return (System.Type)GetValue(PickList.PickListDataTypeProperty); }
            set { SetValue(PickList.PickListDataTypeProperty, value); }
        }

        /// <summary>
        /// Direction of the button after the value
        /// This porperty is used in Expression Builder.
        /// </summary>
        public ButtonDirection ButtonAfterText
        {
            get
            {
                return this._buttonafterText;
            }
            set
            {
                this._buttonafterText = value;
                // Only True triggers the swap; any other value leaves the layout as it is.
                if (this._buttonafterText == ButtonDirection.True)
                {
                    this.SwapButton(this.FindName(ElementGrid) as Grid);
                }
            }
        }

        public TorriMex.iBolt.Classes.iBExpression SelectedExpression
        {
            get { return (TorriMex.iBolt.Classes.iBExpression)GetValue(PickList.SelectedExpressionProperty); }
            set { SetValue(PickList.SelectedExpressionProperty, value); }
        }

        #endregion

        /// <summary>
        /// This method is used in order to swap the button and the value of the picklist
        /// Help to know what should be the direction of the button after the value
        /// </summary>
        /// <param name="mygrid"></param>
        private void SwapButton(Grid mygrid)
        {
            ColumnDefinition old0 = mygrid.ColumnDefinitions[0];
            ColumnDefinition old1 = mygrid.ColumnDefinitions[1];

            var TextBlock = this.FindName(ElementTextBlock) as TextBox;
            var Button = this.FindName(ElementPickListButton) as Button;

            // The definitions are taken out first so the same objects can be added back in reverse
            // order. The Auto width follows the button and the star width follows the text.
            mygrid.ColumnDefinitions.Clear();

            mygrid.ColumnDefinitions.Add(old1);
            mygrid.ColumnDefinitions.Add(old0);

            // After the swap, column 0 is the star column, so the text moves there and the button
            // takes the Auto column.
            TextBlock.SetValue(Grid.ColumnProperty, 0);
            Button.SetValue(Grid.ColumnProperty, 1);
        }

        /// <summary>
        /// Method that represents the action after the button click.
        /// shows the pickList.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PickerButton_Click(object sender, RoutedEventArgs e)
		{
            // A screen that handles ButtonClicked runs its own picker instead of this one.
            if (ButtonClicked != null)
            {
                ButtonClicked(this, e, SelectedObject);
                return;
            }

            IiBPickListProperties pickListWindow = null;
            // Both the data provider and any custom picklist window are created by full name from
            // this assembly, so those types must live here and have a parameterless constructor.
            System.Reflection.Assembly dkk = System.Reflection.Assembly.GetExecutingAssembly();
            
			// Without a data provider type the click does nothing.
			if (this.PickListDataType != null)
            {
                //Create a new instance of the passed data provider type
                TorriMex.iBolt.DataProviders.ListDataProvider ldp = (TorriMex.iBolt.DataProviders.ListDataProvider)(dkk.CreateInstance(this.PickListDataType.FullName));

                // SelectedExpression must be set before the button is clicked, because the
                // provider takes its data source from it and the chosen name is written back into
                // it.
                ldp.dataProvider = SelectedExpression.DataProvider;

                // Filters and the expected return type reach only an exact
                // VariableListDataProvider; other providers list items without them.
                if (ldp.GetType() == typeof(TorriMex.iBolt.DataProviders.VariableListDataProvider))
                {
                    ((TorriMex.iBolt.DataProviders.VariableListDataProvider)ldp).Filters = this.Filters;
                   ((TorriMex.iBolt.DataProviders.VariableListDataProvider)ldp).ExpectedDataType = ExpectedReturnType;
                }

                //Retrieve the list of items
                System.Collections.Generic.List<RepositoryBaseItem> rbItems = ldp.GetList();

                //Retrieve the list of columns
                System.Collections.Generic.List<PickListColumnDefinition> ColumnDefinitions = ldp.GetPickListColumns();

                //Retrieve the title
                string Title = ldp.GetPickListTitle();

               //Check to see if we already have an item selected
                if (SelectedObject == null && this.PART_TextBlock.Text != string.Empty)
                {
                    SelectedObject = ldp.GetItem(this.PART_TextBlock.Text);
                }

					
                // A custom window type must implement IiBPickListProperties; when none is given,
                // the generic picklist is used.
                if (this.pickListXAMLType != null)
                {
                    pickListWindow = (IiBPickListProperties)(dkk.CreateInstance(this.pickListXAMLType.FullName));
                }
                else
                {
                    //Create an instance of the generic picklist
                    pickListWindow = new iBPicklistGeneric();
                }

                //Set the data
                pickListWindow.SetData(rbItems, ColumnDefinitions, Title);
                pickListWindow.OnButtonClick += picklistscreen_OnButtonClick;

                if (SelectedObject != null)
                {
                    pickListWindow.SelectedObject = SelectedObject;
                }

                //Show the picklist
                pickListWindow.ShowPickList();

                // Any button other than Select leaves the expression, the selected object and the
                // text unchanged.
                if (pickListWindow.btnPressed == ButtonPressed.Select && pickListWindow.SelectedObject != null)
                {
                    // The window's selection must be a RepositoryBaseItem, because its Name is
                    // what gets displayed and stored.
                    string selName = ((TorriMex.iBolt.Repositories.RepositoryBaseItem)pickListWindow.SelectedObject).Name;

                    // This is an exact type comparison, so only FlowListDataProvider itself gets
                    // the wrapped form; a derived provider would store the bare name.
                    if (ldp.GetType() != typeof(TorriMex.iBolt.DataProviders.FlowListDataProvider))
                    {
                        SelectedExpression.DisplayExpVal = selName;
                    }
                    else
                    {
                        // Flow names are stored wrapped rather than bare, so a flow named "Main"
                        // gives DisplayExpVal "W.?Main?", which the bound text box shows.
                        SelectedExpression.DisplayExpVal = "W.?" + selName + "?";
                    }

                    SelectedObject = pickListWindow.SelectedObject;
                }
            }
		}

        private void picklistscreen_OnButtonClick(object sender, RoutedEventArgs e)
        {
            //Do nothing
        }


        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Raise by the PropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
