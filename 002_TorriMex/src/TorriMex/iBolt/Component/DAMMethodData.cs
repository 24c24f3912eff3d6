/*
 * Holds one method entry: its code, order, parameters and a condition, with change notifications.
 * A first nonzero MethodCode only notifies the property, while later changes also raise
 * MethodCodeChanged. MethodCondition is a view over StepCondition, which is what gets serialized.
 * Reading and writing MethodCondition both force that expression to the Logical type with
 * Direction "I".
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utils;

namespace TorriMex.iBolt.Component
{
    public class DAMMethodData : iBBaseData
    {
        int orderNo;
        public string Description { get; set; }
        public int RecordISN { get; set; }
        public int OrderNo
        {
            get { return orderNo; }
            set
            {
                orderNo = value;
                OnPropertyChanged("OrderNo");
            }
        }
        int methodCode;
        public int MethodCode
        {
            get { return methodCode; }
            set
            {
                // oldMethodCode holds the incoming value, not the stored one. Example: with the
                // field at 0, setting 5 only notifies. Setting 7 next also raises
                // MethodCodeChanged, setting 7 again does nothing, and setting 0 from 7 raises the
                // event too.
                int oldMethodCode = value;
                
                // Raises MethodCodeChanged only when an already-set nonzero code changes, so the
                // first assignment from 0 does not fire it.
                if (methodCode != oldMethodCode && methodCode != 0)
                {
                    methodCode =  value;
                    OnPropertyChanged("MethodCode");
                    if (MethodCodeChanged != null) MethodCodeChanged(this, null);
                    return;
                }    
                
                if (methodCode != oldMethodCode)
                {
                    methodCode = value;
                    OnPropertyChanged("MethodCode");
                    
                }    

                    
            }
        }
        public string PublicName { get; set; }
        public iBExpression StepCondition { get; set; }

        ObservableCollection<DAMParameterData> parameterData;
        /// <summary>
        /// With XmlElement on the collection, each parameter is written as its own Parameters
        /// element, with no wrapper.
        /// </summary>
        [iBUtils("ParameterDataGrid", true)]
        [XmlElement("Parameters")]
        public ObservableCollection<DAMParameterData> ParametersList
        {
            get { return parameterData; }
            set
            {
                parameterData = value;
                // Announces the name ParameterData, which differs from this property's name.
                OnPropertyChanged("ParameterData");
            }
        }
        iBExpression methodCondition;
        [iBUtils("textColumnMethodCondition", "PublicName")]
        [XmlIgnore]
        public iBExpression MethodCondition
        {
            get
            {
                // Reading has a side effect: a missing StepCondition is created as an empty
                // logical expression, so it is then written to XML.
                if (this.StepCondition == null)
                {
                    StepCondition = new iBExpression();
                    StepCondition.ExpressionVal = string.Empty;
                    StepCondition.ExpectedType = MagicType.Logical;
                    StepCondition.Direction = "I";
                }
                return this.StepCondition;
            }
            set
            {
                if (this.StepCondition == null)
                {
                    StepCondition = new iBExpression();

                }
                // value must not be null, since the next lines set fields on it. The assigned
                // object's ExpectedType and Direction are overwritten.
                StepCondition = value;
                StepCondition.ExpectedType = MagicType.Logical;
                StepCondition.Direction = "I";
               
                methodCondition = value;
                OnPropertyChanged("MethodCondition");
            }
        }
        /// <summary>
        /// Raised with null event args, only from MethodCode's setter when a nonzero code is
        /// replaced.
        /// </summary>
        public event EventHandler MethodCodeChanged;
    }
}
