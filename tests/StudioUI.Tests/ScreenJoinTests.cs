using System;
using System.IO;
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

            // A new project gets the same definitions from the project template.
            RepositoryData template = RepositoryData.CreateRepositoryData(Path.Combine(Root, "002_TorriMex", "Root", "ProjectTemplates",
                "Magic Projects", "1033", "Project.Zip", "Component.ibr"), iBUtility.GetRepositoryType(RepositoryType.Component).Type);
            Assert.Contains(template.BaseRepositoryList, i => i.ID == iBStepData.MapperDefinition);
        }
    }
}
