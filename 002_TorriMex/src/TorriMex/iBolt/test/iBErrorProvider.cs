/*
 * Acts as the error list provider behind iBErrorListWindow. Show opens that tool window by its
 * GUID, and the task list it works with is the shell's error list service, which it registers with
 * on first use. It also implements both task provider interfaces and IVsErrorList directly,
 * answering most queries with not implemented and forwarding BringToFront and ForceShowErrors to
 * the shell's error list.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Project;
using System.Windows.Forms.Design;

namespace TorriMex.iBolt.test
{
    public class iBErrorProvider : ErrorListProvider, IVsTaskProvider2, IVsTaskProvider, IVsErrorList
    {
        /// <summary>
        /// Set inside VsTaskList; BringToFront and ForceShowErrors fetch the service themselves when
        /// it is not set yet.
        /// </summary>
        private IVsErrorList errorList;
        private IVsTaskList taskList;
        private uint taskListCookie;

        /// <summary>
        /// The service provider given here is what GetService uses for its lookups;
        /// iBErrorListWindow passes itself.
        /// </summary>
        public iBErrorProvider(System.IServiceProvider provider)
            : base(provider)
        {
        }

        /// <summary>
        /// Does nothing when IUIService is unavailable. The GUID must equal the Guid attribute on
        /// iBErrorListWindow for that window to open.
        /// </summary>
        public override void Show()
        {
            var uiService = this.GetService(typeof(IUIService)) as IUIService;
            if (uiService != null)
            {
                Guid iBErrorToolWindowGuid = new Guid("6CDCD641-6559-4CDB-870C-E77AD95D25FF");
                uiService.ShowToolWindow(iBErrorToolWindowGuid);
            }

        }

        /// <summary>
        /// Fetched lazily: the error list service is cast to IVsTaskList, this provider is
        /// registered with it, and the cookie is stored. If the service is missing, base.VsTaskList
        /// is returned and nothing is cached, so the next access tries again. Once the list is
        /// cached, registration does not run again. This getter also sets errorList, which
        /// BringToFront and ForceShowErrors use before fetching the service themselves.
        /// </summary>
        protected override IVsTaskList VsTaskList
        {
            get
            {
                if (taskList == null)
                {
                    errorList = GetService(typeof(SVsErrorList)) as IVsErrorList;

                    if (errorList == null)
                    {
                        return base.VsTaskList;
                    }

                    taskList = errorList as IVsTaskList;
                    if (taskList == null)
                    {
                        // An error list service that is not also a task list cannot be used, so
                        // this throws instead of falling back to the base list.
                        throw new InvalidOperationException(SR.GetString(SR.FailedToGetService, typeof(IVsTaskList).FullName));
                    }

                    ErrorHandler.ThrowOnFailure(taskList.RegisterTaskProvider(this, out taskListCookie));
                }

                return taskList;
            }
        }

        /// <summary>
        /// Returns 0 (S_OK) on success, and E_FAIL when no error list service is found.
        /// </summary>
        public int BringToFront()
        {
            IVsErrorList list = errorList ?? GetService(typeof(SVsErrorList)) as IVsErrorList;
            if (list == null)
            {
                return VSConstants.E_FAIL;
            }
            list.BringToFront();
            return 0;
        }

        public int ForceShowErrors()
        {
            IVsErrorList list = errorList ?? GetService(typeof(SVsErrorList)) as IVsErrorList;
            if (list == null)
            {
                return VSConstants.E_FAIL;
            }
            list.ForceShowErrors();
            return 0;
        }

        #region IVsTaskProvider2 Members

        /// <summary>
        /// Every IVsTaskProvider2 member reports not implemented and sets its out values to empty
        /// defaults.
        /// </summary>
        int IVsTaskProvider2.EnumTaskItems(out IVsEnumTaskItems ppenum)
        {
            ppenum = null;
            return VSConstants.E_NOTIMPL;
        }

        int IVsTaskProvider2.ImageList(out IntPtr phImageList)
        {
            phImageList = IntPtr.Zero;
            return VSConstants.E_NOTIMPL;
        }

        int IVsTaskProvider2.MaintainInitialTaskOrder(out int bMaintainOrder)
        {
            bMaintainOrder = 0;
            return VSConstants.E_NOTIMPL;
        }

        int IVsTaskProvider2.OnTaskListFinalRelease(IVsTaskList pTaskList)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IVsTaskProvider2.ReRegistrationKey(out string pbstrKey)
        {
            pbstrKey = null;
            return VSConstants.E_NOTIMPL;
        }

        int IVsTaskProvider2.SubcategoryList(uint cbstr, string[] rgbstr, out uint pcActual)
        {
            pcActual = 0;
            return VSConstants.E_NOTIMPL;
        }

        #endregion

        #region IVsTaskProvider Members

        int IVsTaskProvider.EnumTaskItems(out IVsEnumTaskItems ppenum)
        {
            ppenum = null;
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Unlike the IVsTaskProvider2 versions, ImageList and OnTaskListFinalRelease here report
        /// success, with no image list supplied.
        /// </summary>
        int IVsTaskProvider.ImageList(out IntPtr phImageList)
        {
            phImageList = IntPtr.Zero;
            return VSConstants.S_OK;
        }

        int IVsTaskProvider.OnTaskListFinalRelease(IVsTaskList pTaskList)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Builds the key from the type name and this instance's hash code; for example, a hash of
        /// 42 gives "iBErrorProvider.42". The invariant culture keeps the number's formatting the
        /// same across locales.
        /// </summary>
        int IVsTaskProvider.ReRegistrationKey(out string pbstrKey)
        {
            pbstrKey = string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "{0}.{1}",
                this.GetType().Name,
                this.GetHashCode());
            return VSConstants.S_OK;
        }

        int IVsTaskProvider.SubcategoryList(uint cbstr, string[] rgbstr, out uint pcActual)
        {
            pcActual = 0;
            return VSConstants.E_NOTIMPL;
        }
        #endregion
    }
}
