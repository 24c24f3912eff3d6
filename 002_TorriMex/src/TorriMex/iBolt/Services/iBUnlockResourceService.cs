/*
 * Holds the settings of a step that unlocks a named resource, and serializes them as UnLock. The
 * settings are an Alpha name expression, a Yes/No persistence flag and a numeric return code
 * expression. Both expression getters create missing expressions on first read with a fixed
 * direction and type, and turn a null value into an empty string. Build resolves the name and the
 * return code against a data provider and reports any exception as false.
 */
using System.Xml;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utils;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.DataProviders;
using System;

namespace TorriMex.iBolt.Services
{
    [iBScreenTitle("UnlockConfiguration")]
    [XmlRoot("UnLock")]
    public class iBUnlockResourceService : iBBaseData, IBuildable
    {
        private iBExpression unLockExp;

        private bool persistence;

        private iBExpression returnCodeExp;

        /// <summary>
        /// Screen position 1; the name of the resource to unlock, as an Alpha input expression.
        /// </summary>
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBScreenBuilder(1, ControlType.ExpressionAssistor)]			
        [XmlElement("UnLockExp")]
        public iBExpression UnLockName
        {
            get
            {
                if (this.unLockExp == null)
                {
                    // Created on first read, so a configuration without UnLockExp in its XML still
                    // gets an empty input expression.
                    unLockExp = new iBExpression();
                    unLockExp.Direction = "I";
                    unLockExp.ExpectedType = MagicType.Alpha;
                }

                if (this.unLockExp.ExpressionVal == null)
                    unLockExp.ExpressionVal = string.Empty;

                return this.unLockExp;
            }
            set
            {
                this.unLockExp = value;
                OnPropertyChanged("UnLockName");
            }
        }        

        /// <summary>
        /// A bool shown as a Yes/No combo; it is serialized under its property name and defaults to
        /// false.
        /// </summary>
        [iBScreenBuilderCombo(typeof(iBComboListYesNoBoolean))]
        [iBScreenBuilder(2, ControlType.ComboBox)]
        public bool Persistence
        {
            get
            {
                return this.persistence;
            }
            set
            {
                this.persistence = value;
                OnPropertyChanged("Persistence");
            }
        }

        /// <summary>
        /// Picked from all Numeric variables and typed as output, so it names where the step's
        /// return code goes.
        /// </summary>
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(VariableListDataProvider), PickListFilter.ALLVariables, MagicType.Numeric)]
        [iBScreenBuilder(3, ControlType.PickList)]
        [XmlElement("ReturnCodeExp")]
        public iBExpression ReturnCode
        {
            get
            {
                if (this.returnCodeExp == null)
                {
                    returnCodeExp = new iBExpression();
                    // Direction "O" marks an output expression, unlike the input name above.
                    returnCodeExp.Direction = "O";
                    returnCodeExp.ExpectedType = MagicType.Numeric;
                }

                if (this.returnCodeExp.ExpressionVal == null)
                    returnCodeExp.ExpressionVal = string.Empty;

                return this.returnCodeExp;
            }
            set
            {
                this.returnCodeExp = value;
                OnPropertyChanged("ReturnCode");
            }                 
        }
        public override bool BuildObj(CommonDataProvider dataProvider)
        {
            return this.Build(dataProvider);
        }

        /// <summary>
        /// UnLockName is resolved before ReturnCode; an exception in either one stops Build and
        /// returns false. Otherwise the result is always true.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            bool rVal = true;

            try
            {                
                UnLockName.setRuntimeExpression(dataProvider);

                ReturnCode.setRuntimeExpression(dataProvider);
            }
            catch (Exception)
            {
                return false;
            }

            return rVal;
        }
    }
}
