// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// One configuration (e.g. Debug) of a project. The solution's Build, Rebuild and Clean
    /// build it through IVsBuildableProjectCfg, which runs the project's Build with the target
    /// ("Build", "Rebuild" or "Clean") and tells the shell's callbacks when it begins and ends.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class ProjectConfig : IVsProjectCfg2, IVsBuildableProjectCfg
    {
        private readonly Dictionary<uint, IVsBuildStatusCallback> callbacks = new Dictionary<uint, IVsBuildStatusCallback>();
        private uint nextCookie = 1;
        private bool building;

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

        #region IVsProjectCfg2

        public int get_CanonicalName(out string pbstrCanonicalName)
        {
            pbstrCanonicalName = ConfigName;
            return VSConstants.S_OK;
        }

        public int get_BuildableProjectCfg(out IVsBuildableProjectCfg ppIVsBuildableProjectCfg)
        {
            ppIVsBuildableProjectCfg = this;
            return VSConstants.S_OK;
        }

        public int get_CfgType(ref Guid iidCfg, out IntPtr ppCfg)
        {
            ppCfg = iidCfg == typeof(IVsBuildableProjectCfg).GUID ? Marshal.GetComInterfaceForObject(this, typeof(IVsBuildableProjectCfg)) : IntPtr.Zero;
            return ppCfg == IntPtr.Zero ? VSConstants.E_NOINTERFACE : VSConstants.S_OK;
        }

        /// <summary>
        /// The build writes no outputs that the shell deploys, packages or publishes.
        /// </summary>
        public int get_IsPackaged(out int pfIsPackaged) { pfIsPackaged = 0; return VSConstants.S_OK; }
        public int get_IsPrivate(out int pfPrivate) { pfPrivate = 0; return VSConstants.S_OK; }
        public int get_IsSpecifyingOutputSupported(out int pfIsSpecifyingOutputSupported) { pfIsSpecifyingOutputSupported = 0; return VSConstants.S_OK; }
        public int OutputsRequireAppRoot(out int pfRequiresAppRoot) { pfRequiresAppRoot = 0; return VSConstants.S_OK; }
        public int get_OutputGroups(uint celt, IVsOutputGroup[] rgpcfg, uint[] pcActual) { if (pcActual != null && pcActual.Length > 0) pcActual[0] = 0; return VSConstants.S_OK; }
        public int EnumOutputs(out IVsEnumOutputs ppIVsEnumOutputs) { ppIVsEnumOutputs = null; return VSConstants.E_NOTIMPL; }
        public int OpenOutput(string szOutputCanonicalName, out IVsOutput ppIVsOutput) { ppIVsOutput = null; return VSConstants.E_NOTIMPL; }
        public int OpenOutputGroup(string szCanonicalName, out IVsOutputGroup ppIVsOutputGroup) { ppIVsOutputGroup = null; return VSConstants.E_NOTIMPL; }
        public int get_Platform(out Guid pguidPlatform) { pguidPlatform = Guid.Empty; return VSConstants.E_NOTIMPL; }
        public int get_ProjectCfgProvider(out IVsProjectCfgProvider ppIVsProjectCfgProvider) { ppIVsProjectCfgProvider = null; return VSConstants.E_NOTIMPL; }
        public int get_RootURL(out string pbstrRootURL) { pbstrRootURL = null; return VSConstants.E_NOTIMPL; }
        public int get_TargetCodePage(out uint puiTargetCodePage) { puiTargetCodePage = 0; return VSConstants.E_NOTIMPL; }
        public int get_UpdateSequenceNumber(ULARGE_INTEGER[] puliUSN) { return VSConstants.E_NOTIMPL; }
        public int get_VirtualRoot(out string pbstrVRoot) { pbstrVRoot = null; return VSConstants.E_NOTIMPL; }

        #endregion

        #region IVsBuildableProjectCfg

        public int get_ProjectCfg(out IVsProjectCfg ppIVsProjectCfg)
        {
            ppIVsProjectCfg = this;
            return VSConstants.S_OK;
        }

        public int AdviseBuildStatusCallback(IVsBuildStatusCallback pIVsBuildStatusCallback, out uint pdwCookie)
        {
            pdwCookie = nextCookie++;
            callbacks[pdwCookie] = pIVsBuildStatusCallback;
            return VSConstants.S_OK;
        }

        public int UnadviseBuildStatusCallback(uint dwCookie)
        {
            callbacks.Remove(dwCookie);
            return VSConstants.S_OK;
        }

        public int QueryStartBuild(uint dwOptions, int[] pfSupported, int[] pfReady)
        {
            if (pfSupported != null && pfSupported.Length > 0)
                pfSupported[0] = 1;
            if (pfReady != null && pfReady.Length > 0)
                pfReady[0] = building ? 0 : 1;
            return VSConstants.S_OK;
        }

        public int QueryStartClean(uint dwOptions, int[] pfSupported, int[] pfReady)
        {
            return QueryStartBuild(dwOptions, pfSupported, pfReady);
        }

        public int QueryStartUpToDateCheck(uint dwOptions, int[] pfSupported, int[] pfReady)
        {
            if (pfSupported != null && pfSupported.Length > 0)
                pfSupported[0] = 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Build, or Rebuild when the shell asks for one; the project writes to the Build pane
        /// itself, so the pane given is not used.
        /// </summary>
        public int StartBuild(IVsOutputWindowPane pIVsOutputWindowPane, uint dwOptions)
        {
            return Build((dwOptions & VSConstants.VS_BUILDABLEPROJECTCFGOPTS_REBUILD) != 0 ? "Rebuild" : "Build");
        }

        public int StartClean(IVsOutputWindowPane pIVsOutputWindowPane, uint dwOptions)
        {
            return Build("Clean");
        }

        public int StartUpToDateCheck(IVsOutputWindowPane pIVsOutputWindowPane, uint dwOptions)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// The project builds before StartBuild returns, so a build is done when the shell asks.
        /// </summary>
        public int QueryStatus(out int pfBuildDone)
        {
            pfBuildDone = building ? 0 : 1;
            return VSConstants.S_OK;
        }

        public int Stop(int fSync)
        {
            return VSConstants.S_OK;
        }

        public int Wait(uint dwMilliseconds, int fTickWhenMessageQNotEmpty)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Runs the project's Build with the target unless a callback asks not to begin, then
        /// tells the callbacks whether it succeeded.
        /// </summary>
        private int Build(string target)
        {
            foreach (IVsBuildStatusCallback callback in callbacks.Values.ToArray())
            {
                int shouldContinue = 1;
                if (ErrorHandler.Failed(callback.BuildBegin(ref shouldContinue)) || shouldContinue == 0)
                    return VSConstants.S_OK;
            }
            bool succeeded;
            building = true;
            try
            {
                succeeded = ProjectMgr.Build(target);
            }
            finally
            {
                building = false;
            }
            foreach (IVsBuildStatusCallback callback in callbacks.Values.ToArray())
                callback.BuildEnd(succeeded ? 1 : 0);
            return VSConstants.S_OK;
        }

        #endregion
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
