using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Utility;
using Xunit;

namespace StudioUI.Tests
{
    public class ScreenJoinTests
    {
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        [Fact]
        public void OpeningTheExampleFlowFindsEachStepsComponent()
        {
            // The project node loads the repositories of the project folder (iBProjectNode.Reload); opening a
            // flow loads each step's component definition by its IFCDefinition (iBStep.LoadProp).
            iBConstants.SetWorkingDirectory(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string project = Path.Combine(Root, "examples", "EdpProject");
            iBFlowBaseItem[] flows;
            iBProjectNode node = new iBProjectNode() { ProjectRepository = RepositoryManagerFactory.Create(project, out flows) };
            FlowData flow = iBUtility.FromXml<FlowData>(Path.Combine(project, "BP_Sales", "FlowNewOrder", "Flow.flw"), true);
            ComponentListDataProvider components = new ComponentListDataProvider() { dataProvider = new CommonDataProvider(node, flow, null) };

            foreach (iBStepData step in flow.Steps)
            {
                IFCDefinitionRepositoryItem item = (IFCDefinitionRepositoryItem)components.GetItem(step.Properties.IFCDefinition);
                Assert.NotNull(item.ConfigInfo);
                Assert.NotNull(item.NameSpace);
            }

            // A new project gets its definitions from the project template: the component factory finds the classes
            // each names (iBComponentFactory.FindType). Mono has no WPF: a class found there whose base is a WPF
            // control fails to load.
            RepositoryData template = RepositoryData.CreateRepositoryData(Path.Combine(Root, "002_TorriMex", "Root", "ProjectTemplates",
                "Magic Projects", "1033", "Project.Zip", "Component.ibr"), iBUtility.GetRepositoryType(RepositoryType.Component).Type);
            MethodInfo findType = typeof(iBComponentFactory).GetMethod("FindType", BindingFlags.NonPublic | BindingFlags.Static);
            foreach (IFCDefinitionRepositoryItem definition in template.BaseRepositoryList)
            {
                foreach (string typeName in new[] { definition.NameSpace, definition.DataNameSpace, definition.TriggerDataNameSpace }.Where(name => name != null))
                {
                    Exception failure = Record.Exception(() => Assert.NotNull(findType.Invoke(null, new object[] { typeName })));
                    Assert.True(failure == null || failure.InnerException is TypeLoadException && failure.InnerException.Message.Contains("PresentationFramework"), typeName + ": " + failure);
                }
            }
        }
    }
}
