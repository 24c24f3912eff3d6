// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// The shell's factory for projects of one type: CreateProject makes the ProjectNode of the
    /// subclass, sites it and loads the project file.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public abstract class ProjectFactory : IVsProjectFactory
    {
        private readonly Microsoft.VisualStudio.Shell.Package package;
        private IOleServiceProvider oleSite;

        protected ProjectFactory(Microsoft.VisualStudio.Shell.Package package)
        {
            if (package == null)
                throw new ArgumentNullException("package");
            this.package = package;
            SetSite(((System.IServiceProvider)package).GetService(typeof(IOleServiceProvider)) as IOleServiceProvider);
        }

        protected Microsoft.VisualStudio.Shell.Package Package
        {
            get { return package; }
        }

        /// <summary>
        /// The shell's services; null while the factory is not sited.
        /// </summary>
        protected ServiceProvider Site { get; private set; }

        protected abstract ProjectNode CreateProject();

        public virtual int CanCreateProject(string pszFilename, uint grfCreateFlags, out int pfCanCreate)
        {
            pfCanCreate = File.Exists(pszFilename) ? 1 : 0;
            return VSConstants.S_OK;
        }

        public virtual int CreateProject(string pszFilename, string pszLocation, string pszName, uint grfCreateFlags, ref Guid iidProject, out IntPtr ppvProject, out int pfCanceled)
        {
            ppvProject = IntPtr.Zero;
            ProjectNode node = CreateProject();
            if (node.Package == null)
                node.Package = package as ProjectPackage;
            node.SetSite(oleSite);
            node.Load(pszFilename, pszLocation, pszName, grfCreateFlags, ref iidProject, out pfCanceled);
            if (pfCanceled != 0)
                return VSConstants.S_OK;
            IntPtr unknown = Marshal.GetIUnknownForObject(node);
            try
            {
                return Marshal.QueryInterface(unknown, ref iidProject, out ppvProject);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        public int SetSite(IOleServiceProvider psp)
        {
            oleSite = psp;
            Site = psp == null ? null : new ServiceProvider(psp);
            return VSConstants.S_OK;
        }

        public virtual int Close()
        {
            if (Site != null)
                Site.Dispose();
            Site = null;
            oleSite = null;
            return VSConstants.S_OK;
        }
    }
}
