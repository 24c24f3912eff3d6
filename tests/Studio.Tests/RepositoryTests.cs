/*
 * Builds a minimal project on disk in a fresh temporary folder and checks how
 * RepositoryManagerFactory loads it and how repositories number new items. ProjectFolder writes
 * the repository files, one BP with flow 7, and their variable files, and it sets the static
 * RepositoryFolder so the factory finds the Repositories folder. Tests may add files with Write
 * before calling Create, which returns the manager and passes the flows found out as an array.
 * Disposing the folder deletes it.
 */
using System;
using System.IO;
using System.Reflection;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.Repositories;
using Xunit;

namespace Studio.Tests
{
    /// <summary>
    /// A small project on disk: one context variable, one BP with one flow (ID 7) and its variable.
    /// </summary>
    public sealed class ProjectFolder : IDisposable
    {
        /// <summary>
        /// Each instance gets its own folder under the temp path, named by a GUID in N form (32 hex
        /// digits, no dashes), so instances never share files; System.IO.Path is spelled out
        /// because this field is itself named Path.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "studio-" + Guid.NewGuid().ToString("N"));

        public ProjectFolder()
        {
            // Paths are relative to Path, and Write creates any missing subfolders.
            Write("Repositories/Encoding.ibr", "<EncodingRepository />");
            // Context variable C.OrderCount, Numeric, with ID 1, which
            // ProjectRepositoriesLoadFromTheirFiles reads back by that ID.
            Write("Repositories/ContextVariables.ibr", Variables("ContextVarRepository", "C.OrderCount", "Numeric", 1));
            Write("BP_Sales/Sales.bp", "<BP><ID>1</ID><Name>Sales</Name></BP>");
            Write("BP_Sales/BPVariables.bpr", "<BpVariableRepository />");
            // Flow ID 7 is the key tests use to index this flow's FlowVariables and the ID they
            // give FlowData.
            Write("BP_Sales/FlowNewOrder/Flow.flw", "<Flow><Properties><ID>7</ID><Name>NewOrder</Name></Properties><Steps /><Triggers /><DrawProperties /></Flow>");
            // F.OrderID with ID 3 is the flow's only variable, and NewItemTakesTheNextIdAndNumber
            // relies on that.
            Write("BP_Sales/FlowNewOrder/Variables.flr", Variables("FlowVariables", "F.OrderID", "Alpha", 3));
            // The repository folder is "Repositories\" on Windows; this folder's name without the separator.
            typeof(iBConstants).GetProperty("RepositoryFolder", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, "Repositories");
        }

        /// <summary>
        /// Returns a repository XML with one VariableRepositoryItem holding the GUID, ID, order 1,
        /// name, type and picture; for id 3 the GUID text is 00000003-0000-0000-0000-000000000000,
        /// so only a one-digit id fills the GUID's first group exactly.
        /// </summary>
        private static string Variables(string root, string name, string type, int id)
        {
            return "<" + root + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Variable xsi:type=\"VariableRepositoryItem\">"
                + "<GUID>0000000" + id + "-0000-0000-0000-000000000000</GUID><ID>" + id + "</ID><Order>1</Order><Name>" + name + "</Name>"
                + "<Type><Type>" + type + "</Type><Picture>9</Picture></Type></Variable></" + root + ">";
        }

        /// <summary>
        /// The relative path may use / separators; GetDirectoryName gives the folder to create, and
        /// an existing file is overwritten.
        /// </summary>
        public void Write(string file, string xml)
        {
            string full = System.IO.Path.Combine(Path, file);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(full));
            File.WriteAllText(full, xml);
        }

        public void Dispose()
        {
            // Recursive delete removes the whole folder, including files tests added with Write.
            Directory.Delete(Path, true);
        }
    }

    public class RepositoryTests
    {
        [Fact]
        public void ProjectRepositoriesLoadFromTheirFiles()
        {
            using (ProjectFolder project = new ProjectFolder())
            {
                iBFlowBaseItem[] flows;
                RepositoryManager repositories = RepositoryManagerFactory.Create(project.Path, out flows);

                // Assert.Single returns the one flow Create found from the Flow.flw files.
                iBFlowBaseItem flow = Assert.Single(flows);
                // ID is compared as the double 7.0 and BPID as the int 1, since object arrays
                // compare by Equals and the boxed types must match.
                Assert.Equal(new object[] { 7.0, "NewOrder", 1 }, new object[] { flow.ID, flow.Name, flow.BPID });
                // GetItem looks an item up by repository type and item ID.
                VariableRepositoryItem context = (VariableRepositoryItem)repositories.GetItem(RepositoryType.ContextVariable, 1);
                Assert.Equal("C.OrderCount", context.Name);
                Assert.Equal(MagicType.Numeric, context.DataType.MagicType);
                // The two-key indexer takes the repository type and the flow ID; its items are in
                // BaseRepositoryList.
                Assert.Equal("F.OrderID", repositories[RepositoryType.FlowVariables, 7].BaseRepositoryList[0].Name);
                // The string indexer with BP ID "1" gives that BP's variables repository.
                Assert.IsType<BPVariablesRepositoryData>(repositories["1"]);
                Assert.IsType<EncodingRespositoryData>(repositories[RepositoryType.Encoding]);
            }
        }

        [Fact]
        public void NewItemTakesTheNextIdAndNumber()
        {
            using (ProjectFolder project = new ProjectFolder())
            {
                iBFlowBaseItem[] flows;
                RepositoryData data = RepositoryManagerFactory.Create(project.Path, out flows)[RepositoryType.FlowVariables, 7];
                // Renaming the only item to the default name plus 4 sets the numbering: the added
                // item should take ID 4 (highest 3 plus one), order 2 (after one item) and default
                // name plus 5, since suffix 4 is taken.
                data.BaseRepositoryList[0].Name = data.DefaultItemName + "4";

                data.AddNewItem();

                RepositoryBaseItem added = data.BaseRepositoryList[1];
                Assert.Equal(4.0, added.ID);
                Assert.Equal(2, added.Order);
                Assert.Equal(data.DefaultItemName + "5", added.Name);
                // Flow variables' default name carries the F. prefix.
                Assert.StartsWith("F.", added.Name);
            }
        }

        [Fact]
        public void NewStructureFieldTakesTheNextIdWhenNoFieldHasTheDefaultName()
        {
            // The UDS editor's Add field (iBUDSEditor) on a structure whose one field was renamed.
            UDSRepositoryItem uds = new UDSRepositoryItem() { UDSFieldList = new System.Collections.Generic.List<UDSRepositoryField>() { new UDSRepositoryField() { Name = "Code", ID = 4, Order = 2 } } };
            // One field named Code with ID 4 and order 2: the new field takes ID 5 and order 3,
            // one above each, and Field1 since no field holds a default name.
            UDSRepositoryField added = new UDSRespositoryData().CreateDefaultField(uds);

            Assert.Equal(new object[] { "Field1", 5, 3 }, new object[] { added.Name, added.ID, added.Order });
            // The new field also gets a type object.
            Assert.NotNull(added.iBUDSType);
        }

        [Fact]
        public void NewComponentIsOneTheComponentEditorLists()
        {
            using (ProjectFolder project = new ProjectFolder())
            {
                // An existing component with ID 11, below the 100 that the editor's list starts
                // above.
                project.Write("Repositories/Component.ibr", "<IFCDefinitionRepository xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
                    + "<IFCDefinition xsi:type=\"IFCDefinitionRepositoryItem\"><ID>11</ID><Order>1</Order><Name>Data Mapper</Name></IFCDefinition></IFCDefinitionRepository>");
                iBFlowBaseItem[] flows;
                RepositoryData components = RepositoryManagerFactory.Create(project.Path, out flows)[RepositoryType.Component];

                // The Component editor's Add (iBComponentEditor.AddBtn_Click); the editor lists IDs above 100 only.
                RepositoryBaseItem added = components.CreateNewItem();

                Assert.IsType<IFCDefinitionRepositoryItem>(added);
                // The message shows the ID on failure.
                Assert.True(added.ID > 100, added.ID.ToString());
            }
        }

        [Fact]
        public void ProjectWithoutItsBPFileIsRejected()
        {
            using (ProjectFolder project = new ProjectFolder())
            {
                // With Sales.bp removed while its flow folder remains, Create throws
                // IndexOutOfRangeException; a folder that does not exist gives ArgumentException
                // instead.
                File.Delete(System.IO.Path.Combine(project.Path, "BP_Sales/Sales.bp"));
                iBFlowBaseItem[] flows;
                Assert.Throws<IndexOutOfRangeException>(() => RepositoryManagerFactory.Create(project.Path, out flows));
                Assert.Throws<ArgumentException>(() => RepositoryManagerFactory.Create(System.IO.Path.Combine(project.Path, "none"), out flows));
            }
        }
    }
}
