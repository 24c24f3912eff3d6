using System;
using System.Drawing.Design;
using System.Windows.Forms;

namespace TorriMex.iBolt.RcToolWindow.CustomUIEditors
{
    /// <summary>
    /// Opens a file dialog from a grid cell. SaveFileAttribute switches to a save dialog, and
    /// FileDialogFilterAttribute supplies the filter.
    /// </summary>
    public class UIFilenameEditor : UITypeEditor
    {

        #region Constructors

        /// <summary>
        /// <para>Default Constructor of UIFilenameEditor.</para>
        /// </summary>
        public UIFilenameEditor()
	    {
            
	    }
        #endregion //Constructors

        #region Methods

        /// <summary>
        ///  <para> Gets the editor style used by the EditValue(IServiceProvider, Object) method</para>
        /// </summary>
        /// <param name="context"> ITypeDescriptorContext - component's context</param>
        /// <returns>UITypeEditorEditStyle - Modal when the property is editable</returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Read-only properties or calls without an instance fall back to the base style, so no
            // button is shown.
            if (context != null && (context.Instance != null)
                && !context.PropertyDescriptor.IsReadOnly)
                return UITypeEditorEditStyle.Modal;
            return base.GetEditStyle(context);
        }

        /// <summary>
        /// <para>Edits the specified object's value using the editor style indicated by  GetEditStyle.</para>
        /// </summary>
        /// <param name="context"> ITypeDescriptorContext - component's context</param>
        /// <param name="provider"> IServiceProvider - component provider</param>
        /// <param name="value"> object - current value</param>
        /// <returns> object - new value</returns>
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || provider == null || context.Instance == null)
                return base.EditValue(provider, value);

            FileDialog fd = null;

            // Both attributes are read from the property descriptor, so they must be among the
            // attributes passed when the descriptor is built.
            if (context.PropertyDescriptor.Attributes[typeof(SaveFileAttribute)] == null)
                fd = new OpenFileDialog();
            else
                fd = new SaveFileDialog();

            fd.Title = "Select " + context.PropertyDescriptor.DisplayName;
            // The cast throws if the current value is not a string. A null value leaves the dialog
            // with an empty file name.
            fd.FileName = (string)value;

            FileDialogFilterAttribute filterAttr = (FileDialogFilterAttribute)context.PropertyDescriptor.Attributes[typeof(FileDialogFilterAttribute)];
            if (filterAttr != null)
            {
                fd.Filter = filterAttr.Filter;
            }

            // On cancel, the original value is returned unchanged.
            if (fd.ShowDialog() == DialogResult.OK)
                value = fd.FileName;

            fd.Dispose();

            return value;
        }

        
        #endregion //Methods
        #region Internal_Classes



        /// <summary>
        /// Filter string in standard FileDialog.Filter syntax, for example "Text|*.txt"; a
        /// malformed string makes the Filter setter throw.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class FileDialogFilterAttribute : Attribute
        {
            private string _filter;
            public string Filter
            {
                get
                {
                    return _filter;
                }
            }

            /// <summary>
            /// <para>FileDialogFilter Constructor</para>
            /// </summary>
            /// <param name="filter"> string - filter</param>
            public FileDialogFilterAttribute(string filter)  
            {
                _filter=filter;
            }
        }

        [AttributeUsage(AttributeTargets.Property)]
        public class SaveFileAttribute : Attribute { }

        public enum FileDialogType
        {
            LoadFileDialog = 0,
            SaveFileDialog = 1
        }
        #endregion //Internal_Classes


    }
}
