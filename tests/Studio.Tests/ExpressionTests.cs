/*
 * Checks how ExpConverter.Convert2Development rewrites context and flow variable names in an
 * expression. Each test builds a project node over a ProjectFolder's repositories and a current
 * flow, then finds the converter by type name in the iBProjectNode assembly and invokes it through
 * reflection.
 */
using System;
using System.Reflection;
using iBoltParser;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.Repositories;
using Xunit;

namespace Studio.Tests
{
    public class ExpressionTests
    {
        private const string Tag = "<#!%@$>";

        /// <summary>
        /// ExpConverter.Convert2Development on a project as the build tasks hold it: a project node
        /// with its repositories and the current flow.
        /// </summary>
        private static string ToDevelopment(string expression)
        {
            using (ProjectFolder project = new ProjectFolder())
            {
                iBFlowBaseItem[] flows;
                iBProjectNode node = new iBProjectNode();
                // The flows output is not used; only the repository manager feeds the provider.
                node.ProjectRepository = RepositoryManagerFactory.Create(project.Path, out flows);
                FlowData flow = new FlowData();
                // The provider carries this flow, with ID 7, alongside the project node.
                flow.Properties.ID = 7;
                Parser parser = new Parser(AppDomain.CurrentDomain.BaseDirectory);
                Type converterType = typeof(iBProjectNode).Assembly.GetType("TorriMex.iBolt.Converters.ExpConverter");
                object converter = Activator.CreateInstance(converterType, parser);
                return (string)converterType.GetMethod("Convert2Development")
                    .Invoke(converter, new object[] { expression, new CommonDataProvider(node, flow, null), true });
            }
        }

        [Fact]
        public void VariablesAreReplacedByTheirRepositoryIdentity()
        {
            string converted = ToDevelopment("C.OrderCount+1");

            // For C.OrderCount+1 the variable becomes a Tag-delimited section holding its quoted
            // repository GUID, while the +1 after it is left unchanged.
            Assert.StartsWith(Tag, converted);
            Assert.Contains("'00000001-0000-0000-0000-000000000000'", converted);
            Assert.EndsWith(Tag + "+1", converted);
        }

        [Fact]
        public void UnknownAndFlowVariablesAreResolvedAgainstTheirRepository()
        {
            // An unknown name is not an error: its text comes back marked as not found.
            Assert.Contains("C.Missing not found}", ToDevelopment("C.Missing"));
            Assert.Contains("'00000003-0000-0000-0000-000000000000'", ToDevelopment("F.OrderID"));
        }
    }
}
