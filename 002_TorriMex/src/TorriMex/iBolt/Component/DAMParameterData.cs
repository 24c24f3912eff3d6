/*
 * Holds one DAM parameter's definition and its current value, which lives in two iBExpression
 * objects: one for input and one for output. Direction ("In", "Out" or "Both") decides which
 * expression the view properties ParameterValue, DisplayParamValue, DisplayComboValue and
 * ParameterExp read and write. For combo-style parameters, ItemList holds stored codes and
 * DisplayList holds the labels at matching positions, and the two private helpers translate
 * between them. Properties marked XmlIgnore are views or UI state that XML serialization leaves
 * out. The nested combo list builds code/label pairs from comma-separated strings.
 */
using System;
using System.Windows;
using System.Diagnostics;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Utils;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace TorriMex.iBolt.Component
{
    /// <summary>
    /// The debugger summary evaluates ParameterValue, which reads as null for any Direction other
    /// than "In" or "Out".
    /// </summary>
    [DebuggerDisplay("Parameter Name={ParameterName} Value={ParameterValue}")]
    public class DAMParameterData: iBBaseData
    {
        #region Fields
        private int parameterID;
        /// <summary>
        /// Kept as the string form of a MagicType; ParameterType parses it back through
        /// iBUtility.GetIBDataType on each read.
        /// </summary>
        private string parameterType;
        private string parameterPicture;
        private string direction;
        /// <summary>
        /// Both expressions start as non-null, empty expressions created by the constructor.
        /// </summary>
        private iBExpression in_Expression;
        private iBExpression out_Expression;
        private string xsdElementName;
        private int displaySequenceID;
        private int visibility;
        private int mandatory;
        /// <summary>
        /// Holds the raw selection code as it was set, such as "E", "C" or "P"; the property getter
        /// expands it to a longer name.
        /// </summary>
        private string parameterValueSelectionType;
        private string parameterName;
        /// <summary>
        /// DisplayList and ItemList are parallel: the label at position i belongs to the code at
        /// position i.
        /// </summary>
        private List<string> displayList;
        private List<string> itemList;
        private string comboBoxValue;
        private int selInd;
        private int dependentParameterID;
        private List<string> dependentParameterValues, dependentValueSelectionType;
        private List<string> inOut;
        private string linkedParameterID;
        #endregion
        #region Properties

        public string LinkedParameterID
        {
            get { return linkedParameterID; }
            set { linkedParameterID = value; }
        }

        [XmlIgnore]
        public int SelInd
        {
            get { return selInd; }
            set { selInd = value; }
        }

        [XmlIgnore]
        public string ComboBoxValue
        {
            get { return comboBoxValue; }
            // Writes straight into the in_Expression field, creating the expression if it is
            // absent, so no change notification is raised and the In_Expression setter is not
            // re-entered.
            set
            {
                comboBoxValue = value;
                if (this.in_Expression != null)
                {
                    this.in_Expression.ExpressionVal = value;
                }
                else
                {
                    this.in_Expression = new iBExpression();
                    this.in_Expression.ExpressionVal = value;
                }
            }
        }

        public string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value; }
        }
        public MagicType ParameterType
        {
            get
            {
                return iBUtility.GetIBDataType(parameterType);
            }
            set
            {
                parameterType = value.ToString();
            }
        }
        public string ParameterPicture
        {
            get { return parameterPicture; }
            set { parameterPicture = value; }
        }
        public string Direction
        {
            get { return direction; }
            set { direction = value; }
        }


        public iBExpression In_Expression
        {
            get { return in_Expression; }
            set
            {
                in_Expression = value;
                // The resolved type is "Combo" for a stored "C" or "Combo". Copying ExpressionVal
                // through ComboBoxValue keeps the combo selection in step with the new expression;
                // the write back into in_Expression stores the value it already holds.
                if (ParameterValueSelectionType == "Combo")
                    ComboBoxValue  = in_Expression.ExpressionVal;
                OnPropertyChanged("In_Expression");
            }
        }
        public iBExpression Out_Expression
        {
            get { return out_Expression; }
            set
            {
                out_Expression = value;

                OnPropertyChanged("Out_Expression");
            }
        }

        public string XSDElementName
        {
            get { return xsdElementName; }
            set { xsdElementName = value; }
        }

        public int DisplaySequenceID
        {
            get { return displaySequenceID; }
            set { displaySequenceID = value; }
        }

        public int Visibility
        {
            get { return visibility; }
            set { visibility = value; }
        }

        public int Mandatory
        {
            get { return mandatory; }
            set { mandatory = value; }
        }

        public string ParameterValueSelectionType
        {
            get
            {


                string Exp = "";

                // For example, "C" becomes "Combo", "P" becomes "Picklist" and "E" becomes "EA".
                // Any other value, including null or an already long name, comes back unchanged,
                // because the setter stores exactly what it is given.
                switch (parameterValueSelectionType)
                {

                    case "E":
                        Exp = "EA";
                        break;
                    case "C":
                        Exp = "Combo";
                        break;

                    case "P":
                        Exp = "Picklist";
                        break;
                    default:
                        Exp = parameterValueSelectionType;
                        break;
                }


                return Exp;
            }
            set
            {

                parameterValueSelectionType = value;
            }
        }

        public int ParameterID
        {
            get { return parameterID; }
            set { parameterID = value; }
        }

        [XmlIgnore]
        public string DisplayParamValue
        {

            get
            {
                // For "Both" the read comes from Out_Expression, while the setter writes to both
                // expressions; any other Direction reads as empty and ignores writes.
                switch (this.Direction)
                {
                    case "In":
                        return In_Expression.DisplayExpVal;
                    case "Out":
                        return Out_Expression.DisplayExpVal;
                    case "Both":
                        return Out_Expression.DisplayExpVal;

                    default:
                        return string.Empty;
                }
              
            }
            set
            {
                OnPropertyChanged("DisplayParamValue");
                switch (this.Direction)
                {
                    case "In":
                        In_Expression.DisplayExpVal = value;
                        break;
                    case "Out":
                        Out_Expression.DisplayExpVal = value;
                        break;
                    case "Both":
                        In_Expression.DisplayExpVal = value;
                        Out_Expression.DisplayExpVal = value;
                        break;
                }
            }
        }


        [XmlIgnore]
        public string DisplayComboValue
        {

            get
            {
                // Reads the stored code from the expression chosen by Direction ("Both" uses
                // Out_Expression) and turns it into its DisplayList label.
                switch (this.Direction)
                {
                    case "In":
                        return ConverTo(In_Expression.ExpressionVal); ;
                    case "Out":
                        return ConverTo(Out_Expression.ExpressionVal);
                    case "Both":
                        return ConverTo(Out_Expression.ExpressionVal);

                    default:
                        return string.Empty;

                }

            }
            set
            {
                // A null selection is ignored. Otherwise the label is mapped back to its code
                // before it is stored, and the notification is raised under DisplayParamValue so
                // bound display text refreshes.
                if (value != null)
                {
                    value = ConvertBack(value);
                    switch (this.Direction)
                    {
                        case "In":
                            In_Expression.ExpressionVal = value;
                            break;
                        case "Out":
                            Out_Expression.ExpressionVal = value;
                            break;
                        case "Both":
                            In_Expression.ExpressionVal = value;
                            Out_Expression.ExpressionVal = value;
                            break;
                    }
                    OnPropertyChanged("DisplayParamValue");
                }
            }
        }

        /// <summary>
        /// Maps a stored item code to the label at the same position in DisplayList. This relies on
        /// the two lists being parallel; a code that is not in ItemList is shown as it is.
        /// </summary>
        private string ConverTo(string value)
        {
            int index = itemList.IndexOf(value);
            return index < 0 ? value : displayList[index];
        }

        /// <summary>
        /// Inverse of ConverTo: finds the label's position in DisplayList and returns the code at
        /// the same position in ItemList. The label must be present in DisplayList, because unlike
        /// ConverTo there is no fallback that returns the input.
        /// </summary>
        private string ConvertBack(string value)
        {
            int index = displayList.IndexOf(value);
            return itemList[index];
        }
        






        [XmlIgnore]

        public iBExpression ParameterExp
        {
            get
            {
                

                // For "Both" the input expression is returned. The setter assigns through both
                // properties, so each one raises its own change notification after the
                // ParameterExp notification.
                switch (this.Direction)
                {
                    case "In":
                        return In_Expression;
                    case "Out":
                        return Out_Expression;
                    case "Both":
                        return In_Expression;

                    default:
                        return null;
                }
              
            }
            set
            {
                OnPropertyChanged("ParameterExp");
                switch (this.Direction)
                {
                    case "In":
                        In_Expression = value;
                        break;
                    case "Out":
                        Out_Expression = value;
                        break;
                    case "Both":
                        In_Expression = value;
                        Out_Expression = value;
                        break;
                }
            }
        }

        string parameterValue = null;
        [XmlIgnore]
        public string ParameterValue
        {
            get
            {
                
                // Only "In" and "Out" are mapped; for "Both" or any other Direction the getter
                // overwrites the cached field with null and returns null.
                if (this.Direction == "In")
                {
                    parameterValue = this.InExpressionValue;
                }
                else if (this.Direction == "Out")
                {
                    parameterValue = this.OutExpressionValue;
                }

                else
                {
                    parameterValue = null;
                }

                return parameterValue;

            }
            set
            {
                OnPropertyChanged("ParameterValue");
                // Writes go through InExpressionValue or OutExpressionValue, which normalize the
                // text and stamp the type and direction onto the expression.
                if (this.Direction == "In")
                {
                    this.InExpressionValue = value;
                }
                else if (this.Direction == "Out")
                {
                    this.OutExpressionValue = value;
                }
                else {
                    parameterValue= value;
                }

            }
        }

        [iBUtils("textBoxParameterValue", "ParameterName")]
        [XmlIgnore]
        public string InExpressionValue
        {
            get
            {
                if (this.In_Expression != null)
                    return this.In_Expression.ExpressionVal;
                return null;
            }

            set
            {
                // Assigning through the In_Expression property rather than the field raises its
                // change notification and runs its Combo check.
                if (this.In_Expression == null)
                    In_Expression = new iBExpression();
                // Null and empty both end up as an empty string, so this setter never stores null
                // in ExpressionVal.
                if (value == null || value == string.Empty)
                {
                    value = string.Empty;
                }

                this.In_Expression.ExpressionVal = value;
                // ExpectedType and Direction are refreshed on every write, so after a value is set
                // here the expression carries the parameter's current type and direction.
                this.In_Expression.ExpectedType = this.ParameterType;
                this.In_Expression.Direction = Direction;

            }
        }
        [XmlIgnore]
        [iBUtils("textBoxParameterValue", "ParameterName")]
        public string OutExpressionValue
        {
            get
            {
                if (this.Out_Expression != null)
                    return this.Out_Expression.ExpressionVal;
                return null;
            }

            set
            {
                if (this.Out_Expression == null)
                    this.Out_Expression = new iBExpression();
                if (value == null || value == string.Empty)
                {
                    value = string.Empty;
                }
                // Applies the same normalization and stamping as InExpressionValue, here to the
                // output expression.
                this.Out_Expression.ExpressionVal = value;
                this.Out_Expression.ExpectedType = this.ParameterType;
                this.Out_Expression.Direction = this.Direction;
            }
        }


        [XmlIgnore]
        public List<string> DisplayList
        {
            get { return displayList; }
            set { displayList = value; }
        }

        [XmlIgnore]
        public DAMComboValues ibDamCombo
        {
            get;
            set;
        }

        [XmlIgnore]
        public List<string> ItemList
        {
            get { return itemList; }
            set { itemList = value; }
        }

        public int DependentParameterID
        {
            get { return dependentParameterID; }
            set { dependentParameterID = value; }
        }



        public List<string> DependentValueSelectionType
        {
            get { return dependentValueSelectionType; }
            set { dependentValueSelectionType = value; }
        }


        public List<string> DependentParameterValues
        {
            get { return dependentParameterValues; }
            set { dependentParameterValues = value; }
        }


        public List<string> InOut
        {
            get { return inOut; }
            set { inOut = value; }
        }
        #endregion
        public DAMParameterData()
        {
            // Both expressions are assigned through their properties, so change notifications fire
            // here. Because parameterValueSelectionType is still null at this point, the Combo
            // branch in the In_Expression setter is skipped. Each expression starts with an empty,
            // non-null value.
            this.Out_Expression = new iBExpression();
            this.Out_Expression.ExpressionVal = string.Empty;
            this.In_Expression = new iBExpression();
            this.In_Expression.ExpressionVal = string.Empty;


        }
         
         /// <summary>
         /// Dropdown entry list in which each iBCombo pairs a display label with a value typed
         /// according to VariableType.
         /// </summary>
         public class VariableRepositoryItemTypeComboList : List<iBCombo>
        {
             public VariableRepositoryItemTypeComboList()
            {
                    
            }

            public static VariableRepositoryItemTypeComboList PreparDynamicCombo(string dList, string iList,VariableType itemtype)
            {
                // Both strings are split on commas without trimming, and entries are paired by
                // position, so dList needs at least as many entries as iList. Example: dList
                // "Yes,No", iList "1,0" and Numreic give two combos, "Yes" with
                // IBConvertToint("1") and "No" with IBConvertToint("0").
                string[] iListarray = iList.Split(",".ToCharArray());

                string[] dListarray = dList.Split(",".ToCharArray());

                VariableRepositoryItemTypeComboList ComboList = new VariableRepositoryItemTypeComboList();


                for (int i = 0; i < iListarray.Length; i++)
                {
                    string itemvalue = iListarray[i];
                    string dispValue = dListarray[i];
                    iBCombo Combo = new iBCombo() { DisplayValue = dispValue };
                    // A VariableType outside these three cases leaves the combo with only its
                    // DisplayValue set.
                    switch (itemtype)
                    {
                        case VariableType.String: Combo.SelectedValue_String = itemvalue;
                            break;
                        case VariableType.Numreic: Combo.SelectedValue_Int = iBUtility.IBConvertToint(itemvalue);
                            break;
                        case VariableType.Boolean: Combo.SelectedValue_Boolean = iBUtility.IBConvertToBoolean(itemvalue);
                            break;
                    }
                    ComboList.Add(Combo);
                }

               
                return ComboList;
            }
        }


    }
}
