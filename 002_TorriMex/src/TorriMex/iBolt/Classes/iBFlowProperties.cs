/*
 * Holds the settings of one flow as a bindable object that XmlSerializer reads and writes under a
 * "Properties" root element. Most setters store the value and then raise PropertyChanged through
 * OnPropertyChanged, so a bound view sees edits. A few plain properties (ID, Order, PSSSubGUID and
 * the three flow references) store silently. Once the object is loaded, Build resolves the
 * PSSSubGUID expression against a CommonDataProvider.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using TorriMex.iBolt.Interfaces;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// Sets the root element name when this type is serialized directly. Without it, XmlSerializer
    /// would use the class name as the root element.
    /// </summary>
    [XmlRoot("Properties")]
    public class iBFlowProperties : INotifyPropertyChanged, IBuildable
    {
        private int id;

        /// <summary>
        /// ID and Order raise no change notification, so a bound view does not refresh when only
        /// these change.
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        private int order;

        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        private string description;

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        private bool isFlowInactive;

        /// <summary>
        /// XmlSerializer names elements after the public properties, not the backing fields, so
        /// this is written as "isInactive". Renaming a property changes the XML it reads and
        /// writes.
        /// </summary>
        public bool isInactive
        {
            get { return isFlowInactive; }
            set
            {
                isFlowInactive = value;
                OnPropertyChanged("isInactive");
            }
        }
        
        private bool isFlowDisabled;

        public bool isDisabled
        {
            get { return isFlowDisabled; }
            set
            {
                isFlowDisabled = value;
                OnPropertyChanged("isDisabled");
            }
        }

        private bool isTwoPhaseProp;

        public bool isTwoPhase
        {
            get { return isTwoPhaseProp; }
            set
            {
                isTwoPhaseProp = value;
                OnPropertyChanged("isTwoPhase");
            }
        }

        private bool isAutoStartProp;

        public bool isAutoStart
        {
            get { return isAutoStartProp; }
            set
            {
                isAutoStartProp = value;
                OnPropertyChanged("isAutoStart");
            }
        }

        /// <summary>
        /// MaxInstances is stored as given, with no range check, so zero or negative values pass
        /// through unchanged.
        /// </summary>
        private int maxInstances;

        public int MaxInstances
        {
            get { return maxInstances; }
            set
            {
                maxInstances = value;
                OnPropertyChanged("MaxInstances");
            }
        }

        private bool isFlowAutoRepeat;

        public bool isAutoRepeat
        {
            get { return isFlowAutoRepeat; }
            set
            {
                isFlowAutoRepeat = value;
                OnPropertyChanged("isAutoRepeat");
            }
        }

        /// <summary>
        /// This expression is the only member that Build touches, and it is resolved there at
        /// runtime. Its setter raises no notification.
        /// </summary>
        private iBExpression pssSubGUID;

        public iBExpression PSSSubGUID
        {
            get { return pssSubGUID; }
            set { pssSubGUID = value; }
        }

        private bool isPSSSubOnceProp;

        public bool isPSSSubOnce
        {
            get { return isPSSSubOnceProp; }
            set
            {
                isPSSSubOnceProp = value;
                OnPropertyChanged("isPSSSubOnce");
            }
        }

        /// <summary>
        /// TimeoutPolicy, TimeOutVal and RecoveryPolicy are raw integers. This class gives them no
        /// meaning and no validation.
        /// </summary>
        private int timeoutPolicy;

        public int TimeoutPolicy
        {
            get { return timeoutPolicy; }
            set
            {
                timeoutPolicy = value;
                OnPropertyChanged("TimeoutPolicy");
            }
        }

        private int timeOutVal;

        public int TimeOutVal
        {
            get { return timeOutVal; }
            set
            {
                timeOutVal = value;
                OnPropertyChanged("TimeOutVal");
            }
        }

        private int recoveryPolicy;

        public int RecoveryPolicy
        {
            get { return recoveryPolicy; }
            set
            {
                recoveryPolicy = value;
                OnPropertyChanged("RecoveryPolicy");
            }
        }

        private string rightGUID;

        public string RightGUID
        {
            get { return rightGUID; }
            set
            {
                rightGUID = value;
                OnPropertyChanged("RightGUID");
            }
        }

        private bool isFlowSecuredCall;

        public bool isSecuredCall
        {
            get { return isFlowSecuredCall; }
            set
            {
                isFlowSecuredCall = value;
                OnPropertyChanged("isSecuredCall");
            }
        }

        /// <summary>
        /// May stay null when the XML has no matching element, so readers should check for null
        /// before iterating.
        /// </summary>
        private List<iBDBTransInfo> dbTransList;

        /// <summary>
        /// The list is written as a "DBTransString" element with one "row" child per entry. Its
        /// setter also announces the change under "DBTransString", not "DBTransList", so listeners
        /// must match on that name.
        /// </summary>
        [XmlArray("DBTransString"), XmlArrayItem("row")]
        public List<iBDBTransInfo> DBTransList
        {
            get { return dbTransList; }
            set
            {
                dbTransList = value;
                OnPropertyChanged("DBTransString");
            }
        }

        /// <summary>
        /// ErrorFlow, LogicFlow and CleanupFlow are plain references with no change notification.
        /// </summary>
        private iBRefFlow errorFlow;

        public iBRefFlow ErrorFlow
        {
            get { return errorFlow; }
            set { errorFlow = value; }
        }

        private iBRefFlow logicFlow;

        public iBRefFlow LogicFlow
        {
            get { return logicFlow; }
            set { logicFlow = value; }
        }

        private iBRefFlow cleanupFlow;

        public iBRefFlow CleanupFlow
        {
            get { return cleanupFlow; }
            set { cleanupFlow = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// PropertyChanged is null until a handler subscribes, and invoking a null delegate would
        /// throw NullReferenceException. The check makes setters safe to call when nothing is
        /// listening.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #region IBuildable Implementation
        /// <summary>
        /// Returns true on every path, so a caller cannot learn of a failure from the return value.
        /// Any failure inside setRuntimeExpression surfaces only as an exception.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            // Skips resolution when the expression object is absent or its text equals
            // string.Empty. For example, an XML file with no PSSSubGUID element leaves the field
            // null and Build just returns true.
            if (pssSubGUID != null && pssSubGUID.ExpressionVal != string.Empty)
            {
                pssSubGUID.setRuntimeExpression(dataProvider);
            }
            return true;
        }
        #endregion
    }
}
