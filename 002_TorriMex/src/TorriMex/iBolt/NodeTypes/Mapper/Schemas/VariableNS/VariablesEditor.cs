/*
 * Modal property-grid editor that lets the user tick which flow variables a Variable schema uses.
 * EditValue takes the Variable being edited and copies the values of its selectedVarDic into an
 * array. It shows that array in a VariablesPickList inside a WPF window, so the picker is bound to
 * the schema's own variable objects. On OK it returns that whole array; on cancel or close it puts
 * every IsChecked flag back and returns the incoming value unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows;
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS
{
    class VariablesEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid offer a button that opens EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            // Without the editor service no window is shown, and the value goes back unchanged.
            if (editorService != null)
            {
                Variable instance = context.Instance as Variable;
                Dictionary<string, VariableRepositoryItem> vars = instance.selectedVarDic;

                Window wnd = new Window();
                wnd.ResizeMode = ResizeMode.NoResize;
                wnd.Title = "Source Properties";
                wnd.SizeToContent = SizeToContent.WidthAndHeight;

                VariableRepositoryItem[] items = DictionaryToArr(vars);
                // Snapshot of the flags, index-aligned with items, so that cancelling can undo
                // edits made on the shared objects.
                bool[] checkedBefore = items.Select(item => item.IsChecked).ToArray();
                VariablesPickList focusedPickerCtrl = new VariablesPickList(wnd, items);

                wnd.Content = focusedPickerCtrl;
                // ShowDialog returns true only after OK. Cancel or closing the window keeps the
                // original value and puts the check marks back as they were.
                if (wnd.ShowDialog().Value)
                {
                    // This is every variable, checked or not; the Variable.VariableList setter
                    // filters it down to the checked ones.
                    value = focusedPickerCtrl.SelectedVariableCollection;
                }
                else
                {
                    for (int i = 0; i < items.Length; i++)
                        items[i].IsChecked = checkedBefore[i];
                }
            }
            return value;
        }

        /// <summary>
        /// Copies the dictionary values into a new array in enumeration order.
        /// </summary>
        private VariableRepositoryItem[] DictionaryToArr(Dictionary<string, VariableRepositoryItem> dic)
        {
          VariableRepositoryItem[] arr;

          List<VariableRepositoryItem> list = new List<VariableRepositoryItem>();
          foreach (KeyValuePair<string, VariableRepositoryItem> kvp in dic)
          {
              list.Add(kvp.Value);
          }

          arr = list.ToArray();
          return arr;
        }
    }

}
