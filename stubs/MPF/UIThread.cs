// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Threading;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Runs work on the UI thread: the synchronization context of the thread that first asked
    /// for Instance (the package's thread).
    /// </summary>
    public sealed class UIThread : IDisposable
    {
        private static UIThread instance;
        private SynchronizationContext context;

        private UIThread()
        {
            context = SynchronizationContext.Current;
        }

        public static UIThread Instance
        {
            get { return instance ?? (instance = new UIThread()); }
        }

        /// <summary>
        /// Runs the action now when on the UI thread (or when there is no UI context), else waits
        /// while the UI thread runs it.
        /// </summary>
        public void Run(Action action)
        {
            SynchronizationContext ui = context;
            if (ui == null || SynchronizationContext.Current == ui)
                action();
            else
                ui.Send(state => action(), null);
        }

        /// <summary>
        /// Drops the UI context; the next Instance captures the context of its caller.
        /// </summary>
        public void Dispose()
        {
            context = null;
            if (instance == this)
                instance = null;
        }
    }
}
