/*
 * Opens a modal WPF dialog from the property grid to edit a flat file's line definitions together
 * with its example file. The lines are cloned first, and the dialog gets the clones plus the
 * file's example path and record and field delimiters. Only when the dialog returns true are the
 * example file and the cloned lines written back to the flat file.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using System.Windows.Forms.Design;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using System.Windows;
using System.ComponentModel;


namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.FlatFile
{
    class FlatFileLineEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (editorService != null)
            {
                // The edited instance must be a FlatFile; if it is not, ff is null and the next
                // line throws.
                MapperNS.Schemas.FlatFileNS.FlatFile ff = context.Instance as MapperNS.Schemas.FlatFileNS.FlatFile;
                ObservableCollection<FlatFileLine> cpylines = CopyLines(ff.Lines);
             
                string exmpFile = ff.ExampleFile;
                Window win = new Window();
                win.ResizeMode = ResizeMode.NoResize;
                win.Title = "Source Properties";
                win.SizeToContent = SizeToContent.WidthAndHeight;

                FlatFileLinesCtrl lines = new FlatFileLinesCtrl(win, cpylines,exmpFile,ff.RecordDelimter,ff.Delimeter);

                win.Content = lines;
                
                // On Cancel the clones are dropped, and the lines and example file stay as they
                // were.
                if (win.ShowDialog().Value)
                {
                    ff.ExampleFile = lines.ExampleFile;
                    ff.Lines = cpylines;
                }


            }

            // Changes go straight onto the flat file, so the incoming value is returned unchanged.
            return value;
        }

        /// <summary>
        /// Cloning each line keeps dialog edits away from the file's own lines until OK is pressed.
        /// </summary>
        private ObservableCollection<FlatFileLine> CopyLines(ObservableCollection<FlatFileLine> lines)
        {
            ObservableCollection<FlatFileLine> toReturn=new ObservableCollection<FlatFileLine>();
            foreach (FlatFileLine item in lines)
            {
                toReturn.Add((FlatFileLine)item.Clone());
            }
            return toReturn;
        }


    }
}
