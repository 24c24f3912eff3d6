/*
 * Drives iBProjectNode through the shell interfaces it implements (IVsProject, IVsHierarchy, the
 * configuration and build providers, and AddItem) against a project written into a ProjectFolder.
 * Load writes an .edp listing one business process with one flow and loads it. Insert clones a
 * business process or flow item template below a node, and Bp finds a business process node's item
 * ID by file name for Insert to use as the parent. A BuildRecorder subclass and a BuildStatus
 * callback capture which targets a build runs and how each one ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Ext;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Utility;
using Xunit;

namespace Studio.Tests
{
    /// <summary>
    /// The studio's project (iBProjectNode) as the shell reaches it, on the ProjectFolder project with its .edp.
    /// </summary>
    public class ProjectSystemTests
    {
        /// <summary>
        /// The item templates that Insert clones from, found five levels above the test binaries,
        /// so the path depends on where those binaries are built.
        /// </summary>
        private static readonly string Templates = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            "../../../../../002_TorriMex/Root/ItemTemplates/Magic Projects/1033"));

        private static iBProjectNode Load(ProjectFolder folder)
        {
            // The flow and its Variables.flr are DependentUpon the .bp, and only the .bp and the
            // .flw carry a SubType.
            folder.Write("Orders.edp", "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><ItemGroup>"
                + "<Content Include=\"BP_Sales\\Sales.bp\"><SubType>BP Node</SubType></Content>"
                + "<Content Include=\"BP_Sales\\FlowNewOrder\\Flow.flw\"><SubType>BP-Flow Node</SubType><DependentUpon>BP_Sales\\Sales.bp</DependentUpon></Content>"
                + "<Content Include=\"BP_Sales\\FlowNewOrder\\Variables.flr\"><DependentUpon>BP_Sales\\Sales.bp</DependentUpon></Content>"
                + "</ItemGroup></Project>");
            iBProjectNode project = new iBProjectNode();
            Guid iid = Guid.Empty;
            int canceled;
            // Load takes the .edp path, no location or name, zero flags and an empty interface ID;
            // canceled is not checked.
            project.Load(Path.Combine(folder.Path, "Orders.edp"), null, null, 0, ref iid, out canceled);
            return project;
        }

        /// <summary>Insert Business Process / Insert Flow: the item template cloned below the node.</summary>
        private static void Insert(iBProjectNode project, uint itemId, string template, string name)
        {
            VSADDRESULT[] result = new VSADDRESULT[1];
            // One template file is passed, the name is the one the new item's names are derived
            // from, and any result but S_OK fails the test.
            Assert.Equal(VSConstants.S_OK, project.AddItem(itemId, VSADDITEMOPERATION.VSADDITEMOP_CLONEFILE, name, 1,
                new[] { Path.Combine(Templates, template) }, IntPtr.Zero, result));
        }

        private static uint Bp(iBProjectNode project, string file)
        {
            List<BpNode> bps = new List<BpNode>();
            project.FindNodesOfType(bps);
            // Single throws when no business process, or more than one, has a URL ending in the
            // file name, so callers must pass a unique name.
            return bps.Single(b => b.Url.EndsWith(file)).ID;
        }

        [Fact]
        public void DocumentsOfTheProjectAreFoundAndNamedThroughIVsProject()
        {
            using (ProjectFolder folder = new ProjectFolder())
            {
                IVsProject project = Load(folder);
                string variables = Path.Combine(folder.Path, "BP_Sales", "FlowNewOrder", "Variables.flr");
                int found;
                uint itemId;
                VSDOCUMENTPRIORITY[] priority = new VSDOCUMENTPRIORITY[1];

                // The Variables.flr listed in the .edp is found with standard priority, and its
                // item ID maps back to the same full path; a file outside the .edp reports found
                // as 0.
                project.IsDocumentInProject(variables, out found, priority, out itemId);
                string document;
                project.GetMkDocument(itemId, out document);

                Assert.Equal(new object[] { 1, VSDOCUMENTPRIORITY.DP_Standard, variables }, new object[] { found, priority[0], document });
                project.IsDocumentInProject(Path.Combine(folder.Path, "Other.flr"), out found, priority, out itemId);
                Assert.Equal(0, found);
            }
        }

        /// <summary>
        /// Stands in for the build engine: Build records each target and fails only for Clean.
        /// </summary>
        private class BuildRecorder : iBProjectNode
        {
            public readonly List<string> Targets = new List<string>();

            public override bool Build(string target)
            {
                Targets.Add(target);
                return target != "Clean";
            }
        }

        private class BuildStatus : IVsBuildStatusCallback
        {
            public readonly List<int> Ends = new List<int>();
            /// <summary>
            /// Setting pfContinue to 1 lets the build go on instead of cancelling it.
            /// </summary>
            public int BuildBegin(ref int pfContinue) { pfContinue = 1; return VSConstants.S_OK; }
            public int BuildEnd(int fSuccess) { Ends.Add(fSuccess); return VSConstants.S_OK; }
            public int Tick(ref int pfContinue) { pfContinue = 1; return VSConstants.S_OK; }
        }

        [Fact]
        public void SolutionBuildRunsTheProjectBuildWithItsTarget()
        {
            BuildRecorder project = new BuildRecorder();
            IVsCfgProvider provider;
            ((IVsGetCfgProvider)project).GetCfgProvider(out provider);
            // Only the first configuration and platform names are read; the display name joins
            // them as Debug|Any CPU.
            string[] configNames = new string[1], platformNames = new string[1];
            ((IVsCfgProvider2)provider).GetCfgNames(1, configNames, null);
            ((IVsCfgProvider2)provider).GetPlatformNames(1, platformNames, null);
            IVsCfg config;
            ((IVsCfgProvider2)provider).GetCfgOfName(configNames[0], platformNames[0], out config);
            string displayName;
            config.get_DisplayName(out displayName);
            IVsProjectCfg opened;
            ((IVsProjectCfgProvider)provider).OpenProjectCfg(displayName, out opened);
            IVsBuildableProjectCfg buildable;
            ((IVsProjectCfg2)opened).get_BuildableProjectCfg(out buildable);
            BuildStatus status = new BuildStatus();
            uint cookie;
            buildable.AdviseBuildStatusCallback(status, out cookie);

            // A plain build, the rebuild flag and a clean map to the targets Build, Rebuild and
            // Clean in that order, and since the recorder fails Clean, the ends are 1, 1, 0.
            buildable.StartBuild(null, 0);
            buildable.StartBuild(null, VSConstants.VS_BUILDABLEPROJECTCFGOPTS_REBUILD);
            buildable.StartClean(null, 0);

            Assert.Equal("Debug|Any CPU", displayName);
            // Opening the configuration by its display name returns the same object as looking it
            // up by names.
            Assert.Same(config, opened);
            Assert.Equal(new[] { "Build", "Rebuild", "Clean" }, project.Targets);
            Assert.Equal(new[] { 1, 1, 0 }, status.Ends);
        }

        [Fact]
        public void InsertedBusinessProcessAndFlowCarryTheSubTypeTheBuildSelects()
        {
            using (ProjectFolder folder = new ProjectFolder())
            {
                iBProjectNode project = Load(folder);
                // Insert Business Process is offered on the node whose file (112) is the .edp and adds through the node it answers (111).
                object file, node;
                ((IVsHierarchy)project).GetProperty(VSConstants.VSITEMID_ROOT, (int)iBPropID.iBPropID_FileName, out file);
                ((IVsHierarchy)project).GetProperty(VSConstants.VSITEMID_ROOT, (int)iBPropID.iBPropID_NodeObject, out node);
                Assert.Equal(Path.Combine(folder.Path, "Orders.edp"), file);

                // The name Business Process - becomes Business_Process___, with the spaces and the
                // hyphen turned into underscores, as the folder and .bp names asserted below show.
                Insert((iBProjectNode)node, VSConstants.VSITEMID_ROOT, "BP.Zip/BP.vstemplate", "Business Process - ");
                // The flow is added below the new business process, found through its .bp file.
                Insert(project, Bp(project, "Business_Process___.bp"), "Flow.Zip/Flow.vstemplate", "Flow-XX");

                // Maps each Content Include of the saved .edp to its SubType text, or null where
                // there is none; a repeated Include would make ToDictionary throw.
                Dictionary<string, string> subTypes = XDocument.Load(project.FileName).Descendants().Where(e => e.Name.LocalName == "Content")
                    .ToDictionary(e => (string)e.Attribute("Include"), e => (string)e.Elements().FirstOrDefault(m => m.Name.LocalName == "SubType"));
                Assert.Equal("BP Node", subTypes[@"BP_Business_Process___\Business_Process___.bp"]);
                Assert.Null(subTypes[@"BP_Business_Process___\BPVariables.bpr"]);
                Assert.Equal("BP-Flow Node", subTypes[@"BP_Business_Process___\Flow-XX\Flow.flw"]);
                Assert.Null(subTypes[@"BP_Business_Process___\Flow-XX\Variables.flr"]);
            }
        }

        [Fact]
        public void AuditTrailModeOfTheProjectPropertiesIsTheStoredOne()
        {
            using (ProjectFolder folder = new ProjectFolder())
            {
                // The stored AuditTrail 1 reads back as FailedOnlyAudit, and setting NoAudit
                // stores 2, so enum names and stored numbers do not line up by position.
                folder.Write("Repositories/ProjectProperties.ibr", "<ProjectRepository><Project><SecurityInfo><Type>2</Type><AuditTrail>1</AuditTrail></SecurityInfo></Project></ProjectRepository>");
                iBProjectNodeProperties properties = (iBProjectNodeProperties)Load(folder).NodeProperties;

                Assert.Equal(iBProjectNodeProperties.AuditTrail.FailedOnlyAudit, properties.AuditTrailMode);
                properties.AuditTrailMode = iBProjectNodeProperties.AuditTrail.NoAudit;
                Assert.Equal(2, properties.ProjPropertyData.SecurityInfo.AuditTrail);
            }
        }

        [Fact]
        public void InsertedFlowsTakeTheNextFreeIdAndJoinTheProject()
        {
            using (ProjectFolder folder = new ProjectFolder())
            {
                iBProjectNode project = Load(folder);

                // Sales.bp already holds flow 7, so the two inserts get IDs 8 and 9; the second
                // asks for the same Flow-XX name and is put in folder Flow-XX1.
                Insert(project, Bp(project, "Sales.bp"), "Flow.Zip/Flow.vstemplate", "Flow-XX");
                Insert(project, Bp(project, "Sales.bp"), "Flow.Zip/Flow.vstemplate", "Flow-XX");

                string second = Path.Combine(folder.Path, "BP_Sales", "Flow-XX1", "Flow.flw");
                Assert.Equal(9, iBUtility.FromXml<FlowData>(second, true).Properties.ID);
                // IDs are expected as doubles (7.0), each with BPID 1, in the sequence 7, 8, 9.
                Assert.Equal(new object[] { 7.0, 1, 8.0, 1, 9.0, 1 }, project.Flows.SelectMany(f => new object[] { f.ID, f.BPID }));
                // Each new flow gets its own flow variables repository.
                Assert.NotSame(project.ProjectRepository[RepositoryType.FlowVariables, 8], project.ProjectRepository[RepositoryType.FlowVariables, 9]);
            }
        }
    }
}
