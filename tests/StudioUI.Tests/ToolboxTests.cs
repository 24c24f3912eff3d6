using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.NodeTypes.Mapper.Editor.ViewModel;
using TorriMex.iBolt.NodeTypes.Mapper.ToolBox;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.ToolBox;
using TorriMex.Common.Controls.MgTreeMapper.Models;
using Xunit;

namespace StudioUI.Tests
{
    public class ToolboxTests
    {
        /// <summary>
        /// The shell's toolbox as the studio fills it: the items (data object, text, tab) it holds.
        /// </summary>
        private class Toolbox : RealProxy
        {
            public readonly List<(OleDataObject Data, string Text, string Tab)> Items = new List<(OleDataObject, string, string)>();

            public Toolbox() : base(typeof(IVsToolbox))
            {
                // The shell registers the items' clipboard formats; Mono's WinForms would ask an X server.
                new System.Windows.Forms.DataFormats.Format(typeof(iBToolboxItemData).FullName, 0xC100);
                new System.Windows.Forms.DataFormats.Format(typeof(IBMapperToolBox).FullName, 0xC101);
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                OleDataObject data = call.Args[0] as OleDataObject;
                if (call.MethodName == "AddItem")
                    Items.Add((data, ((TBXITEMINFO[])call.Args[1])[0].bstrText, (string)call.Args[2]));
                else if (call.MethodName == "RemoveItem")
                    Items.RemoveAll(item => item.Data == data);
                return new ReturnMessage(0, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void EachComponentDefinitionOfTheProjectBecomesAFlowToolboxItem()
        {
            string project = Path.Combine(Path.GetTempPath(), "toolbox-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(project, "Repositories"));
            File.WriteAllText(Path.Combine(project, "Repositories", "Component.ibr"), "<IFCDefinitionRepository xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
                + "<IFCDefinition xsi:type=\"IFCDefinitionRepositoryItem\"><ID>5</ID><Name>Data Mapper</Name><StpTrg_Both>S</StpTrg_Both></IFCDefinition>"
                + "<IFCDefinition xsi:type=\"IFCDefinitionRepositoryItem\"><ID>11</ID><Name>HTTP</Name><StpTrg_Both>B</StpTrg_Both></IFCDefinition></IFCDefinitionRepository>");
            typeof(iBConstants).GetProperty("RepositoryFolder", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, "Repositories");
            iBFlowBaseItem[] flows;
            iBProjectNode node = new iBProjectNode() { ProjectRepository = RepositoryManagerFactory.Create(project, out flows) };
            Directory.Delete(project, true);
            Toolbox toolbox = new Toolbox();

            // Loading the project twice leaves one item per component.
            iBToolboxItemData.CreateComponentToolBox((IVsToolbox)toolbox.GetTransparentProxy(), node);
            iBToolboxItemData.CreateComponentToolBox((IVsToolbox)toolbox.GetTransparentProxy(), node);

            Assert.Equal(new[] { "Data Mapper", "HTTP" }, toolbox.Items.Select(item => item.Text));
            Assert.All(toolbox.Items, item => Assert.Equal("Components", item.Tab));
            // The flow pane offers only items of this format; its drop handlers add the step of Ifd.
            Assert.All(toolbox.Items, item => Assert.True(item.Data.GetDataPresent("TorriMex.iBolt.ToolBox.iBToolboxItemData")));
            Assert.Equal(new[] { 5.0, 11.0 }, toolbox.Items.Select(item => ((iBToolboxItemData)item.Data.GetData(typeof(iBToolboxItemData))).Ifd.ID));
        }

        [Fact]
        public void EachSchemaKindOfTheMapperToolboxIsAddedWhenDropped()
        {
            Toolbox toolbox = new Toolbox();
            MapperDefines.CreateMapperToolBOX((IVsToolbox)toolbox.GetTransparentProxy());
            Assert.Equal(new[] { "FlatFile", "Xsd", "DataBase", "ODS", "Template", "CallFlow", "Variable", "UDS" }, toolbox.Items.Select(item => item.Text));

            TorriMex.iBolt.MapperNS.Mapper mapper = new TorriMex.iBolt.MapperNS.Mapper("mapper_7.xml", new iBMapperData(new iBStepData(), new CommonDataProvider(), "Flow.flw", 1));
            IMgMapperManager manager = new MapperDataContext(mapper).mapperManager;
            foreach (var item in toolbox.Items)
            {
                // The mapper pane offers only items of this format. Dragging one hands its data over
                // serialized, which puts its schema in MapperDefines.schemaDragged for the drop.
                Assert.True(item.Data.GetDataPresent("TorriMex.iBolt.NodeTypes.Mapper.ToolBox.IBMapperToolBox"));
                IBMapperToolBox tool = (IBMapperToolBox)item.Data.GetData(typeof(IBMapperToolBox));
                new BinaryFormatter().Serialize(new MemoryStream(), tool);
                Assert.Equal(MgMapperActionResultType.None, manager.CanAddSchema(MgMapperTreeLocation.traget, null).Result);
                manager.AddSchema(MgMapperTreeLocation.traget, null, 0);
                Assert.IsType(tool.Ifd.GetType(), mapper.DestinationSchemas.Last());
            }
        }
    }
}
