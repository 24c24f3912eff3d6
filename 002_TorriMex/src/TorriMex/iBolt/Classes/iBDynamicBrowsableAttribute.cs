/*
 * Turns the value given to OnEvaluateCoplete into a BrowsableAttribute, with the property name and
 * optional index passed to the base class; a null value makes the property visible.
 */
using System;
using System.ComponentModel;

namespace TorriMex.iBolt.Classes
{
    public class iBDynamicBrowsableAttribute : iBStepDependsOnPropertyAttribute
    {

        public iBDynamicBrowsableAttribute(string property)
            : base(property)
        {
        }
        public iBDynamicBrowsableAttribute(string property, int index)
            : base(property,index)
        {
        }
        protected override Attribute OnEvaluateCoplete(object value)
        {
            try
            {
                if (value == null)
                    value = true;

                // A non-boolean value throws InvalidCastException here, and the catch also answers
                // visible.
                return new BrowsableAttribute((bool)value);
            }
            catch
            {
                return new BrowsableAttribute(true);
            }
        }
    }
}
