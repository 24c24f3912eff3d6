/*
 * Holds process-wide static state for a Visual Studio extension and supplies fixed choice lists
 * and message helpers around it. iBGlobalFactory keeps the project factory registered through
 * setProjService, and every get*Service wrapper resolves through its site in getGlobalService, so
 * that registration must come first. It also keeps one pending step, wrapped in an iBSerializeObj,
 * together with cut, paste and branch flags that saveStep4Action sets and resetStep4Action clears
 * as a group. The iBCombo lists implement IiBListCombo by handing out a new instance of themselves
 * with fixed display/value pairs. iBException carries a numeric code and text, and iBMessageBox
 * wraps WPF message boxes.
 */
using System;
using System.IO;
using System.Xml;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Designer.Interfaces;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Flavor;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Utility
{
    // This Class holds the iBolt Service Provider and Toolbox
    class iBGlobalFactory
    {
        /// <summary>
        /// Pending step for cut/copy/paste; written by saveStep4Action, read by getFlowStep4Action,
        /// and set to null by resetStep4Action.
        /// </summary>
        private static iBSerializeObj _saveSerializeObj = null;
        /// <summary>
        /// Set only through setProjService; getGlobalService dereferences it for every service
        /// lookup, so it must be assigned before any get* service wrapper runs.
        /// </summary>
        private static iBProjectFactory _myProject;
        private static ToolBox.iBToolboxItemData _toolBoxItem;
        private static iBProjectNode _CurrentProjectInstance;
        /// <summary>
        /// These three flags are assigned together by saveStep4Action and resetStep4Action, so they
        /// describe the same pending step as _saveSerializeObj.
        /// </summary>
        private static bool _isCutRequested = false;
        private static bool _isPasteON = false;
        private static bool _isBranchSteps = false;

        /// <summary>
        /// Shared across the whole process through a static field, so only one project node is
        /// current at a time.
        /// </summary>
        public static iBProjectNode CurrentProjectInstance
        {
            get { return _CurrentProjectInstance; }
            set { _CurrentProjectInstance = value; }
        }
        /// <summary>
        /// Should be only read by the iBTitleNode class
        /// </summary>
        public static bool isCUTRequested
        {
            get { return _isCutRequested; }
            set { _isCutRequested = value; }
        }

        /// <summary>
        /// Should be only read by the iBTitleNode class
        /// </summary>
        public static bool isPasteON
        {
            get { return _isPasteON; }
            set { _isPasteON = value; }
        }

        /// <summary>
            /// Should be only read by the iBTitleNode class
            /// </summary>
        public static bool isBranch
        {
            get { return _isBranchSteps; }
            set { _isBranchSteps = value; }
        }

        /// <summary>
        /// Registers the factory whose site answers every getGlobalService call; calling it again
        /// replaces the previous factory.
        /// </summary>
        public static void setProjService(iBProjectFactory service)
        {
            _myProject = service;
        }

        /// <summary>
        /// Each wrapper below passes a service type to getGlobalService and casts the result, so a
        /// missing service surfaces as iBException 999 rather than a null return.
        /// </summary>
        public static IVsToolbox getToolBox()
        {
            IVsToolbox toolBox = (IVsToolbox)getGlobalService(typeof(SVsToolbox));
            return toolBox;
        }
        
        public static ITrackSelection getTrack()
        {
            ITrackSelection trackSelService = (ITrackSelection)getGlobalService(typeof(STrackSelection));
            return trackSelService;
        }

        public static Microsoft.VisualStudio.OLE.Interop.IServiceProvider getIOleServiceProvider()
        {
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider oleService = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)getGlobalService(typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider));
            return oleService;
        }

        public static IVsUIShellOpenDocument getVsUIShellOpenDocument()
        {
            IVsUIShellOpenDocument uiShellService = (IVsUIShellOpenDocument)getGlobalService(typeof(SVsUIShellOpenDocument));
            return uiShellService;
        }

        public static IVsUIShell getVsShell()
        {
            IVsUIShell uiShellService = (IVsUIShell)getGlobalService(typeof(SVsUIShell));
            return uiShellService;
        }

        public static IComponentModel getComponentModel()
        {
            IComponentModel CustomEditor_ComponentModel = (IComponentModel)getGlobalService(typeof(SComponentModel));
            return CustomEditor_ComponentModel;
        }

        public static IVSMDPropertyBrowser getPropBrowser()
        {
            IVSMDPropertyBrowser propBrowser = (IVSMDPropertyBrowser)getGlobalService(typeof(SVSMDPropertyBrowser));
            return propBrowser;
        }

        public static string getIconsPath()
        {
            return "";
        }

        public static void setToolBoxItem(ToolBox.iBToolboxItemData obj)
        {
            _toolBoxItem = obj;
        }

        public static ToolBox.iBToolboxItemData getToolBoxItem()
        {
            return _toolBoxItem;
        }

        public static void setSerializedObj(iBSerializeObj obj)
        {
           _saveSerializeObj = obj;
        }

        public static iBSerializeObj getSerializedObj()
        {
            return _saveSerializeObj;
        }

        public static string getDefaultBMP()
        {
            return "";
        }

        /// <summary>
        /// Asks the registered project's site for the service and turns a null answer into
        /// iBException code 999; if setProjService was never called, _myProject is null and the
        /// call throws a NullReferenceException instead.
        /// </summary>
        public static Object getGlobalService(Type serviceType)
        {
            Object service = _myProject.getSite.GetService(serviceType);
            if (service == null)
                throw new iBException(999, "Object could not be found");
            return service;
        }

        public static string getProjectPath()
        {
            return "";
        }

        /// <summary>
        /// Recursively copies every file and subdirectory of SourceDir into DestinDir and
        /// overwrites existing files; DestinDir must be non-empty, because its last character is
        /// read before any check.
        /// </summary>
        public static void copyDirectory(string SourceDir, string DestinDir, bool DeleteDir)
        {
            // Appending the separator lets later targets be built by plain concatenation, e.g.
            // "C:\out" plus "a.txt" gives "C:\out\a.txt".
            if (!(DestinDir[DestinDir.Length - 1] == Path.DirectorySeparatorChar))
                DestinDir = DestinDir + Path.DirectorySeparatorChar;
            if (!Directory.Exists(DestinDir))
                Directory.CreateDirectory(DestinDir);

            //Get all files
            string[] Files = Directory.GetFileSystemEntries(SourceDir);

            // GetFileSystemEntries returns both files and directories, so each entry is tested to
            // pick between recursing and copying.
            foreach (string Element in Files)
            {
                // The recursive call gets true for DeleteDir, but this method never reads that
                // parameter, so it has no effect on the copy.
                try
                {
                    // Sub directories
                    if (Directory.Exists(Element))
                        copyDirectory(Element, DestinDir + Path.GetFileName(Element), true);
                    // Files in directory
                    else
                        File.Copy(Element, DestinDir + Path.GetFileName(Element), true);
                }
                catch (XmlException ex)
                {
                    // XmlException is turned into iBException code 400 carrying the original
                    // message; any other exception from the file system propagates unchanged.
                    throw new iBException(400, ex.Message);
                }
            }
        }

        /// <summary>
        /// Stores the step for a later paste, replacing any step stored before, and records how it
        /// was taken.
        /// </summary>
        public static void saveStep4Action(iBStep _step, bool _isCut, bool _isCopy,bool _isBranch)
        {
            iBSerializeObj iObj = new iBSerializeObj(typeof(iBStep).Name, _step);
            setSerializedObj(iObj);

            _isCutRequested = _isCut;

            // Paste is enabled when either cut or copy is requested; e.g. cut=false, copy=true
            // gives paste on with cut off, and false/false stores the step but leaves paste off.
            _isPasteON = ( _isCut == true ) || (_isCopy == true);

            _isBranchSteps = _isBranch;
        }

        /// <summary>
        /// Returns the flow that owns the stored step, or null when no step is stored.
        /// </summary>
        public static iBFlow getFlowStep4Action()
        {
            iBSerializeObj grabObj = getSerializedObj();
            if (grabObj != null)
            {
                // The cast relies on objRef being an iBStep, which holds when the object was
                // stored by saveStep4Action.
                iBStep step = (iBStep)grabObj.objRef;
                return step.FlowRef;
            }
            return null;
        }

        /// <summary>
        /// Clears the stored step and all three flags together, so no stale cut or paste state
        /// survives.
        /// </summary>
        public static void resetStep4Action()
        {
            setSerializedObj(null);
            _isCutRequested = false;
            _isPasteON = false;
            _isBranchSteps = false;
        }

        /// <summary>
        /// Treats a thread as batch processing purely by whether it has a name: null or empty gives
        /// false, any other name gives true.
        /// </summary>
        public static bool batchProcessON(System.Threading.Thread thread)
        {
            if (string.IsNullOrEmpty(thread.Name))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// One display/value pair for a combo entry, with the value held in a typed slot; each list
    /// below fills only one of these slots per entry.
    /// </summary>
    public class iBCombo : TorriMex.iBolt.ScreenBuilder.IiBComboProperties
    {
        private string _displayValue;
        private string _selectedValue_String;
        private int _selectedValue_Int;
        private bool _selectedValue_Boolean;
        /// <summary>
        /// Untyped value slot, used where a list stores a string, int or bool as object instead of
        /// in a typed property.
        /// </summary>
        private object _selectedValue;

        public string DisplayValue
        {
            get { return _displayValue; }
            set { _displayValue = value; }
        }

        public string SelectedValue_String
        {
            get { return _selectedValue_String; }
            set { _selectedValue_String = value; }
        }

        public int SelectedValue_Int
        {
            get { return _selectedValue_Int; }
            set { _selectedValue_Int = value; }
        }

        public bool SelectedValue_Boolean
        {
            get { return _selectedValue_Boolean; }
            set { _selectedValue_Boolean = value; }
        }

        public object SelectedValue
        {
            get { return _selectedValue; }
            set { _selectedValue = value; }
        }
    }

    /// <summary>
    /// Yes/No list whose constructor puts the answer in SelectedValue_Boolean.
    /// </summary>
    class iBComboListYesNoBoolean : System.Collections.Generic.List<iBCombo>, TorriMex.iBolt.ScreenBuilder.IiBListCombo
    {
        public iBComboListYesNoBoolean()
        {
            this.Add(new iBCombo { SelectedValue_Boolean = true, DisplayValue = "Yes" });
            this.Add(new iBCombo { SelectedValue_Boolean = false, DisplayValue = "No" });
        }

        /// <summary>
        /// Builds a new list, clears the entries its constructor added, and refills it with the
        /// same answers stored in the object-typed SelectedValue, so callers see true/false boxed
        /// rather than in SelectedValue_Boolean.
        /// </summary>
        public object getComboList()
        {
            iBComboListYesNoBoolean cboComboList = new iBComboListYesNoBoolean();

            cboComboList.Clear();
            cboComboList.Add(new iBCombo { SelectedValue = true, DisplayValue = "Yes" });
            cboComboList.Add(new iBCombo { SelectedValue = false, DisplayValue = "No" });

            return cboComboList;
        }
    }

    /// <summary>
    /// Yes/No list that maps Yes to 1 and No to 0, first in SelectedValue_Int.
    /// </summary>
    class iBComboListYesNoInt : System.Collections.Generic.List<iBCombo>, TorriMex.iBolt.ScreenBuilder.IiBListCombo
    {
        public iBComboListYesNoInt()
        {
            this.Add(new iBCombo { SelectedValue_Int = 1, DisplayValue = "Yes" });
            this.Add(new iBCombo { SelectedValue_Int = 0, DisplayValue = "No" });
        }

        /// <summary>
        /// Same clear-and-refill pattern as the Boolean list: the returned entries carry 1 and 0
        /// boxed in SelectedValue instead of SelectedValue_Int.
        /// </summary>
        public object getComboList()
        {
            iBComboListYesNoInt cboComboList = new iBComboListYesNoInt();

            cboComboList.Clear();
            cboComboList.Add(new iBCombo { SelectedValue = 1, DisplayValue = "Yes" });
            cboComboList.Add(new iBCombo { SelectedValue = 0, DisplayValue = "No" });

            return cboComboList;
        }
    }

    /// <summary>
    /// Variable type choices keyed by one-letter codes in SelectedValue_String.
    /// </summary>
    public class VariableRepositoryItemTypeComboList : System.Collections.Generic.List<iBCombo>, TorriMex.iBolt.ScreenBuilder.IiBListCombo
    {
        public VariableRepositoryItemTypeComboList()
        {
            this.Add(new iBCombo { SelectedValue_String = "A", DisplayValue = "Alpha" });
            this.Add(new iBCombo { SelectedValue_String = "N", DisplayValue = "Numeric" });
            this.Add(new iBCombo { SelectedValue_String = "L", DisplayValue = "Logical" });
            this.Add(new iBCombo { SelectedValue_String = "D", DisplayValue = "Date" });
            this.Add(new iBCombo { SelectedValue_String = "T", DisplayValue = "Time" });
            this.Add(new iBCombo { SelectedValue_String = "B", DisplayValue = "Blob" });
        }

        /// <summary>
        /// Returns a new instance, so the caller gets an independent list with the six entries from
        /// the constructor.
        /// </summary>
        public object getComboList()
        {
            VariableRepositoryItemTypeComboList cboComboList = new VariableRepositoryItemTypeComboList();

            return cboComboList;
        }
    }
    /// <summary>
    /// Error policy choices numbered 1 to 5 in SelectedValue_Int, in the order Abort, Ignore,
    /// Restart Flow, Retry, Jump.
    /// </summary>
    public class iBErrorPolicyComboList : System.Collections.Generic.List<iBCombo>, TorriMex.iBolt.ScreenBuilder.IiBListCombo
    {
        public iBErrorPolicyComboList()
        {
            this.Add(new iBCombo { SelectedValue_Int = 1, DisplayValue = "Abort" });
            this.Add(new iBCombo { SelectedValue_Int = 2, DisplayValue = "Ignore" });
            this.Add(new iBCombo { SelectedValue_Int = 3, DisplayValue = "Restart Flow" });
            this.Add(new iBCombo { SelectedValue_Int = 4, DisplayValue = "Retry" });
            this.Add(new iBCombo { SelectedValue_Int = 5, DisplayValue = "Jump" });
        }

        public object getComboList()
        {
            iBErrorPolicyComboList cboComboList = new iBErrorPolicyComboList();

            return cboComboList;
        }
    }

    /// <summary>
    /// Notification choices where the stored string matches the display text except for the email
    /// entry, whose display differs in case.
    /// </summary>
    public class iBNotificationComboList : System.Collections.Generic.List<iBCombo>, TorriMex.iBolt.ScreenBuilder.IiBListCombo
    {
        public iBNotificationComboList()
        {
            this.Add(new iBCombo { SelectedValue_String = "No action", DisplayValue = "No action" });
            this.Add(new iBCombo { SelectedValue_String = "SNMP", DisplayValue = "SNMP" });
            this.Add(new iBCombo { SelectedValue_String = "Email", DisplayValue = "eMail" });
        }

        public object getComboList()
        {
            iBNotificationComboList cboComboList = new iBNotificationComboList();

            return cboComboList;
        }
    }

    /// <summary>
    /// Processing mode choices stored as "S" or "A" in the object-typed SelectedValue.
    /// </summary>
    class iBProcessingModeCombo : System.Collections.Generic.List<iBCombo>, TorriMex.iBolt.ScreenBuilder.IiBListCombo
    {
        public iBProcessingModeCombo()
        {
            this.Add(new iBCombo { DisplayValue = "Synchronous", SelectedValue = "S" });
            this.Add(new iBCombo { DisplayValue = "Asynchronous", SelectedValue = "A" });
        }

        public object getComboList()
        {
            iBProcessingModeCombo cboComboList = new iBProcessingModeCombo();

            return cboComboList;
        }
    }

    /// <summary>
    /// Authentication choices whose stored value equals the display text.
    /// </summary>
    public class iBAuthenticationSystemCombo : System.Collections.Generic.List<iBCombo>, TorriMex.iBolt.ScreenBuilder.IiBListCombo
    {
        public iBAuthenticationSystemCombo()
        {
            this.Add(new iBCombo { DisplayValue = "None", SelectedValue = "None" });
            this.Add(new iBCombo { DisplayValue = "Internal", SelectedValue = "Internal" });
            this.Add(new iBCombo { DisplayValue = "LDAP", SelectedValue = "LDAP" });
        }

        public object getComboList()
        {
            iBAuthenticationSystemCombo cboComboList = new iBAuthenticationSystemCombo();

            return cboComboList;
        }
    }
    /// <summary>
    /// Audit trail choices whose stored value equals the display text.
    /// </summary>
    public class iBAuditTrailModeCombo : System.Collections.Generic.List<iBCombo>, TorriMex.iBolt.ScreenBuilder.IiBListCombo
    {
        public iBAuditTrailModeCombo()
        {
            this.Add(new iBCombo { DisplayValue = "Full audit", SelectedValue = "Full audit" });
            this.Add(new iBCombo { DisplayValue = "Failed only audit", SelectedValue = "Failed only audit" });
            this.Add(new iBCombo { DisplayValue = "No audit", SelectedValue = "No audit" });
        }

        public object getComboList()
        {
            iBAuditTrailModeCombo cboComboList = new iBAuditTrailModeCombo();

            return cboComboList;
        }
    }
    /// <summary>
    /// Exception class localized with the iBolt Project.
    /// </summary>
    class iBException : Exception
    {
        /// <summary>
        /// Code and description are kept only in private fields; the Exception base constructor
        /// receives neither, so they are not part of Message.
        /// </summary>
        private int _ErrCode;
        private string _ErrDesc;

        public iBException(int errcode, string errdesc)
        {
            _ErrCode = errcode;
            _ErrDesc = errdesc;
        }
    }

    class iBMessageBox
    {
        /// <summary>
        /// Shows a modal error box with one OK button and returns the button the user pressed.
        /// </summary>
        public static iBMessageBoxResult ErrorMessage(string message)
        {
            // The WPF MessageBoxResult is converted by its underlying number into
            // iBMessageBoxResult.
            iBMessageBoxResult result = (iBMessageBoxResult) System.Windows.MessageBox.Show(message, "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            return result;
        }

        public static iBMessageBoxResult ConfirmMessageYesNoCancel(string message)
        {
            iBMessageBoxResult result = (iBMessageBoxResult)System.Windows.MessageBox.Show(message, "Confirmation", System.Windows.MessageBoxButton.YesNoCancel, System.Windows.MessageBoxImage.Exclamation);
            return result;
        }
        public static iBMessageBoxResult ConfirmMessageOKCancel(string message)
        {
            iBMessageBoxResult result = (iBMessageBoxResult)System.Windows.MessageBox.Show(message, "Confirmation", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Exclamation);
            return result;
        }
    }
}
