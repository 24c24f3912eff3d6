/*
 * Serves as a WinForms base page that the Visual Studio host drives through the COM IPropertyPage
 * interface to edit project settings. The host calls SetPageSite, then SetObjects to pass the
 * project configurations or node properties, then Activate, Show and Move to display the page, and
 * Apply to commit. Subclasses build controls in Initialize, load them in FillProperties, and
 * validate and save in CheckInput and ApplyChanges, using the Fill/Apply helpers that read and
 * write project properties by name. Edits call OnPropertyChanged, which sets IsDirty, and IsDirty
 * reports every clean/dirty change to the site.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using VSLangProj;
using Microsoft.VisualStudio.VSHelp;
using Microsoft.VisualStudio.Project;


namespace TorriMex.iBolt
{
    /// <summary>
    /// Base property page for the project settings.
    /// </summary>
    [ComVisible(true)]
    public class iBPropertyPage : UserControl, IPropertyPage
    {
        protected iBProjectNode ProjectMgr
        {
            get
            {
                // The cast throws InvalidCastException if the project node set by SetObjects is
                // not an iBProjectNode; it returns null before SetObjects has found a project.
                return (iBProjectNode)_projectMgr;
            }
        }
		private ProjectNode _projectMgr;
        private ProjectConfig[] _projectConfigs;
        /// <summary>
        /// Host site, set by SetPageSite; IsDirty and Help use it only when it is non-null.
        /// </summary>
        private IPropertyPageSite _site;
        /// <summary>
        /// Changed only through IsDirty, so the site is told every time it flips.
        /// </summary>
        private bool _dirty;
        private string _title;
        private string _helpKeyword;

        //=========================================================================
        // Methods
 
        public iBPropertyPage()
        {
            _projectMgr = null;
            _projectConfigs = null;
            _site = null;
            _dirty = false;
            _title = string.Empty;
            _helpKeyword = string.Empty;
        }

        protected virtual string Title
        {
            get
            {
                // Never returns null: a null title becomes an empty string on read.
                if (_title == null)
                    _title = string.Empty;
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        protected virtual string HelpKeyword
        {
            get
            {
                if (_helpKeyword == null)
                    _helpKeyword = string.Empty;
                return _helpKeyword;
            }
            set
            {
                _helpKeyword = value;
            }
        }

        protected bool IsDirty
        {
            get
            {
                return _dirty;
            }
            set
            {
                // The site is notified only when the value actually changes, so repeated edits
                // send a single Dirty status.
                if (_dirty != value)
                {
                    _dirty = value;

                    if (_site != null)
                    {
                        _site.OnStatusChange((uint)(_dirty ? PropPageStatus.Dirty : PropPageStatus.Clean));
                    }
                }
            }
        }
        protected ProjectConfig[] ProjectConfigs
        {
            get
            {
                return _projectConfigs;
            }
        }

        protected virtual void FillProperties()
        {
            // No-Op, override if you need to.
        }

        protected virtual void ApplyChanges()
        {
            // No-Op, override if you need to.
        }

        protected virtual void Initialize() {
            // No-Op, override if you need to.
        }

        /// <summary>
        /// Default accepts all input; an override returning false makes Apply keep the page dirty.
        /// </summary>
        protected virtual bool CheckInput()
        {
            return true;
        }

        protected virtual void RefreshControlState(object sender, EventArgs e)
        {
            // No-Op, override if you need to.
        }

        /// <summary>
        /// Meant to be attached to control change events: it marks the page dirty first, then lets
        /// a subclass update dependent controls.
        /// </summary>
        protected void OnPropertyChanged(object sender, EventArgs e)
        {
            MarkPageChanged();
            RefreshControlState(sender, e);
        }

        protected void MarkPageChanged()
        {
            IsDirty = true;
        }

        #region Microsoft.VisualStudio.OLE.Interop.IPropertyPage Members

        void IPropertyPage.SetPageSite(IPropertyPageSite pPageSite)
        {
            _site = pPageSite;
        }

        void IPropertyPage.Activate(IntPtr hWndParent, RECT[] pRect, int bModal)
        {
            //Let us know create the UI. This is a .net construct. If you are not familiar with this
            //you can read about it in .net. Having this call will call intialize which allows
            //people to override this class and set up there own UI.
            this.CreateControl();
            // Order matters: the control is created, subclass Initialize builds the UI, the window
            // is reparented into the host, and only then FillProperties loads values into the
            // controls.
            // A page activated again after Deactivate keeps the controls it built; only its window
            // is created again.
            if (this.Controls.Count == 0)
                Initialize();
			NativeMethods.SetParent(this.Handle, hWndParent);
			FillProperties();
		}

        void IPropertyPage.Deactivate()
        {
			this.DestroyHandle();
        }

        void IPropertyPage.GetPageInfo(PROPPAGEINFO[] pPageInfo)
        {
            PROPPAGEINFO info;

            info = new PROPPAGEINFO();
            // cb must hold the structure size for the host to read it; title and size come from
            // the current Title and control dimensions.
            info.cb = (uint)Marshal.SizeOf(typeof(PROPPAGEINFO));
            info.dwHelpContext = 0;
            info.pszDocString = null;
            info.pszHelpFile = null;
            info.pszTitle = Title;
            info.SIZE.cx = this.Width;
            info.SIZE.cy = this.Height;
            // Only the first element is written, so the caller must pass an array of at least one.
            pPageInfo[0] = info;
        }

        /// <summary>
        /// Takes either ProjectConfig objects or NodeProperties. The project manager is taken from
        /// the first object only while none is set yet, so a reused page keeps its earlier project.
        /// A count of 0 clears the project manager but leaves the configurations; other object
        /// types change nothing.
        /// </summary>
        void IPropertyPage.SetObjects(uint count, object[] punk)
        {
            if (count > 0)
            {
                // The type of the first object decides the branch, and all later objects are cast
                // to that same type.
                if (punk[0] is ProjectConfig)
                {
                    ArrayList list = new ArrayList();
                    for (int i = 0; i < count; i++)
                    {
                        ProjectConfig config = (ProjectConfig)punk[i];

                        if (_projectMgr == null)
                        {
                            _projectMgr = config.ProjectMgr;
                        }

                        list.Add(config);
                    }

                    _projectConfigs = (ProjectConfig[])list.ToArray(typeof(ProjectConfig));
                }
                else if(punk[0] is NodeProperties)
                {
                    // For node properties, the configurations come from each node's project rather
                    // than from the objects passed in.
                    if(_projectMgr == null)
                        _projectMgr = (punk[0] as NodeProperties).Node.ProjectMgr;

                    Dictionary<string, ProjectConfig> uniqueConfigs = new Dictionary<string, ProjectConfig>();
                    for(int i = 0; i < count; i++)
                    {
                        NodeProperties property = (NodeProperties)punk[i];

                        IVsCfgProvider cfgProvider;
                        ErrorHandler.ThrowOnFailure(property.Node.ProjectMgr.GetCfgProvider(out cfgProvider));

                        uint[] pcCfgs = new uint[1];
                        // A first call with count 0 asks only for the number of configurations,
                        // which sizes the array for the second call.
                        ErrorHandler.ThrowOnFailure(cfgProvider.GetCfgs(0, null, pcCfgs, null));
                        if(pcCfgs[0] > 0)
                        {
                            ProjectConfig[] configs = new ProjectConfig[pcCfgs[0]];
                            uint[] fetched = new uint[1];
                            cfgProvider.GetCfgs(pcCfgs[0], configs, fetched, null);
                            foreach (ProjectConfig config in configs)
                            {
                                // Keyed by ConfigName, so the first configuration with a name
                                // wins. Example: two nodes each exposing Debug and Release leave 2
                                // entries.
                                if (!uniqueConfigs.ContainsKey(config.ConfigName))
                                    uniqueConfigs.Add(config.ConfigName, config);
                            }
                        }
                    }

                    if (uniqueConfigs.Count > 0)
                    {
                        // The existing array is kept when its length already matches, and is
                        // overwritten in place.
                        if (_projectConfigs == null || _projectConfigs.Length != uniqueConfigs.Count)
                            _projectConfigs = new ProjectConfig[uniqueConfigs.Keys.Count];

                        uniqueConfigs.Values.CopyTo(_projectConfigs, 0);
                    }
                }
            }
            else
            {
                _projectMgr = null;
            }
        }

        void IPropertyPage.Show(uint nCmdShow)
        {
            //Now lets make it Visible
            this.Visible = true;

			//Call this to be sure that the control have been created
			this.Show();
        }

        void IPropertyPage.Move(RECT[] pRect)
        {
            //if we dont call this then the controls will not stretch, anchor, fill, position correctly
            //We need to do this because we want to set the size of this control. This was handled in
            //the create control because we did not have the size at that time. We do have it now though
            //and need to notify the control so it can proplerly set the size and layout
            RECT r = pRect[0];
            // Example: a rectangle with left 10, top 20, right 410, bottom 320 gives Location
            // (10,20) and Size 400×300.
            Location = new System.Drawing.Point(r.left, r.top);
            Size = new System.Drawing.Size(r.right - r.left, r.bottom - r.top);
        }

        int IPropertyPage.IsPageDirty()
        {
            // S_OK means dirty and S_FALSE means clean, following the IPropertyPage convention.
            return (IsDirty ? (int)VSConstants.S_OK : (int)VSConstants.S_FALSE);
        }

        int IPropertyPage.Apply()
        {
            // A clean page returns S_OK without checking input or calling ApplyChanges.
            if (IsDirty)
            {
                // Dirty but without a project, the page reports E_INVALIDARG and stays dirty.
                if (ProjectMgr == null)
                    return VSConstants.E_INVALIDARG;

                if (CheckInput())
                {
                    ApplyChanges();
                    IsDirty = false;
                }
                else
                {
                    // Failed validation returns S_FALSE and leaves IsDirty set, so the host can
                    // ask again.
                    return (int)VSConstants.S_FALSE;
                }
            }
            return (int)VSConstants.S_OK;
        }

        void IPropertyPage.Help(string pszHelpDir)
        {
            // Help is shown only when the site also provides services and the Help service is
            // available; otherwise the call does nothing.
            if (_site is System.IServiceProvider)
            {
                System.IServiceProvider sp = (System.IServiceProvider)_site;
                Microsoft.VisualStudio.VSHelp.Help h = sp.GetService(typeof(Microsoft.VisualStudio.VSHelp.Help)) as Microsoft.VisualStudio.VSHelp.Help;
                if (h != null)
                    h.DisplayTopicFromF1Keyword(HelpKeyword);
            }
        }

        int IPropertyPage.TranslateAccelerator(MSG[] pMsg)
        {
            MSG msg = pMsg[0];
            // Only Win32 keyboard messages (0x0100–0x0108) and mouse messages (0x0200–0x020A) go
            // on to dialog handling; all others return S_FALSE straight away.
            if ((msg.message < 0x0100) || (msg.message > 0x0108))
            {
                if ((msg.message < 0x0200) || (msg.message > 0x20A))
                {
                    return (int)VSConstants.S_FALSE;
                }
            }
            // IsDialogMessageA handles dialog keys such as Tab navigation inside the page; S_OK
            // tells the host the message was consumed.
            if (!NativeMethods.IsDialogMessageA(this.Handle, ref msg))
            {
                return (int)VSConstants.S_FALSE;
            }
            return (int)VSConstants.S_OK;
        }
        #endregion

        #region Helper methods
        protected string GetProperty(string propertyName)
        {
            return ProjectMgr.GetProjectProperty(propertyName, true);
        }
        protected string GetProperty(ProjectProperties property)
        {
            return ProjectMgr.GetProjectProperty(property.ToString(), true);
        }
        protected void SetProperty(ProjectProperties property, string value)
        {
            ProjectMgr.SetProjectProperty(property.ToString(), value);
        }
        protected void Apply(TextBox acceptor, ProjectProperties property)
        {
            // Leading and trailing whitespace is removed before the value is stored.
            SetProperty(property, acceptor.Text.Trim());
        }
        protected void Apply(ComboBox acceptor, ProjectProperties property)
        {
            SetProperty(property, GetComboValue(acceptor));
        }
        protected void Apply(CheckBox acceptor, ProjectProperties property)
        {
            // Stores "True" or "False", which ParseBoolean reads back when the page is filled.
            SetProperty(property, acceptor.Checked.ToString());
        }
        protected void Fill(TextBox acceptor, ProjectProperties property)
        {
            acceptor.Text = GetProperty(property);
        }
        protected void Fill(CheckBox acceptor, ProjectProperties property)
        {
            // An empty or unparsable stored value leaves the checkbox as it was.
            acceptor.Checked = ParseBoolean(GetProperty(property), acceptor.Checked);
        }
        /// <summary>
        /// Selects the first item whose string equals the stored value exactly, case included; with
        /// no match the selection is left unchanged.
        /// </summary>
        protected void Fill(ComboBox acceptor, ProjectProperties property)
        {
            string value = GetProperty(property);
            for (int i = 0; i < acceptor.Items.Count; i++)
            {
                if ((acceptor.Items[i] as string) == value)
                {
                    acceptor.SelectedIndex = i;
                    return;
                }
            }
        }
        /// <summary>
        /// Returns an empty string when nothing is selected or the selected item is not a string.
        /// </summary>
        protected static string GetComboValue(ComboBox comboBox)
        {
            string result = comboBox.SelectedItem as string;
            if (result != null)
            {
                return result;
            }
            return String.Empty;
        }
        protected static void AddComboBoxItems(ComboBox comboBox, params string[] items)
        {
            foreach (string item in items)
            {
                comboBox.Items.Add(item);
            }
        }
        #endregion

        /// <summary>
        /// Boolean.TryParse ignores case and surrounding whitespace, so "true" and " False " both
        /// parse; anything else returns defaultValue.
        /// </summary>
        private static bool ParseBoolean(string value, bool defaultValue)
        {
            bool result;
            if (Boolean.TryParse(value, out result))
            {
                return result;
            }
            return defaultValue;
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // iBoltPropertyPage
            // 
            this.Name = "iBoltPropertyPage";
            this.Load += new System.EventHandler(this.uniPaaSFreeFormPropertyPage_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void uniPaaSFreeFormPropertyPage_Load(object sender, EventArgs e)
        {

        }
    }
}
