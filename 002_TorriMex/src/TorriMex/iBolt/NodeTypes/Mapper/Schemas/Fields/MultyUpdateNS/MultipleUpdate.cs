/*
 * Edits a complex field's list of MultyUpdate rows from the property grid. The editor clones the
 * rows, shows them in a MultyUpdateList inside a modal WPF window, and replaces the field's list
 * with the clones only when the dialog returns true. Each MultyUpdate row pairs a target variable
 * expression with a value expression and a logical condition. Reading VarDisplay looks up the
 * named variable to set the value expression's expected type.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.NodeTypes.Mapper.Expressions;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.MultyUpdate;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.MultyUpdateNS
{
    /// <summary>
    /// Modal property-grid editor for ComplexField.MultpUpdates.
    /// </summary>
    class MultyUpdateEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;

        /// <summary>
        /// Modal style makes the property grid show a button that opens EditValue.
        /// </summary>
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Returns the incoming value unchanged. The result is applied by assigning the field's
        /// list directly and marking it dirty. The edited instance must be a ComplexField, or the
        /// cast throws.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (editorService != null)
            {
                ComplexField cField = (ComplexField)context.Instance;

                // A field without rows gets an empty list, so the dialog and the copy always have
                // a collection to work on.
                if (cField.MultpUpdates == null)
                {
                    cField.MultpUpdates = new ObservableCollection<MultyUpdate>();
                }

                // The dialog edits clones, so Cancel leaves the field's rows as they were.
                ObservableCollection<MultyUpdate> cpylines = copyLines(cField.MultpUpdates, cField);

                Window win = new Window();
                win.ResizeMode = ResizeMode.NoResize;
                win.Title = "Source Properties";
                win.SizeToContent = SizeToContent.WidthAndHeight;

                MultyUpdateList lines = new MultyUpdateList(win, cpylines, cField);

                win.Content = lines;
                // ShowDialog returns the DialogResult the list control set: true for OK, false for
                // Cancel.
                if (win.ShowDialog().Value)
                {
                    cField.MultpUpdates = cpylines;
                    cField.isDirty = true;
                }


            }

            return value;
        }

        /// <summary>
        /// Before cloning, each original row is given the parent field and a new provider wrapping
        /// the mapper's CommonData with a manager for that field. The clones get a default provider
        /// from their constructor, and MultyUpdateList replaces it.
        /// </summary>
        private ObservableCollection<MultyUpdate> copyLines(ObservableCollection<MultyUpdate> multyUpdates, Field parentField)
        {
            ObservableCollection<MultyUpdate> result = new ObservableCollection<MultyUpdate>();
            foreach (MultyUpdate item in multyUpdates)
            {
                item.parentField = parentField;
                item.DataProvider = new TorriMex.iBolt.Classes.CommonDataProvider(parentField.SchemaParent.MapperParent.CommonData);
                MapperExpressionManager eman = new MapperExpressionManager(parentField);
                item.DataProvider.SetMapperExpressionManager(eman);
                result.Add((MultyUpdate)item.Clone());

            }

            return result;
        }
    }

    /// <summary>
    /// One update row: a variable to write, an expression for its value and a logical condition,
    /// plus the field and provider used while editing. Only ID and the three expressions are
    /// serialized.
    /// </summary>
    public class MultyUpdate : ICloneable
    {

        [XmlIgnore]
        public Field parentField;


        [XmlIgnore]
        public CommonDataProvider DataProvider { get; set; }


        /// <summary>
        /// Fixed by the constructor to all variables and VariableListDataProvider, so the variable
        /// picker lists every variable.
        /// </summary>
        [XmlIgnore]
        public PickListFilter Filters { get; private set; }

        [XmlIgnore]
        public Type PickListDataType { get; private set; }


        /// <summary>
        /// Clone does not copy ID, so copies hold the default 0.
        /// </summary>
        public int ID { get; set; }


        public TorriMex.iBolt.Classes.iBExpression VariableExp { get; set; }

        public TorriMex.iBolt.Classes.iBExpression Expression { get; set; }

        public TorriMex.iBolt.Classes.iBExpression Condition { get; set; }

        private object expressionObj_getDataProvider()
        {
            NodeTypes.Mapper.Expressions.MapperExpressionManager eman = new NodeTypes.Mapper.Expressions.MapperExpressionManager(parentField);
            DataProvider.SetMapperExpressionManager(eman);
            return DataProvider;

        }


        /// <summary>
        /// Each read first updates the value expression's expected type from the chosen variable.
        /// VariableExp must be set.
        /// </summary>
        public string VarDisplay
        {
            get
            {
                setExpressionExpectedType();
                return VariableExp.DisplayExpVal;
            }
        }

        public MultyUpdate()
        {
            Filters = PickListFilter.ALLVariables;
            PickListDataType = typeof(VariableListDataProvider);
            DataProvider = new CommonDataProvider();
        }

        /// <summary>
        /// The parent field is shared with the original, and each expression is cloned when
        /// present. The data provider is a new one from the constructor.
        /// </summary>
        public object Clone()
        {
            return new MultyUpdate()
            {
                parentField = parentField,
                VariableExp = this.VariableExp != null ? (TorriMex.iBolt.Classes.iBExpression)this.VariableExp.Clone() : null,
                Expression = this.Expression != null ? (TorriMex.iBolt.Classes.iBExpression)this.Expression.Clone() : null,
                Condition = this.Condition != null ? (TorriMex.iBolt.Classes.iBExpression)this.Condition.Clone() : null
            };
        }

        /// <summary>
        /// The first letter of the variable text picks the repository: F for flow, C for context, G
        /// for global. Other letters keep the provider's own setting. The full text is then looked
        /// up. When a variable is found, the value expression expects its type; when none is found,
        /// the type stays as it was. Empty text does nothing, and any error is shown in a message
        /// box.
        /// </summary>
        private void setExpressionExpectedType()
        {
            try
            {
                string varDisplay = VariableExp.DisplayExpVal;
                VariableListDataProvider dp = new VariableListDataProvider(DataProvider);

                if (!string.IsNullOrEmpty(varDisplay))
                {
                    switch (varDisplay.Substring(0, 1))
                    {
                        case "F":
                            dp.RepositoryType = RepositoryType.FlowVariables; break;
                        case "C":
                            dp.RepositoryType =  RepositoryType.ContextVariable; break;
                        case "G":
                            dp.RepositoryType = RepositoryType.GlobalVariable; break;
                        default: break;
                    }

                    Repositories.VariableRepositoryItem var = (Repositories.VariableRepositoryItem)dp.GetItem(VariableExp.DisplayExpVal);
                    if (var != null)
                    {
                        Expression.ExpectedType = var.DataType.MagicType;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("error setExpressionExpectedType" + ex.Message);
            }
        }
    }


}
