using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Shell;

namespace TorriMex.iBolt
{
    /// <summary>
    /// The shell's factory for studio projects (*.edp, [ProvideProjectFactory] on the package):
    /// it makes an iBProjectNode, which the base sites and loads.
    /// </summary>
    [Guid(iBGuids.guidProjectFactoryString)]
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class iBProjectFactory : ProjectFactory
    {
        private readonly iBProjectPackage package;

        public iBProjectFactory(iBProjectPackage package)
            : base(package)
        {
            this.package = package;
        }

        /// <summary>
        /// The shell's services (iBGlobalFactory.getGlobalService).
        /// </summary>
        public ServiceProvider getSite
        {
            get { return Site; }
        }

        protected override ProjectNode CreateProject()
        {
            return new iBProjectNode(package);
        }
    }
}
