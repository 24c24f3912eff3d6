/*
 * Gives a text box and a button for editing the bound SelectedExpression, and raises
 * PropertyChanged through OnPropertyChanged. On a click, the button fills an expression editor
 * dialog with lists taken from the expression's data provider: function names, environment names,
 * flow, global and context variables, ODS entries and mapper source nodes. When the user confirms,
 * the dialog's text is written back into DisplayExpVal. When the control gets focus, it passes
 * focus to the text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using iBoltParser;
using TorriMex.ExpressionAssistor;
using TorriMex.iBolt.Converters;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Controls
{    
    /// <summary>
    /// Expression.xaml 的交互逻辑
    /// </summary>

    public partial class Expression : UserControl, INotifyPropertyChanged
    {
        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying nothing and checking for null first means the event is raised only when a
        /// handler is attached, so a control with no listeners does not throw.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion Implementation of INotifyPropertyChanged

        #region Dependency Properties


        /// <summary>
        /// Registered with null metadata, so the property has no change callback and its default
        /// value is null.
        /// </summary>
        public static readonly DependencyProperty SelectedExpressionProperty = DependencyProperty.Register("SelectedExpression", typeof(iBExpression), typeof(Expression), null);

        public iBExpression SelectedExpression
        {
            get
            {
                return (iBExpression)GetValue(SelectedExpressionProperty);
            }
            set
            {
                SetValue(SelectedExpressionProperty, value);
            }
        }

        #endregion Dependency Properties

        #region Control Element Name

        private const string ElementTextBox = "PART_TextBox";
        private const string ElementExpButton = "PART_Button";
        private const string ElementGrid = "PART_Grid";

        #endregion Control Element Name

        #region C'tors

        /// <summary>
        /// Normal contructor
        /// </summary>
        public Expression()
        {
            InitializeComponent();

            // Bindings inside the text box then resolve against this control, so they can reach
            // SelectedExpression.
            this.PART_TextBox.DataContext = this;
        }

        /// <summary>
        /// Another contructor. The parameters are not used.
        /// </summary>
        /// <param name="ExpressionReturnType">Data Type</param>
        /// <param name="ExpressionDirection">Declare initial, input, output, input-output type</param>
        public Expression(MagicType ExpressionReturnType, Direction ExpressionDirection)
            : this()
        {
            // Set data context to this
            this.PART_TextBox.DataContext = this;
        }

        #endregion

        #region Button Event Handle

        
        /// <summary>
        /// Also run for a grid cell's "..." (iBFlowDataService), on an Expression made for the row.
        /// </summary>
        public void ExpButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedExpression must not be null here. The expected-type value is formatted as a
            // decimal number, parsed back, and cast to a char. For example, an underlying value of
            // 65 becomes "65", then 65, then 'A', and that one-character string goes to the
            // dialog.
            string strret=Convert.ToChar(int.Parse(((Int32)this.SelectedExpression.ExpectedType).ToString("d"))).ToString();
            CommonDataProvider dp = this.SelectedExpression.DataProvider;
            Parser parser = new Parser();
            ExpConverter converter = new ExpConverter(parser);
            converter.DataProvider = dp;

            // Load builtin functions, user define functions, environment variables, flow variables, global variables.

            ExpressionEditorDialog expressEditorDialog = new ExpressionEditorDialog(iBGlobalFactory.getComponentModel(), parser, this.PART_TextBox.Text,strret);
            
            // One provider is reused for three variable lists. Each RepositoryType assignment
            // below must come before its GetList call, or the dialog gets the wrong repository's
            // variables.
            VariableListDataProvider varDataProvider = new VariableListDataProvider(dp);  //current repository
            ODSListDataProvider odsDataProvider = new ODSListDataProvider(dp);

            expressEditorDialog.SetFunctionList(iBUtility.GetFunctionNames());
            expressEditorDialog.SetEnvVariableList(iBUtility.GetLogNamesDic(iBConstants.iBoltMagicINI));
            
            varDataProvider.RepositoryType = RepositoryType.FlowVariables;
            expressEditorDialog.SetVariableList(varDataProvider.GetList());

            varDataProvider.RepositoryType = RepositoryType.GlobalVariable;
            expressEditorDialog.SetGlobalVariableList(varDataProvider.GetList());

            varDataProvider.RepositoryType = RepositoryType.ContextVariable;
            expressEditorDialog.SetContextVariableList(varDataProvider.GetList());
            expressEditorDialog.SetODSList(odsDataProvider.GetList());
            expressEditorDialog.SetFuncDescFilePath(iBConstants.iBoltRootPath);
            // This passes null instead of an empty list when the provider has no mapper reference.
            expressEditorDialog.SetSourceNodes(buildSourceNodes(dp));
            // DisplayExpVal is set only when the dialog returns true and also reports IsOk. In any
            // other case the expression keeps its previous text.
            if (expressEditorDialog.ShowEditorDialog().Value)
            {
                if (expressEditorDialog.IsOk)
                {
                    // Set expression value
                    this.SelectedExpression.DisplayExpVal=expressEditorDialog.Text;
                }
            }
        }

        /// <summary>
        /// This function gets list of source nodes to use in the expression editor.
        /// </summary>
        private List<string> buildSourceNodes(CommonDataProvider dataProvider)
        {
            // Returns null when there is no mapper. Otherwise it returns one display name per
            // mapper node in NodesList order, or an empty list if there are no nodes.
            if (dataProvider.MapperReference == null)
            {
                return null;
            }
            List<string> sourceNodes = new List<string>();
            foreach (TorriMex.iBolt.NodeTypes.Mapper.Expressions.ExpressionStruct eStruct in dataProvider.MapperReference.NodesList)
            {
                sourceNodes.Add(eStruct.displayName);
            }
            return sourceNodes;
        }

        #endregion Button Event Handle

        /// <summary>
        /// 获取焦点时将焦点交给文本框
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // The base handler is not called, so focus always moves straight on to the inner text
            // box.
            this.PART_TextBox.Focus();
        }
    }

}
