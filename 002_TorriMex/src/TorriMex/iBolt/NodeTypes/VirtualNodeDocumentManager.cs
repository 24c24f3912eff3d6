/*
 * Opens a virtual project node in Visual Studio with the mapper editor. The public Open looks the
 * node's document path up in the running document table and passes any document data it finds to
 * the second Open, then releases that COM pointer. The second Open chooses the mapper editor
 * factory's GUID as the editor type. The private Open asks the shell to open the document with
 * that editor, with the Open With dialog or with a standard editor, records the frame's document
 * cookie on the node, and shows or hides the frame as asked. Failures come back as the
 * COMException's HRESULT instead of as exceptions.
 */
using Microsoft.VisualStudio;
using System;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using TorriMex.iBolt.NodeTypes.Mapper;
using Microsoft.VisualStudio.Shell;
using System.Diagnostics;
using VSConstants = Microsoft.VisualStudio.VSConstants;

namespace TorriMex.iBolt.NodeTypes
{
    public class VirtualNodeDocumentManager : Microsoft.VisualStudio.Project.DocumentManager
    {
        public VirtualNodeDocumentManager(VirtualNodeBase node)
            : base(node)
        {
        }

        /// <summary>
        /// Declared with new, so it hides the base Open rather than overriding it; a call through a
        /// DocumentManager-typed reference runs the base version.
        /// </summary>
        public new int Open(bool newFile, bool openWith, Guid logicalView, out IVsWindowFrame frame,
                        Microsoft.VisualStudio.Project.WindowFrameShowAction windowFrameAction)
        {
            //Show the node
            frame = null;
            // The running document table tells whether the file is already open; without it
            // nothing is opened.
            IVsRunningDocumentTable dt = Node.ProjectMgr.Site.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;

            if (null == dt)
            {
                return VSConstants.E_FAIL;
            }
            // Zero is RDT_NoLock, so the lookup takes no read or edit lock on the document.
            _VSRDTFLAGS flags = 0;

            uint id;
            IntPtr docData = IntPtr.Zero;
            IVsHierarchy hier;
            uint itemid;

            string fileToBeOpened = GetFullPathForDocument();

            int returnValue = 0;

            try
            {
                // A file that is not in the table gives S_FALSE, which ThrowOnFailure lets
                // through; docData then stays zero and the open runs without existing document
                // data.
                ErrorHandler.ThrowOnFailure(dt.FindAndLockDocument((uint)flags, fileToBeOpened, out hier, out id, out docData, out itemid));
                ErrorHandler.ThrowOnFailure(Open(newFile, openWith, ref logicalView, docData, out frame, windowFrameAction));
            }
            catch (COMException e)
            {
                Trace.WriteLine("Exception :" + e.Message);
                // The HRESULT is returned instead of the exception.
                returnValue = e.ErrorCode;
            }
            finally
            {
                // docData holds a COM reference from FindAndLockDocument, and it is released here
                // whether the open worked or not.
                if (docData != IntPtr.Zero)
                {
                    Marshal.Release(docData);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Overridable step that chooses the editor; this version always uses
        /// iBMapperEditorFactory's GUID, no editor flags and no physical view.
        /// </summary>
        public virtual int Open(bool newFile, bool openWith, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame windowFrame, Microsoft.VisualStudio.Project.WindowFrameShowAction windowFrameAction)
        {
            //Build Physical View
            windowFrame = null;
            Guid editorType = typeof(iBMapperEditorFactory).GUID;
            return Open(newFile, openWith, 0, ref editorType, null, ref logicalView, docDataExisting, out windowFrame, windowFrameAction);
        }

        private int Open(bool newFile, bool openWith, uint editorFlags, ref Guid editorType, string physicalView, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame windowFrame, Microsoft.VisualStudio.Project.WindowFrameShowAction windowFrameAction)
        {
            //Build Physical View
            windowFrame = null;
            // A missing or closed project cannot host an editor, so this fails before any shell
            // service is asked for.
            if (Node == null || Node.ProjectMgr == null || Node.ProjectMgr.IsClosed)
            {
                return VSConstants.E_FAIL;
            }
            int returnValue = 0;
            string caption = GetOwnerCaption();

            string fileToBeOpened = GetFullPathForDocument();

            IVsUIShellOpenDocument uiShellOpenDocument = Node.ProjectMgr.Site.GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider = Node.ProjectMgr.Site.GetService(typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider)) as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

            try
            {
                //Open file in project system
                Node.ProjectMgr.OnOpenItem(fileToBeOpened);

                int hr = VSConstants.E_FAIL;

                // Open With lets the user pick the editor, so editorType and editorFlags play no
                // part on this path.
                if (openWith)
                {
                    hr = uiShellOpenDocument.OpenStandardEditor(
                        (uint)__VSOSEFLAGS.OSE_UseOpenWithDialog,
                        fileToBeOpened,
                        ref logicalView,
                        caption,
                        Node.ProjectMgr,
                        Node.ID,
                        docDataExisting,
                        serviceProvider,
                        out windowFrame);
                }
                else
                {
                    // Get the __VSOSEFLAGS from the CreateDocumentFlags
                    __VSOSEFLAGS openDocumentFlags = 0;

                    if (newFile)
                        openDocumentFlags |= __VSOSEFLAGS.OSE_OpenAsNewFile;

                    if (editorType != Guid.Empty)
                    {
                        hr = uiShellOpenDocument.OpenSpecificEditor(
                            editorFlags,
                            fileToBeOpened,
                            ref editorType,     // Editor Type
                            physicalView,
                            ref logicalView,
                            caption,
                            Node.ProjectMgr,
                            Node.ID,
                            docDataExisting,
                            serviceProvider,
                            out windowFrame);
                    }
                    else
                    {
                        // The shell picks the best standard editor for the file when no editor
                        // type is given.
                        openDocumentFlags |= __VSOSEFLAGS.OSE_ChooseBestStdEditor;
                        // Let VS decide the editor to use
                        hr = uiShellOpenDocument.OpenStandardEditor(
                            (uint)openDocumentFlags,
                            fileToBeOpened,
                            ref logicalView,
                            caption,
                            Node.ProjectMgr,
                            Node.ID,
                            docDataExisting,
                            serviceProvider,
                            out windowFrame);
                    }
                }

                // S_FALSE and a cancelled save prompt count as non-failures, so they go on to the
                // frame handling instead of throwing.
                if (hr != VSConstants.S_OK && hr != VSConstants.S_FALSE && hr != VSConstants.OLE_E_PROMPTSAVECANCELLED)
                {
                    ErrorHandler.ThrowOnFailure(hr); // this will throw the correct exception
                }

                // If no frame came back, nothing is shown and the method returns 0.
                if (null != windowFrame)
                {
                    object docDataPointer = null;
                    if (newFile)
                    {
                        // If the file is new we need to tell the frame that the document name is not the file name.
                        ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out docDataPointer));
                        IVsPersistDocData persistDocData = (IVsPersistDocData)docDataPointer;
                        // A new file's document is marked untitled with this path, so its name is
                        // not taken as a file on disk.
                        ErrorHandler.ThrowOnFailure(persistDocData.SetUntitledDocPath(fileToBeOpened));
                    }

                    // Show the window frame in the requested state
                    docDataPointer = null;
                    ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocCookie, out docDataPointer));
                    // The cookie comes back boxed as an int; unboxing straight to uint would
                    // throw, and the cast from int keeps the bit pattern of values above
                    // int.MaxValue.
                    Node.DocCookie = (uint)(int)docDataPointer;

                    // Any other show action leaves the frame as the shell created it.
                    if (windowFrameAction == Microsoft.VisualStudio.Project.WindowFrameShowAction.Show)
                    {
                        ErrorHandler.ThrowOnFailure(windowFrame.Show());
                    }
                    else if (windowFrameAction == Microsoft.VisualStudio.Project.WindowFrameShowAction.ShowNoActivate)
                    {
                        ErrorHandler.ThrowOnFailure(windowFrame.ShowNoActivate());
                    }
                    else if (windowFrameAction == Microsoft.VisualStudio.Project.WindowFrameShowAction.Hide)
                    {
                        ErrorHandler.ThrowOnFailure(windowFrame.Hide());
                    }
                }
            }
            catch (COMException e)
            {
                Trace.WriteLine("Exception e:" + e.Message);
                returnValue = e.ErrorCode;
                // A frame created before the failure is passed to CloseWindowFrame, so no
                // half-opened editor stays open.
                CloseWindowFrame(ref windowFrame);//in case of failure close the window frame
            }

            return returnValue;            
        }  
    }
}
