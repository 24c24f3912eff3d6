// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using IServiceProvider = System.IServiceProvider;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Receives the solution's events once Init has advised them to the solution service of the
    /// service provider; with no solution service Init does nothing. Every event is accepted
    /// (S_OK, no cancel) unless a subclass handles it.
    /// </summary>
    public abstract class SolutionListener : IVsSolutionEvents3, IVsSolutionEvents4, IDisposable
    {
        private readonly IServiceProvider serviceProvider;
        private readonly IVsSolution solution;
        private uint eventsCookie = VSConstants.VSCOOKIE_NIL;

        protected SolutionListener(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
                throw new ArgumentNullException("serviceProvider");
            this.serviceProvider = serviceProvider;
            this.solution = serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
        }

        protected IServiceProvider ServiceProvider
        {
            get { return serviceProvider; }
        }

        protected IVsSolution Solution
        {
            get { return solution; }
        }

        public void Init()
        {
            if (solution != null && eventsCookie == VSConstants.VSCOOKIE_NIL)
                ErrorHandler.ThrowOnFailure(solution.AdviseSolutionEvents(this, out eventsCookie));
        }

        public void Dispose()
        {
            if (solution != null && eventsCookie != VSConstants.VSCOOKIE_NIL)
                solution.UnadviseSolutionEvents(eventsCookie);
            eventsCookie = VSConstants.VSCOOKIE_NIL;
            GC.SuppressFinalize(this);
        }

        public virtual int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded) { return VSConstants.S_OK; }
        public virtual int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel) { return VSConstants.S_OK; }
        public virtual int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved) { return VSConstants.S_OK; }
        public virtual int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy) { return VSConstants.S_OK; }
        public virtual int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel) { return VSConstants.S_OK; }
        public virtual int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterOpenSolution(object pUnkReserved, int fNewSolution) { return VSConstants.S_OK; }
        public virtual int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel) { return VSConstants.S_OK; }
        public virtual int OnBeforeCloseSolution(object pUnkReserved) { return VSConstants.S_OK; }
        public virtual int OnAfterCloseSolution(object pUnkReserved) { return VSConstants.S_OK; }
        public virtual int OnAfterMergeSolution(object pUnkReserved) { return VSConstants.S_OK; }
        public virtual int OnBeforeOpeningChildren(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterOpeningChildren(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnBeforeClosingChildren(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterClosingChildren(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterRenameProject(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnQueryChangeProjectParent(IVsHierarchy pHierarchy, IVsHierarchy pNewParentHier, ref int pfCancel) { return VSConstants.S_OK; }
        public virtual int OnAfterChangeProjectParent(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterAsynchOpenProject(IVsHierarchy pHierarchy, int fAdded) { return VSConstants.S_OK; }
    }

    /// <summary>
    /// Tells a project of this framework that the solution has opened it.
    /// </summary>
    public class SolutionListenerForProjectOpen : SolutionListener
    {
        public SolutionListenerForProjectOpen(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public override int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            ProjectNode project = pHierarchy as ProjectNode;
            if (project != null)
                project.OnAfterProjectOpen(fAdded != 0);
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// Tells a project of this framework that the solution is closing it.
    /// </summary>
    public class SolutionListenerForProjectEvents : SolutionListener
    {
        public SolutionListenerForProjectEvents(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public override int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            ProjectNode project = pHierarchy as ProjectNode;
            if (project != null)
                project.OnBeforeProjectClose(fRemoved != 0);
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// Refreshes a project's caption after the solution renamed it.
    /// </summary>
    public class SolutionListenerForProjectReferenceUpdate : SolutionListener
    {
        public SolutionListenerForProjectReferenceUpdate(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public override int OnAfterRenameProject(IVsHierarchy pHierarchy)
        {
            ProjectNode project = pHierarchy as ProjectNode;
            if (project != null)
                project.OnPropertyChanged(project, (int)__VSHPROPID.VSHPROPID_Caption);
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// Keeps the solution build manager's view of a project current: after a project of this
    /// framework is opened or loaded, its build dependencies are recomputed by the shell.
    /// </summary>
    public class SolutionListenerForBuildDependencyUpdate : SolutionListener
    {
        public SolutionListenerForBuildDependencyUpdate(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public override int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            ProjectNode project = pHierarchy as ProjectNode;
            IVsSolutionBuildManager2 buildManager = ServiceProvider.GetService(typeof(SVsSolutionBuildManager)) as IVsSolutionBuildManager2;
            if (project != null && buildManager != null)
                buildManager.CalculateProjectDependencies();
            return VSConstants.S_OK;
        }
    }
}
