/*
 * Holds the configuration of a lock step and is serialized under a Lock XML root. The step has a
 * lock-name expression, a persistence flag, a timeout text and an expression that receives a
 * numeric return code. Both expression properties create a default iBExpression on first read, so
 * callers, the serializer and Build never get null from them. BuildObj passes straight to Build,
 * which resolves the lock name and then the return code against one data provider, and reports
 * failure only as a false result.
 */
using System;
using TorriMex.iBolt.Classes;
using System.Xml.Serialization;
using System.Xml;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;
using log4net;

namespace TorriMex.iBolt.Services
{
    [XmlRoot("Lock")]
    [iBScreenTitle("LockServiceConfiguration")]
    public class iBLockResourceService : iBBaseData
    {
        /// <summary>
        /// Backing field for LockName. It is null until the first read or after null is assigned;
        /// in either case the getter rebuilds a default input Alpha expression.
        /// </summary>
        private iBExpression lockExp;
        private bool persistence;
        /// <summary>
        /// Kept as raw text: nothing in this class parses or range-checks it. With no XmlElement
        /// attribute it is written under its property name, TimeOut.
        /// </summary>
        private string timeOut;
        private iBExpression returnCodeExp;

        [iBScreenBuilder(1, ControlType.ExpressionAssistor)]
        [XmlElement("LockExp")]
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        public iBExpression LockName
        {
            get
            {
                // Lazy default, an input ("I") expression expecting Alpha. An object deserialized
                // without a LockExp element still gets a usable expression here.
                if (lockExp == null)
                {
                    lockExp = new iBExpression();
                    lockExp.Direction = "I";
                    lockExp.ExpectedType = MagicType.Alpha;
                }

                // Turns a null value into empty text, so code that reads ExpressionVal after this
                // getter can compare it with string.Empty without a null check.
                if (lockExp.ExpressionVal == null)
                {
                    lockExp.ExpressionVal = string.Empty;
                }

                return lockExp;
            }
            set
            {
                lockExp = value;
                OnPropertyChanged("LockName");
            }
        }

        [iBScreenBuilder(2, ControlType.ComboBox)]
        [iBScreenBuilderCombo(typeof(iBComboListYesNoBoolean))]
        public bool Persistence
        {
            get
            {
                return persistence;
            }
            set
            {
                persistence = value;
                OnPropertyChanged("Persistence");
            }
        }

        [iBScreenBuilder(3, ControlType.TextBox)]
        public string TimeOut
        {
            get
            {
                return timeOut;
            }
            set
            {
                timeOut = value;
                OnPropertyChanged("TimeOut");
            }
        }

        [iBScreenBuilder(4, ControlType.PickList)]
        [iBScreenBuilderPickList(typeof(Picklist.iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), PickListFilter.ALLVariables, MagicType.Numeric)]
        [XmlElement("ReturnCodeExp")]
        public iBExpression ReturnCode
        {
            get
            {
                if (returnCodeExp == null)
                {
                    returnCodeExp = new iBExpression();
                    // Direction "O" makes this the output target, which matches the Numeric
                    // variable pick list in its attributes; the lock name is an input.
                    returnCodeExp.Direction = "O";
                    returnCodeExp.ExpectedType = MagicType.Numeric;
                }

                if (returnCodeExp.ExpressionVal == null)
                {
                    returnCodeExp.ExpressionVal = string.Empty;
                }

                return returnCodeExp;
            }
            set
            {
                returnCodeExp = value;
                OnPropertyChanged("ReturnCode");
            }
        }

        #region iBObject Implementation
        public override bool BuildObj(CommonDataProvider dataProvider)
        {
            return this.Build(dataProvider);
        }
        #endregion

        public bool Build(CommonDataProvider dataProvider)
        {
            bool retVal = true;

            // Works through the properties, not the fields, so missing expressions are created
            // before setRuntimeExpression runs. If the lock-name call throws, the return code is
            // never resolved and the result is false. Without an exception the result is always
            // true.
            try
            {
                LockName.setRuntimeExpression(dataProvider);
                ReturnCode.setRuntimeExpression(dataProvider);
            }
            catch (Exception)
            {
                return false;
            }

            return retVal;
        }
    }
}
