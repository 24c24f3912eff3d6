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

        public ProjectConfig(ProjectNode project, string configName, string platformName)
        {
            ProjectMgr = project;
            ConfigName = configName;
            PlatformName = platformName;
        }

        public ProjectNode ProjectMgr { get; private set; }

        public string ConfigName { get; private set; }

        public string PlatformName { get; private set; }

        /// <summary>
        /// The configuration and platform, e.g. "Debug|Any CPU"; also the canonical name.
        /// </summary>
        public int get_DisplayName(out string pbstrDisplayName)
        {
            pbstrDisplayName = ConfigName + "|" + PlatformName;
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
            return get_DisplayName(out pbstrCanonicalName);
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
        public int get_ProjectCfgProvider(out IVsProjectCfgProvider ppIVsProjectCfgProvider) { IVsCfgProvider provider; int hr = ProjectMgr.GetCfgProvider(out provider); ppIVsProjectCfgProvider = provider as IVsProjectCfgProvider; return hr; }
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
    /// The configurations of a project, one ProjectConfig per configuration name
    /// (ProjectNode.ConfigurationNames) and platform name (ProjectNode.PlatformNames).
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class ConfigProvider : IVsCfgProvider2, IVsProjectCfgProvider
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
            IList<string> names = project.ConfigurationNames.SelectMany(c => project.PlatformNames.Select(p => c + "|" + p)).ToList();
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
                a[count++] = Config(names[i]);
            if (pcActual != null && pcActual.Length > 0)
                pcActual[0] = count;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The configuration of a "configuration|platform" name, made once.
        /// </summary>
        private ProjectConfig Config(string name)
        {
            ProjectConfig config;
            string[] parts = name.Split('|');
            if (!configs.TryGetValue(name, out config))
                configs[name] = config = new ProjectConfig(project, parts[0], parts[1]);
            return config;
        }

        public int GetCfgNames(uint celt, string[] rgbstr, uint[] pcActual)
        {
            return Names(project.ConfigurationNames, celt, rgbstr, pcActual);
        }

        public int GetPlatformNames(uint celt, string[] rgbstr, uint[] pcActual)
        {
            return Names(project.PlatformNames, celt, rgbstr, pcActual);
        }

        public int GetSupportedPlatformNames(uint celt, string[] rgbstr, uint[] pcActual)
        {
            return Names(project.PlatformNames, celt, rgbstr, pcActual);
        }

        /// <summary>
        /// As GetCfgs: with celt 0 only the count, else up to celt names.
        /// </summary>
        private static int Names(IList<string> names, uint celt, string[] rgbstr, uint[] pcActual)
        {
            uint count = 0;
            for (int i = 0; rgbstr != null && i < names.Count && count < celt && count < rgbstr.Length; i++)
                rgbstr[count++] = names[i];
            if (pcActual != null && pcActual.Length > 0)
                pcActual[0] = celt == 0 || rgbstr == null ? (uint)names.Count : count;
            return VSConstants.S_OK;
        }

        public int GetCfgOfName(string pszCfgName, string pszPlatformName, out IVsCfg ppCfg)
        {
            bool known = project.ConfigurationNames.Contains(pszCfgName, StringComparer.OrdinalIgnoreCase) && project.PlatformNames.Contains(pszPlatformName, StringComparer.OrdinalIgnoreCase);
            ppCfg = known ? Config(pszCfgName + "|" + pszPlatformName) : null;
            return known ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
        }

        /// <summary>
        /// The configuration of a canonical name, "configuration|platform" as ProjectConfig gives it.
        /// </summary>
        public int OpenProjectCfg(string szProjectCfgCanonicalName, out IVsProjectCfg ppIVsProjectCfg)
        {
            IVsCfg config;
            string[] parts = szProjectCfgCanonicalName.Split('|');
            int hr = GetCfgOfName(parts[0], parts.Length > 1 ? parts[1] : null, out config);
            ppIVsProjectCfg = config as IVsProjectCfg;
            return hr;
        }

        public int get_UsesIndependentConfigurations(out int pfUsesIndependentConfigurations) { pfUsesIndependentConfigurations = 1; return VSConstants.S_OK; }

        /// <summary>
        /// The configurations are those the project file names: they are not added, deleted or
        /// renamed here, so there are no changes to report and no such abilities to answer.
        /// </summary>
        public int AddCfgsOfCfgName(string pszCfgName, string pszCloneCfgName, int fPrivate) { return VSConstants.E_NOTIMPL; }
        public int DeleteCfgsOfCfgName(string pszCfgName) { return VSConstants.E_NOTIMPL; }
        public int RenameCfgsOfCfgName(string pszOldName, string pszNewName) { return VSConstants.E_NOTIMPL; }
        public int AddCfgsOfPlatformName(string pszPlatformName, string pszClonePlatformName) { return VSConstants.E_NOTIMPL; }
        public int DeleteCfgsOfPlatformName(string pszPlatformName) { return VSConstants.E_NOTIMPL; }
        public int GetCfgProviderProperty(int propid, out object pvar) { pvar = null; return VSConstants.E_NOTIMPL; }
        public int AdviseCfgProviderEvents(IVsCfgProviderEvents pCPE, out uint pdwCookie) { pdwCookie = 0; return VSConstants.E_NOTIMPL; }
        public int UnadviseCfgProviderEvents(uint dwCookie) { return VSConstants.E_NOTIMPL; }
    }
}
