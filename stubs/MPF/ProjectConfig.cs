// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// One configuration (e.g. Debug) of a project.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class ProjectConfig : IVsCfg
    {
        public ProjectConfig(ProjectNode project, string configName)
        {
            ProjectMgr = project;
            ConfigName = configName;
        }

        public ProjectNode ProjectMgr { get; private set; }

        public string ConfigName { get; private set; }

        public int get_DisplayName(out string pbstrDisplayName)
        {
            pbstrDisplayName = ConfigName;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The project file has no debug-only or release-only configurations.
        /// </summary>
        public int get_IsDebugOnly(out int pfIsDebugOnly)
        {
            pfIsDebugOnly = 0;
            return VSConstants.S_OK;
        }

        public int get_IsReleaseOnly(out int pfIsReleaseOnly)
        {
            pfIsReleaseOnly = 0;
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// The configurations of a project (ProjectNode.ConfigurationNames), one ProjectConfig per name.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class ConfigProvider : IVsCfgProvider
    {
        private readonly ProjectNode project;
        private readonly Dictionary<string, ProjectConfig> configs = new Dictionary<string, ProjectConfig>(StringComparer.OrdinalIgnoreCase);

        public ConfigProvider(ProjectNode project)
        {
            this.project = project;
        }

        /// <summary>
        /// With celt 0 only the count is returned in pcActual; else up to celt configurations are
        /// copied into a and their number into pcActual.
        /// </summary>
        public int GetCfgs(uint celt, IVsCfg[] a, uint[] pcActual, uint[] prgfFlags)
        {
            IList<string> names = project.ConfigurationNames;
            if (prgfFlags != null && prgfFlags.Length > 0)
                prgfFlags[0] = 0;
            if (celt == 0 || a == null)
            {
                if (pcActual != null && pcActual.Length > 0)
                    pcActual[0] = (uint)names.Count;
                return VSConstants.S_OK;
            }
            uint count = 0;
            for (int i = 0; i < names.Count && count < celt && count < a.Length; i++)
            {
                ProjectConfig config;
                if (!configs.TryGetValue(names[i], out config))
                    configs[names[i]] = config = new ProjectConfig(project, names[i]);
                a[count++] = config;
            }
            if (pcActual != null && pcActual.Length > 0)
                pcActual[0] = count;
            return VSConstants.S_OK;
        }
    }
}
