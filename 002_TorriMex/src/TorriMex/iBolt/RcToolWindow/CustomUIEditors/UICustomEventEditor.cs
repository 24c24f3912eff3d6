/*
 * A property-grid editor that shows an ellipsis button for writable properties and, when the
 * button is clicked, runs a callback. The callback comes from a DelegateAttribute on the edited
 * property, and whatever it returns becomes the property's new value.
 */
using System;
using System.ComponentModel;

namespace TorriMex.iBolt.RcToolWindow.CustomUIEditors
{




    public class UICustomEventEditor : System.Drawing.Design.UITypeEditor
    {

        /// <summary>
        /// The object this callback returns is what EditValue hands back to the property grid as
        /// the property's new value.
        /// </summary>
        public delegate object OnClick(object sender, EventArgs e);


        protected OnClick m_MethodDelegate;
        protected TorriMex.iBolt.Classes.iBCustomProperty.CustomPropertyDescriptor m_sender;

        [AttributeUsage(AttributeTargets.Property)]
        public class DelegateAttribute : Attribute
        {
            protected OnClick m_MethodDelegate;

            public OnClick GetMethod
            {
                get { return m_MethodDelegate; }
            }

            public DelegateAttribute(OnClick MethodDelegate)
            {
                m_MethodDelegate = MethodDelegate;
            }
        }

       
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // The Modal style draws the ellipsis button, and it is offered only when a real
            // instance is being edited and the property is writable. Otherwise None leaves the
            // grid's plain text editing in place.
            if (context != null && context.Instance != null && !context.PropertyDescriptor.IsReadOnly)
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            return System.Drawing.Design.UITypeEditorEditStyle.None;
        }

        [RefreshProperties(RefreshProperties.All)]
        public override System.Object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, System.Object value)
        {

            if (context == null || provider == null || context.Instance == null)
            {
                return base.EditValue(provider, value);
            }

            // The delegate and sender are read on the first edit and cached in fields, so later
            // edits through the same editor instance reuse them without another attribute lookup.
            // The property must carry a DelegateAttribute for this lookup to yield a callback.
            if (m_MethodDelegate == null)
            {


                // get the delegate from the attribute
                DelegateAttribute delAttr = (DelegateAttribute)context.PropertyDescriptor.Attributes[typeof(DelegateAttribute)];
                m_MethodDelegate = delAttr.GetMethod;
            }

            if (m_sender == null)
            {
                m_sender = context.PropertyDescriptor as TorriMex.iBolt.Classes.iBCustomProperty.CustomPropertyDescriptor;
            }


            // The sender is the property's descriptor, or null if it is not a
            // CustomPropertyDescriptor. The event arguments are null.
            return m_MethodDelegate(m_sender, null);
        }
    }
}
