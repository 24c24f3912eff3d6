/*
 * Keeps the list of configured methods that is read from and written to XML, and connects each
 * method, its condition, its parameters and their expressions to one change handler and one data
 * provider. Init must run after the object is filled, because the definition data and provider it
 * stores are needed later to add a default method, to handle a method code change and to rebuild
 * Combo lists. Every PropertyChanged raised by those inner objects is raised again on this object
 * with the inner sender kept. New parameter lists are built from the definitions: a Combo's items
 * are split on commas, or on "||" when a linked parameter ID is set and isn't "0", then paired
 * with display labels by index.
 */
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MC = TorriMex.iBolt.Utils;
using System.Collections.ObjectModel;

namespace TorriMex.iBolt.Component
{
    [XmlRoot("DAM_ActivationBLOB")]
    public class DAMConfigData : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the method and parameter definitions. It stays null until Init runs and is read
        /// whenever a list or a default method is built.
        /// </summary>
        iBComponentStepIDD componentDefinitionData;
        /// <summary>
        /// Handed to every hooked expression through GetDataProvider.
        /// </summary>
        CommonDataProvider dataProvider;

        /// <summary>
        /// Collection of Method data containing Method code and Method parameters
        /// Represents XmlElement:"Methods"
        /// </summary>
        [XmlElement("Methods")]
        [MC.iBUtils("MethodDataGrid", true)]
        public ObservableCollection<DAMMethodData> MethodsList { get; set; }

        /// <summary>
        /// Raised by item_PropertyChanged for changes in any method, condition, parameter or
        /// expression hooked here.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // Constructor
        public DAMConfigData()
        {
            // Starting with an empty list lets Count and AddDefaultMethod work on a new object.
            this.MethodsList = new ObservableCollection<DAMMethodData>();
        }

        /// <summary>
        /// Handlers aren't part of the XML, so a loaded object needs this call to restore them.
        /// Each call adds the handlers again. A Combo parameter whose method code or parameter ID
        /// has no definition makes First() throw.
        /// </summary>
        public void Init(iBComponentStepIDD componentDefinitionData, CommonDataProvider dataProvider)
        {
            this.componentDefinitionData = componentDefinitionData;
            this.dataProvider = dataProvider;

            // With no methods, only the two fields are stored.
            if (this.Count > 0)
            {
                foreach (DAMMethodData item in MethodsList)
                {
                    item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);

                    item.MethodCondition.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(GetDataProvider);
                    item.MethodCondition.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);

                    // After this hookup, changing a method's code replaces its whole parameter
                    // list.
                    item.MethodCodeChanged += new EventHandler(item_MethodCodeChanged);

                    foreach (DAMParameterData string_item in item.ParametersList)
                    {

                        // For a Combo, the lists come from the current definitions rather than the
                        // stored data, and the combo entries are then rebuilt from them.
                        if (string_item.ParameterValueSelectionType == "Combo")
                        {
                            string_item.DisplayList = PrepareDisplayList(item.MethodCode, string_item.ParameterID);
                            string_item.ItemList = PrepareItemList(item.MethodCode, string_item.ParameterID);
                            FillComboValue(string_item);
                        }
                        else if(string_item.ParameterValueSelectionType == "Picklist")
                        {
                            // A Picklist always ends with an Out_Expression that has a value. A
                            // missing expression or a null value becomes an empty string, and an
                            // existing value is kept.
                            if(string_item.Out_Expression == null || string_item.Out_Expression.ExpressionVal == null)
                            {
                                if(string_item.Out_Expression == null)
                                {
                                    string_item.Out_Expression = new iBExpression();
                                }
                                string_item.Out_Expression.ExpressionVal = string.Empty;
                            }
                        }

                        string_item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);

                        // Loaded parameters may have no ParameterExp, so it is only hooked when
                        // present.
                        if (string_item.ParameterExp != null)
                        {
                            string_item.ParameterExp.getDataProvider += new iBExpression.getOBJDataProvider(GetDataProvider);
                            string_item.ParameterExp.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
                            string_item.ParameterExp.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
                        }
                        HookOutExpression(string_item);
                    }
                }
            }
        }

        void item_MethodCodeChanged(object sender, EventArgs e)
        {
            // Values entered for the old code are not carried over. The new list holds the
            // defaults of the new code's definition, already hooked.
            DAMMethodData item = (DAMMethodData)sender;

            item.ParametersList = GetNewParameterList(this.componentDefinitionData.GetMethodDefByMethodCode(item.MethodCode).ParameterList);
        }
        /// <summary>
        /// Create default Method data
        /// </summary>
        public void AddDefaultMethod()
        {
            // The new method always takes the first definition in MethodCollection.
            DAMMethodData newMethodData = CreateDefaultMethodData();
            newMethodData.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
            newMethodData.MethodCondition.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(GetDataProvider);
            newMethodData.MethodCondition.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
            newMethodData.MethodCodeChanged += new EventHandler(item_MethodCodeChanged);
            // It is added at the end, and the next default method takes its OrderNo from the last
            // entry.
            this.MethodsList.Add(newMethodData);
        }

        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The inner sender is passed on unchanged, so listeners see which method or parameter
            // changed, not this object.
            if (this.PropertyChanged != null)
                PropertyChanged(sender, e);
        }

        public bool Contains(DAMMethodData item)
        {
            return this.MethodsList.Contains(item);
        }

        public int Count
        {
            get { return this.MethodsList.Count; }
        }

        /// <summary>
        /// Always false, so the list is always editable.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(DAMMethodData item)
        {
            return this.MethodsList.Remove(item);
        }

        /// <summary>
        /// Create default Method.
        /// First Method in MethodCollection with its default parameters
        /// </summary>
        /// <returns></returns>
        private DAMMethodData CreateDefaultMethodData()
        {
             
            // RecordISN is one more than the highest in the list, but OrderNo is one more than the
            // last entry's, not the highest. Example: entries with RecordISN 3 and 7, the last
            // having OrderNo 2, give RecordISN 8 and OrderNo 3. An empty list gives 1 and 1.
            int maxRecordISN = 0;
            int maxOrderNo = 0;

            if (this.MethodsList.Count > 0)
            {
                maxRecordISN = this.MethodsList.Max(a => a.RecordISN);

                if (this.MethodsList.Count > 0)
                    maxOrderNo = this.MethodsList.Last().OrderNo;
            }

            // MethodCollection must have at least one definition, or the index 0 lookups throw.
            return new DAMMethodData()
            {
                MethodCode = componentDefinitionData.MethodCollection[0].Code,
                OrderNo = maxOrderNo + 1,
                PublicName = componentDefinitionData.MethodCollection[0].PublicName,
                RecordISN = maxRecordISN + 1,
                ParametersList = GetNewParameterList(componentDefinitionData.MethodCollection[0].ParameterList)
            };
        }

        private ObservableCollection<DAMParameterData> GetNewParameterList(List<DAMMethodParameterDefinition> MasterParameterList)
        {
            ObservableCollection<DAMParameterData> PublicMethodParameters = new ObservableCollection<DAMParameterData>();
            int row = 0;
            // Parameters are created in DisplaySequenceID order, not in the order of the
            // definition list.
            IOrderedEnumerable<DAMMethodParameterDefinition> mmparams = MasterParameterList.OrderBy(element => element.DisplaySequenceID);

            foreach (DAMMethodParameterDefinition Parameterslist in mmparams)
            {
                DAMParameterData MethodParameters = new DAMParameterData();
                MethodParameters.ParameterID = Parameterslist.ID;
                MethodParameters.ParameterName = Parameterslist.Name;
                MethodParameters.ParameterType = iBUtility.MagicTypeStrToEnum(Parameterslist.Type);
                MethodParameters.ParameterPicture = Parameterslist.Picture;
                MethodParameters.ParameterValueSelectionType = Parameterslist.ValueSelectionType;
                MethodParameters.Direction = iBUtility.GetIBDirection(Parameterslist.InOut);
                MethodParameters.Visibility = Parameterslist.Visibility;

                // Only "EA", "Combo" and "Picklist" set ParameterValue. Any other selection type
                // leaves its default.
                switch (Parameterslist.ValueSelectionType)
                {
                    case "EA":
                        MethodParameters.ParameterValue = string.Empty;
                        break;
                    case "Combo":
                        // Example: ItemList "A,B,C" with no linked ID gives [A, B, C]. "x,1||y"
                        // with linked ID "5" gives ["x,1", "y"], because commas stay inside an
                        // item.
                        if (Parameterslist.LinkedParameterID == null || Parameterslist.LinkedParameterID == "0")
                        {
                            MethodParameters.ItemList = Parameterslist.ItemList.Split(",".ToCharArray()).ToList();
                        }
                        else
                        {
                            string[] split = new string[] { "||" };
                            MethodParameters.ItemList = Parameterslist.ItemList.Split(split, StringSplitOptions.None).ToList();
                        }
                        // When no display list is given, the items, split as above, are shown as
                        // the labels.
                        if (Parameterslist.DisplayList != null && Parameterslist.DisplayList != "")
                        {
                            // Here the labels are split on commas, whatever the linked ID is.
                            MethodParameters.DisplayList = Parameterslist.DisplayList.Split(",".ToCharArray()).ToList();
                        }
                        else
                        {
                            MethodParameters.DisplayList = MethodParameters.ItemList.ToList();
                        }


                        // The default value is the first item. SelInd is its position in
                        // ItemList.
                        MethodParameters.ParameterValue = MethodParameters.ItemList[0];
                        MethodParameters.SelInd = Convert.ToInt32(MethodParameters.ItemList.IndexOf(MethodParameters.ParameterValue));
                        // The display list must have at least as many entries as ItemList. Extra
                        // labels are ignored.
                        FillComboValue(MethodParameters);
                        break;
                    case "Picklist":
                        MethodParameters.ParameterValue = string.Empty;
                        break;
                }

                // Zero means no dependency, so the property keeps its default.
                if (Parameterslist.DependentParameterID != 0)
                {
                    MethodParameters.DependentParameterID = Parameterslist.DependentParameterID;
                }

                // These three lists, and InOut below, are comma-separated. A null source leaves
                // the property as it was.
                if (Parameterslist.DependentParameterValues != null)
                {
                    MethodParameters.DependentParameterValues = Parameterslist.DependentParameterValues.Split(',').ToList();
                }

                if (Parameterslist.DependentValueSelectionType != null)
                {
                    MethodParameters.DependentValueSelectionType = Parameterslist.DependentValueSelectionType.Split(',').ToList();
                }

                if (Parameterslist.InOut != null)
                {
                    MethodParameters.InOut = Parameterslist.InOut.Split(',').ToList();
                }

                MethodParameters.LinkedParameterID = Parameterslist.LinkedParameterID;
                // New parameters get the same provider and handler hookup that Init gives loaded
                // ones.
                MethodParameters.ParameterExp.getDataProvider += new TorriMex.iBolt.Classes.iBExpression.getOBJDataProvider(GetDataProvider);
                MethodParameters.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
                MethodParameters.ParameterExp.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
                HookOutExpression(MethodParameters);
                PublicMethodParameters.Add(MethodParameters);
                row = row + 1;
            }

            return PublicMethodParameters;
        }

        /// <summary>
        /// A "Both" parameter's output expression, new or read from XML, is another object than
        /// ParameterExp (its In side), and DisplayParamValue shows it, so it needs the provider and
        /// the change handler too.
        /// </summary>
        private void HookOutExpression(DAMParameterData parameter)
        {
            // The reference check stops a second subscription when the output expression is the
            // same object as ParameterExp.
            if (parameter.Out_Expression != null && parameter.Out_Expression != parameter.ParameterExp)
            {
                parameter.Out_Expression.getDataProvider += new iBExpression.getOBJDataProvider(GetDataProvider);
                parameter.Out_Expression.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
            }
        }

        private void FillComboValue(DAMParameterData MethodParameters)
        {
            // ItemList sets the count. Entry i pairs label i with value i, and the result replaces
            // any earlier combo list.
            int count = MethodParameters.ItemList.Count;
            DAMCombo combo = null;
            DAMComboValues comboValues = new DAMComboValues();
            for (int i = 0; i < count; i++)
            {
                combo = new DAMCombo() { Display = MethodParameters.DisplayList[i], Value = MethodParameters.ItemList[i] };
                comboValues.Add(combo);
            }
            MethodParameters.ibDamCombo = comboValues;
        }

        private List<string> PrepareDisplayList(int mthcode, int parameterid)
        {
            // Both lookups use First(), so an unknown method code or parameter ID throws
            // InvalidOperationException instead of returning an empty list.
            var _Methods = from _Instance in this.componentDefinitionData.MethodCollection
                           where _Instance.Code == mthcode
                           select _Instance;
            var ParameterquaryProps = from _paramInstance in _Methods.First().ParameterList
                                      where _paramInstance.ID == parameterid
                                      select _paramInstance;

            var displaylist = ParameterquaryProps.First().DisplayList;
            var itemlist = ParameterquaryProps.First().ItemList;

            // A null DisplayList falls back to the raw item string, so the labels match the
            // values.
            if (displaylist == null)
            {
                displaylist = itemlist;
            }

            // Uses the same separators as ItemList, so the labels and values stay aligned by
            // index. As on creation, no linked ID or "0" means comma-separated.
            if (ParameterquaryProps.First().LinkedParameterID != null && ParameterquaryProps.First().LinkedParameterID != "0")
            {
                string[] split = new string[] { "||" };
                // Example: a null DisplayList, ItemList "a||b" and linked ID "3" give [a, b].
                return
                displaylist.Split(split, StringSplitOptions.None).ToList();
            }
            else
            {
                return
                displaylist.Split(",".ToCharArray()).ToList();
            }
        }

        private List<string> PrepareItemList(int mthcode, int parameterid)
        {
            var _Methods = from _Instance in this.componentDefinitionData.MethodCollection
                           where _Instance.Code == mthcode
                           select _Instance;
            var ParameterquaryProps = from _paramInstance in _Methods.First().ParameterList
                                      where _paramInstance.ID == parameterid
                                      select _paramInstance;
            // The split rule matches GetNewParameterList, so a reloaded Combo gets the same values
            // it had when it was created.
            if (ParameterquaryProps.First().LinkedParameterID != null && ParameterquaryProps.First().LinkedParameterID != "0")
            {
                string[] split = new string[] { "||" };
                return
                ParameterquaryProps.First()
                        .ItemList.Split(split, StringSplitOptions.None).ToList();
            }
            else
            {
                return
                ParameterquaryProps.First()
                        .ItemList.Split(",".ToCharArray()).ToList();
            }
        }

        /// <summary>
        /// This is the target of every getDataProvider subscription here. It returns null until
        /// Init has stored a provider.
        /// </summary>
        private object GetDataProvider()
        {
            return this.dataProvider;
        }
    }
}
