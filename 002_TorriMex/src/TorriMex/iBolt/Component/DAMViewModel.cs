using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Component
{
    /// <summary>
    /// What DAMView shows and edits: the step's method rows (ConfigurationData, read from the
    /// DAM_ActivationBLOB of the step's configuration XML), the selected row, the component's
    /// method definitions and the method names offered in the Name column. Any change inside the
    /// configuration raises PropertyChanged.
    /// </summary>
    public class DAMViewModel : iBBaseData
    {
        private readonly iBStepConfigInfo stepConfigInfo;
        private DAMMethodData selectedMethod;

        public DAMViewModel(iBStepConfigInfo stepConfigInfo, iBStep stepRef, CommonDataProvider dataProvider)
        {
            this.stepConfigInfo = stepConfigInfo;
            ComponentDefinitionData = stepConfigInfo.MethodDefinitions ?? new iBComponentStepIDD();
            XmlNode blob = stepConfigInfo.ConfigXML == null ? null : stepConfigInfo.ConfigXML.SelectSingleNode("DAM_ActivationBLOB");
            ConfigurationData = (blob == null ? null : iBUtility.FromXml<DAMConfigData>(stepConfigInfo.ConfigXML, false)) ?? new DAMConfigData();
            ConfigurationData.Init(ComponentDefinitionData, dataProvider);
            ConfigurationData.PropertyChanged += (sender, e) => OnPropertyChanged("ConfigurationData");

            MethodComboList = new ObservableCollection<DAMMethodMaster>(
                ComponentDefinitionData.MethodCollection.OrderBy(m => m.OrderIndex)
                    .Select(m => new DAMMethodMaster { MethodCode = m.Code, MethodName = m.PublicName }));
            SelectedMethod = ConfigurationData.MethodsList.FirstOrDefault();
        }

        public DAMConfigData ConfigurationData { get; private set; }

        public iBComponentStepIDD ComponentDefinitionData { get; private set; }

        public ObservableCollection<DAMMethodMaster> MethodComboList { get; private set; }

        public DAMMethodData SelectedMethod
        {
            get { return selectedMethod; }
            set
            {
                if (selectedMethod != value)
                {
                    selectedMethod = value;
                    OnPropertyChanged("SelectedMethod");
                }
            }
        }

        /// <summary>
        /// Adds a row for the first method definition and selects it; nothing when the component
        /// defines no method.
        /// </summary>
        public void AddNewMethod()
        {
            if (ComponentDefinitionData.MethodCollection.Count == 0)
                return;
            ConfigurationData.AddDefaultMethod();
            SelectedMethod = ConfigurationData.MethodsList.Last();
        }

        public void MoveUp(MoveDirection direction)
        {
            Move(direction);
        }

        public void MoveDown(MoveDirection direction)
        {
            Move(direction);
        }

        /// <summary>
        /// Swaps the selected row with its neighbour and swaps their OrderNo, so the numbers stay
        /// in row order; nothing at the first (up) or last (down) row.
        /// </summary>
        private void Move(MoveDirection direction)
        {
            ObservableCollection<DAMMethodData> methods = ConfigurationData.MethodsList;
            int index = methods.IndexOf(SelectedMethod);
            int other = direction == MoveDirection.MoveUp ? index - 1 : index + 1;
            if (index < 0 || other < 0 || other >= methods.Count)
                return;
            DAMMethodData neighbour = methods[other];
            int order = SelectedMethod.OrderNo;
            SelectedMethod.OrderNo = neighbour.OrderNo;
            neighbour.OrderNo = order;
            methods.Move(index, other);
        }

        /// <summary>
        /// Writes the method rows back into the configuration XML as its DAM_ActivationBLOB.
        /// </summary>
        public void SaveConfigDataData()
        {
            if (stepConfigInfo.ConfigXML == null)
                stepConfigInfo.ConfigXML = new XmlDocument().CreateElement("ConfigXML");
            iBUtility.ToXml(ConfigurationData, stepConfigInfo.ConfigXML, true);
        }
    }
}
