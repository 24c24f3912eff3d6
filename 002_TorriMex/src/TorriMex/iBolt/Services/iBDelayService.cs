/*
 * Holds the settings of a delay step: one numeric input expression giving the delay in seconds,
 * serialized as IntervalExp under a Delay root. Build resolves that expression against the data
 * provider and reports whether it succeeded.
 */
using System;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Services
{
    [iBScreenTitle("DelayService")]
    [XmlRoot("Delay")]
    public class iBDelayService : iBBaseData, IBuildable
    {
        private iBExpression intervalExp;

        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBScreenBuilder(1, ControlType.ExpressionAssistor)]
        [XmlElement("IntervalExp")]
        public iBExpression DelayInSeconds
        {
            // Created on first read as a numeric input expression, so the property never returns
            // null.
            get
            {
                if (null == intervalExp)
                {
                    intervalExp = new iBExpression();
                    intervalExp.Direction = "I";
                    intervalExp.ExpectedType = MagicType.Numeric;
                }

                // Also covers an expression that was assigned or deserialized with a null value,
                // turning that value into an empty string.
                if (intervalExp.ExpressionVal == null)
                {
                    intervalExp.ExpressionVal = string.Empty;
                }
                return intervalExp;
            }
            set
            {
                intervalExp = value;
                OnPropertyChanged("DelayInSeconds");
            }

        }

        #region IBuildable Members

        public override bool BuildObj(CommonDataProvider dataProvider)
        {
            return Build(dataProvider);
        }

        /// <summary>
        /// Any exception while resolving is shown to the user in an error box and reported as
        /// false.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            try
            {
                DelayInSeconds.setRuntimeExpression(dataProvider);
                return true;
            }
            catch (Exception ex)
            {
                iBMessageBox.ErrorMessage(ex.Message);
                return false;
            }
        }

        #endregion
    }
}
