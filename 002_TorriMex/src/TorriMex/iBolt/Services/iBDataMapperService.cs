/*
 * Opens the mapper editor in Visual Studio for one flow step. Open treats the given hierarchy as
 * iBMapperData and builds a document moniker and a caption from its flow and step fields. It then
 * asks the shell's open-document service to open that moniker with the mapper editor factory, and
 * shows the window frame it gets back.
 */
using System;
using System.Runtime.InteropServices;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Marshal = System.Runtime.InteropServices.Marshal;
using Microsoft.VisualStudio.OLE.Interop;

namespace TorriMex.iBolt.Services
{
    public class iBDataMapperService
    {
        public void Open(IVsUIHierarchy pHier)
        {
            iBMapperData data = (iBMapperData)pHier;
            UInt32 flags = (uint)__VSOSEFLAGS.OSE_ChooseBestStdEditor;
            // The moniker is FlowID_StepID.mpr, so FlowID 7 and StepID 3 give "7_3.mpr".
            string pszMkDocument = data.FlowID.ToString() + "_" + data.StepID.ToString() + ".mpr";
            Guid logicalView = Guid.Empty;
            string mapLabel = data.StepName + "(" + data.FlowName + ")";
            IntPtr ptr0 = IntPtr.Zero;
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp = iBGlobalFactory.getIOleServiceProvider();
            IVsUIShellOpenDocument oDoc = iBGlobalFactory.getVsUIShellOpenDocument();
            IVsWindowFrame pWindowFrame;
            string ppszPhysicalView = "";
            Guid editorFactory = iBGuids.guidMapperEditorFactory;

            try
           {
               
                // ThrowOnFailure turns a failing HRESULT into an exception, so Show is reached
                // only after a frame has been returned.
                ErrorHandler.ThrowOnFailure(oDoc.OpenSpecificEditor(flags, pszMkDocument, ref editorFactory, ppszPhysicalView, ref logicalView, mapLabel, pHier, 1, ptr0, sp, out pWindowFrame));
                pWindowFrame.Show();
            }
            catch (COMException COMe)
            {
                String s = COMe.Message;
            }
        }
    }
}
