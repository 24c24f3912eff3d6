/*
 * Holds the settings of one step: its identity and place (ID, ParentStepID, SortOrder), text
 * (Name, Description), integer codes (IFCDefinition, ProcessMode), boolean flags and an optional
 * iBExpression condition, serialized under the XML root Properties. Setters of Name, Description,
 * ProcessMode, StepCondition and every boolean flag except isGoTo raise PropertyChanged, while
 * isGoTo, ParentStepID, SortOrder, ID, IFCDefinition and PrevProcessMode change silently.
 * ProcessMode keeps the value it replaced in PrevProcessMode, which is hidden from the property
 * grid and from XML. Build prepares the condition against a CommonDataProvider.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using TorriMex.iBolt.Interfaces;
using System.Windows;

namespace TorriMex.iBolt.Classes
{
    [XmlRoot("Properties")]
    public class iBStepProperties : INotifyPropertyChanged, IBuildable
    {
        #region Private variables
        private bool isGoToStep;
        private int parentStepID;
        private int sortOrder;
        private int id;
        private string name;
        private string description;
        private int ifcDefinition;
        private int processMode;
        private bool isTwoPhaseStep;
        private bool isWait4CompStep;
        private bool isSavePointStep;
        private bool callLogicFlow;
        private bool isReturnXMLVal;
        private iBExpression stepCondition;
        /// <summary>
        /// Written only by the ProcessMode setter and PrevProcessMode; it is not serialized and not
        /// copied by the copy constructor.
        /// </summary>
        private int prevProcessMode;
        #endregion
        #region CTOR
		public iBStepProperties()
        {
        }
        /// <summary>
        /// Copy CTOR.
        /// </summary>
        /// <param name="originalStepDataProp">iBStepProperties</param>
        public iBStepProperties(iBStepProperties originalStepDataProp)
        {
            // Copies field by field; the original must not be null, PropertyChanged listeners are
            // not carried over, and prevProcessMode is left at 0.
            isGoToStep = originalStepDataProp.isGoToStep;
            parentStepID = originalStepDataProp.parentStepID;
            sortOrder = originalStepDataProp.sortOrder;
            id = originalStepDataProp.id;
            name = originalStepDataProp.name;
            description = originalStepDataProp.description;
            ifcDefinition = originalStepDataProp.ifcDefinition;
            processMode = originalStepDataProp.processMode;
            isTwoPhaseStep = originalStepDataProp.isTwoPhaseStep;
            isWait4CompStep = originalStepDataProp.isWait4CompStep;
            isSavePointStep = originalStepDataProp.isSavePointStep;
            callLogicFlow = originalStepDataProp.callLogicFlow;
            isReturnXMLVal = originalStepDataProp.isReturnXMLVal;
            parentStepID = originalStepDataProp.parentStepID;
            // The condition is set from the original's Clone() result rather than the original
            // reference; a null condition stays null.
            if (originalStepDataProp.stepCondition != null)
            {
                stepCondition = (iBExpression)originalStepDataProp.stepCondition.Clone();

            }

        }
        #endregion
        

        #region Properties
        public bool isGoTo
        {
            get { return isGoToStep; }
            set { isGoToStep = value; }
        }
        public Int32 ParentStepID
        {
            get { return parentStepID; }
            set { parentStepID = value; }
        }
        public Int32 SortOrder
        {
            get { return sortOrder; }
            set { sortOrder = value; }
        }
        public Int32 ID
        {
            get { return id; }
            set { id = value; }
        }
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                // The string passed to PropertyChanged is the property name, not the field name,
                // so renaming the property means changing this string too.
                OnPropertyChanged("Name");
            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }
        public int IFCDefinition
        {
            get { return ifcDefinition; }
            set { ifcDefinition = value; }
        }
        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property and its attributes
        /// after this one changes.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public int ProcessMode
        {
            get { return processMode; }
            set
            {
                // The old value is stored before it is overwritten: going from 1 to 3 leaves
                // prevProcessMode 1 and processMode 3, and setting 3 again makes both 3.
                prevProcessMode = processMode;
                processMode = value;
                OnPropertyChanged("ProcessMode");

            }
        }
        public bool isTwoPhase
        {
            get { return isTwoPhaseStep; }
            set
            {
                isTwoPhaseStep = value;
                OnPropertyChanged("isTwoPhase");
            }
        }
        public bool isWait4Comp
        {
            get { return isWait4CompStep; }
            set
            {
                isWait4CompStep = value;
                OnPropertyChanged("isWait4Comp");
            }
        }
        public bool isSavePoint
        {
            get { return isSavePointStep; }
            set
            {
                isSavePointStep = value;
                OnPropertyChanged("isSavePoint");
            }
        }
        public bool CallLogicFlow
        {
            get { return callLogicFlow; }
            set { 
                callLogicFlow = value;
                OnPropertyChanged("CallLogicFlow"); 
            }
        }
        public bool isReturnXML
        {
            get { return isReturnXMLVal; }
            set
            {
                isReturnXMLVal = value;
                OnPropertyChanged("isReturnXML");
            }
        }
        public iBExpression StepCondition
        {
            get { return stepCondition; }
            set
            {
                stepCondition = value;
                OnPropertyChanged("StepCondition");
            }

        }
        /// <summary>
        /// Browsable(false) hides it from the grid and XmlIgnore keeps it out of XML; because XML
        /// loading sets ProcessMode through its setter starting from the default 0, this value is 0
        /// right after loading.
        /// </summary>
        [Browsable(false),
        XmlIgnore]
        public int PrevProcessMode
        {
            get { return prevProcessMode; }
            set { prevProcessMode = value; }

        }
        #endregion
       # region INotifyPropertyChanged
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {               
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
	#endregion
	#region Public methods
        public bool Build(CommonDataProvider dataProvider)
        {
            try
            {
                // The runtime expression is prepared only when a condition exists and its text is
                // neither null nor empty; otherwise Build succeeds without touching the data
                // provider.
                if (
                    this.StepCondition != null &&
                    this.StepCondition.ExpressionVal != null &&
                    this.StepCondition.ExpressionVal != string.Empty
                   )
                {
                    this.StepCondition.setRuntimeExpression(dataProvider);
                }

                return true;
            }
            catch (Exception ex)
            {
                // The error box shows the exception message with 1 appended, and the failure is
                // returned as false rather than rethrown.
                Utility.iBMessageBox.ErrorMessage(ex.Message + "1");
                return false;
            }
        }
       
        #endregion

    }
}
