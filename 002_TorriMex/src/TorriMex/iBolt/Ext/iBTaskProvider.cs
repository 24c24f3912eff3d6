using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Shell.Flavor;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Project.Automation;
using VSConstants = Microsoft.VisualStudio.VSConstants;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.TextManager.Interop;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.OLE.Interop;
using IServiceProvider = System.IServiceProvider;

namespace TorriMex.iBolt.Ext
{
    /// <summary>
    /// Setting tasks in ErrorList in iB
    /// </summary>
    [System.CLSCompliant(false)]
    [Guid("ED56140F-C262-460D-A5CC-AE4176CA4A18")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class iBTaskProvider : TaskProvider, IVsTaskProvider2, IVsTaskProvider
    {
        private const string PROVIDER_NAME = "iBolt Task Provider";

        internal bool alwaysVisible;
        internal bool dirty;
        internal bool disableAutoRoute;
        internal ImageList imageList;
        private bool inFinalRelease;
        internal bool maintainOrder;
        internal string name;
        internal IServiceProvider provider;
        internal Guid providerGuid;
        internal int suspended;
        internal IVsTaskList taskList;
        internal uint taskListCookie;
        internal TaskCollection tasks;

        private IVsErrorList errorList;
        private ImageList _imageList = new ImageList();

        #region Unmanage code
        [DllImport("comctl32.dll")]
        private static extern IntPtr ImageList_Duplicate(IntPtr original);
        #endregion Unmanage code

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskProvider"/> class.
        /// </summary>
        /// <param name="provider">A service provider.</param>
        public iBTaskProvider(IServiceProvider provider)
            : base(provider)
        {
            // The provider is kept here because the nested enumerator and SetAsActiveProvider
            // query services through it directly rather than through the base class.
            this.provider = provider;
            // The Guid attribute on this class gives the GUID that identifies the provider to the
            // task list and names the tool window in Show.
            this.providerGuid = base.GetType().GUID;
        }
        /// <summary>
        /// Sets this instance as active provider of the task list.
        /// </summary>
        public void SetAsActiveProvider()
        {
            // This assumes the shell offers SVsTaskList. If the cast yields null, the next call
            // throws a NullReferenceException.
            IVsTaskList2 taskList = provider.GetService(typeof(SVsTaskList)) as IVsTaskList2;
            Guid providerGuid = this.GetType().GUID;
            taskList.SetActiveProvider(ref providerGuid);
        }
        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the <see cref="TaskProvider"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // During a final release the task list is tearing down all providers, so the tasks
                // are left alone rather than cleared while the list still walks them.
                if (this.tasks != null && !this.inFinalRelease)
                {
                    this.tasks.Clear();
                    this.tasks = null;
                }
                if (this.taskList != null)
                {
                    // Unregistering can fail if the task list is already gone. The error is
                    // swallowed so that disposal always finishes and the reference is dropped.
                    try
                    {
                        taskList.UnregisterTaskProvider(taskListCookie);
                    }
                    catch (Exception)
                    {
                    }
                    taskList = null;
                }
                if (this.imageList != null)
                {
                    imageList.Dispose();
                    imageList = null;
                }
            }
        }
        /// <summary>
        /// Shows the tool window associated with this provider.
        /// </summary>
        public override void Show()
        {
            IUIService uiService = base.GetService(typeof(IUIService)) as IUIService;
            if (uiService != null)
            {
                // The field is copied to a local before the call, so the call can never change the
                // provider's own GUID.
                Guid tempGuid = providerGuid;
                uiService.ShowToolWindow(tempGuid);
            }
        }
        /// <summary>
        /// Gets the underlying Visual Studio task list.
        /// </summary>
        /// <value>The underlying Visual Studio task list.</value>
        protected override IVsTaskList VsTaskList
        {
            get
            {
                if (this.taskList == null)
                {
                    // The Error List is preferred so that tasks show as errors. If it is not
                    // available, the base class's ordinary task list is used and this provider is
                    // not registered.
                    this.errorList = base.GetService(typeof(SVsErrorList)) as IVsErrorList;
                    if (errorList == null)
                    {
                        return base.VsTaskList;
                    }
                    taskList = errorList as IVsTaskList;
                    if (taskList == null)
                    {
                        // The Error List service is expected to also implement IVsTaskList. If it
                        // does not, registration is impossible, so this fails loudly.
                        throw new InvalidOperationException(SR.GetString("FailedToGetService", typeof(IVsTaskList).FullName));
                    }
                    // Registration happens only once, on first access, and the cookie it returns
                    // is the one Dispose later passes to UnregisterTaskProvider.
                    taskList.RegisterTaskProvider(this, out this.taskListCookie);
                }
                return this.taskList;
            }
        }
        #region IVsTaskProvider2 Members
        /// <summary>
        /// Returns an enumerator for the categories of tasks provided by this task provider.
        /// </summary>
        /// <param name="ppenum">[out] Pointer to the IVsEnumTaskPrioItem interface for the category enumerator.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider2.EnumTaskItems(out IVsEnumTaskItems ppenum)
        {
            // Both interface versions share one implementation so they always list the same tasks.
            return (this as IVsTaskProvider).EnumTaskItems(out ppenum);
        }
        /// <summary>
        /// Gets the image list containing images used to represent the tasks provided by this task provider.
        /// </summary>
        /// <param name="phImageList">[out,retval] Handle to an image list.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider2.ImageList(out IntPtr phImageList)
        {
            if (base.ImageList != null)
            {
                // This returns the base class's image list handle without copying it. The
                // IVsTaskProvider version returns a duplicate of a different list instead.
                phImageList = base.ImageList.Handle;
            }
            else
            {
                phImageList = IntPtr.Zero;
            }
            return 0;
        }
        /// <summary>
        /// Indicates whether the task provider is to maintain the initial task order when sorting.
        /// </summary>
        /// <param name="bMaintainOrder">[out,retval] true indicates that the task provider is to maintain the order of tasks, in effect ignoring the current sort order of the task list; false indicates that the task provider does not attempt to maintain the initial task order.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider2.MaintainInitialTaskOrder(out int bMaintainOrder)
        {
            bMaintainOrder = 0;
            // E_NOTIMPL tells the task list to sort freely. The out value is set to zero only
            // because out parameters must be assigned.
            return VSConstants.E_NOTIMPL;
        }
        /// <summary>
        /// Notifies the task provider that all task providers are being removed from the task list.
        /// </summary>
        /// <param name="pTaskList">[in] Pointer to the IVsTaskList interface for the task list.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider2.OnTaskListFinalRelease(IVsTaskList pTaskList)
        {
            // The flag must be set before Dispose so the task collection is not cleared while the
            // list releases it.
            this.inFinalRelease = true;
            this.Dispose(true);
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Gets the rereg key to use for re-registering this task provider after a crash.
        /// </summary>
        /// <param name="pbstrKey">[out] Pointer to a ReReg key. Pass a null value if the task provider does not use a ReReg key.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider2.ReRegistrationKey(out string pbstrKey)
        {
            // An empty key means no re-registration after a crash.
            pbstrKey = "";
            return 0;
        }
        /// <summary>
        /// Gets a list of the categories of tasks provided by this task provider.
        /// </summary>
        /// <param name="cbstr">[in] The number of category strings to get.</param>
        /// <param name="rgbstr">[out] A pointer to an array of strings. The buffer that the array points to must be large enough to hold cbstr strings.</param>
        /// <param name="pcActual">[out] A pointer to an unsigned long that receives the number of category strings in prgbstrSubcat.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider2.SubcategoryList(uint cbstr, string[] rgbstr, out uint pcActual)
        {
            // This defers to the IVsTaskProvider version, which reports zero subcategories and
            // E_NOTIMPL.
            return (this as IVsTaskProvider).SubcategoryList(cbstr, rgbstr, out pcActual);
        }
        #endregion
        #region IVsTaskProvider Members
        /// <summary>
        /// Returns an enumerator for the tasks provided by this task provider.
        /// </summary>
        /// <param name="ppenum">[out] Pointer to the IVsEnumTaskPrioItem interface for the task enumerator.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider.EnumTaskItems(out IVsEnumTaskItems ppenum)
        {
            // The enumerator walks the live collection. If tasks change while it is in use, the
            // underlying enumerator may throw on MoveNext.
            ppenum = new iBTaskItemsEnumerator(this.Tasks);
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Gets a handle to the image list that will be used for the icons representing the tasks provided by this task provider in the Task List. 
        /// </summary>
        /// <param name="phImageList">[out] Pointer to the image list for the task provider to use for the icons that represent one or more tasks.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider.ImageList(out System.IntPtr phImageList)
        {
            // A duplicate handle is returned because the caller takes ownership of the list and
            // may destroy it. The private _imageList is never filled, so the copy is empty.
            phImageList = ImageList_Duplicate(_imageList.Handle);
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Notifies the task provider that all task providers are being removed from the task list.
        /// </summary>
        /// <param name="pTaskList">[in] Pointer to the IVsTaskList interface for the task list.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider.OnTaskListFinalRelease(IVsTaskList pTaskList)
        {
            this.inFinalRelease = true;
            this.Dispose(true);
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Gets the rereg key to use for re-registering this task provider after a crash.
        /// </summary>
        /// <param name="pbstrKey">[out] Pointer to a ReReg key. Pass a null value if the task provider does not use a ReReg key.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider.ReRegistrationKey(out string pbstrKey)
        {
            pbstrKey = "";
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Gets a list of the categories of tasks provided by this task provider.
        /// </summary>
        /// <param name="cbstr">[in] The number of category strings to get.</param>
        /// <param name="rgbstr">[out] A pointer to an array of strings. The buffer that the array points to must be large enough to hold cbstr strings.</param>
        /// <param name="pcActual">[out] A pointer to an unsigned long that receives the number of category strings in prgbstrSubcat.</param>
        /// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
        int IVsTaskProvider.SubcategoryList(uint cbstr, string[] rgbstr, out uint pcActual)
        {
            pcActual = 0;
            // pcActual is zero, so callers see no categories whatever buffer they pass.
            return VSConstants.E_NOTIMPL;
        }
        #endregion

        /// <summary>
        /// This adapts a TaskCollection to the COM IVsEnumTaskItems contract. Each item must be an
        /// IVsTaskItem, or the cast in Next throws.
        /// </summary>
        private class iBTaskItemsEnumerator : IVsEnumTaskItems
        {
            private IEnumerator taskEnum;
            private TaskCollection tasks;
            public iBTaskItemsEnumerator(TaskCollection tasks)
            {
                this.tasks = tasks;
                // The enumerator is taken once, at construction, so the starting position is fixed
                // until Reset is called.
                this.taskEnum = tasks.GetEnumerator();
            }
            public int Clone(out IVsEnumTaskItems ppenum)
            {
                // The clone starts again from the beginning rather than at this enumerator's
                // current position.
                ppenum = new iBTaskItemsEnumerator(tasks);
                return VSConstants.S_OK;
            }
            public int Next(uint celt, IVsTaskItem[] rgelt, uint[] pceltFetched)
            {
                // The caller's array must hold at least celt items. A larger array is allowed, and
                // only the first slots are filled.
                if (rgelt == null || rgelt.Length < celt)
                {
                    throw new ArgumentException(String.Empty, "items");
                }
                uint num = 0;
                while (num < celt)
                {
                    if (!this.taskEnum.MoveNext())
                    {
                        break;
                    }
                    rgelt[num++] = (IVsTaskItem)taskEnum.Current;
                }
                // pceltFetched is optional in COM, so it is written only when an array is
                // supplied. For example, asking for 10 with 3 left writes 3 and returns S_OK.
                if ((pceltFetched != null) && (pceltFetched.Length > 0))
                {
                    pceltFetched[0] = num;
                }
                // S_FALSE is returned only when nothing at all was fetched. A partial batch still
                // returns S_OK.
                if ((num == 0) && (celt > 0))
                {
                    return VSConstants.S_FALSE;
                }
                return VSConstants.S_OK;
            }
            public int Reset()
            {
                this.taskEnum.Reset();
                return VSConstants.S_OK;
            }
            public int Skip(uint celt)
            {
                while (celt != 0)
                {
                    celt--;
                    // S_FALSE is returned only if the end is reached with steps still left.
                    // Running out exactly on the last step still returns S_OK.
                    if (!this.taskEnum.MoveNext() && celt != 0)
                    {
                        return VSConstants.S_FALSE;
                    }
                }
                return VSConstants.S_OK;
            }
        }
    }

}
