/*
 * Turns the value given to OnEvaluateCoplete into a ReadOnlyAttribute, with the property name and
 * optional index passed to the base class.
 */
using System;
using System.ComponentModel;

namespace TorriMex.iBolt.Classes
{
    public class iBDynamicReadonlyAttribute : iBStepDependsOnPropertyAttribute
    {
        public iBDynamicReadonlyAttribute(string property):base(property) {
        }
        public iBDynamicReadonlyAttribute(string property,int index)
            : base(property,index)
        {
        }
        protected override Attribute OnEvaluateCoplete(object value)
        {
            try
            {
               if(value == null)
                 value = false;


                // Null was mapped to false above; a non-boolean value throws here, and the catch
                // keeps the property editable.
                return new ReadOnlyAttribute((bool)value);
            }
            catch
            {
                return new ReadOnlyAttribute(false);
            }
        }
    }
}
