using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.VisualStudio;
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
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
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

        /// <summary>
        /// The shell's services as the project factory is sited with them: the toolbox.
        /// </summary>
        private class Shell : IOleServiceProvider
        {
            public readonly Toolbox Toolbox = new Toolbox();

            public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
            {
                ppvObject = guidService == typeof(SVsToolbox).GUID ? Marshal.GetIUnknownForObject(Toolbox.GetTransparentProxy()) : IntPtr.Zero;
                return ppvObject == IntPtr.Zero ? VSConstants.E_NOINTERFACE : VSConstants.S_OK;
            }
        }

        // The package's own holder of its services and of the dragged item (internal iBGlobalFactory).
        private static object Global(string method, params object[] args)
        {
            return typeof(iBProjectNode).Assembly.GetType("TorriMex.iBolt.Utility.iBGlobalFactory").GetMethod(method).Invoke(null, args);
        }

        [Fact]
        public void EachComponentDefinitionOfTheProjectBecomesAFlowToolboxItem()
        {
            string project = Path.Combine(Path.GetTempPath(), "toolbox-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(project, "Repositories"));
            File.WriteAllText(Path.Combine(project, "Orders.edp"), "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\" />");
            File.WriteAllText(Path.Combine(project, "Repositories", "Component.ibr"), "<IFCDefinitionRepository xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
                + "<IFCDefinition xsi:type=\"IFCDefinitionRepositoryItem\"><ID>5</ID><Name>Data Mapper</Name><StpTrg_Both>S</StpTrg_Both></IFCDefinition>"
                + "<IFCDefinition xsi:type=\"IFCDefinitionRepositoryItem\"><ID>11</ID><Name>HTTP</Name><StpTrg_Both>B</StpTrg_Both></IFCDefinition></IFCDefinitionRepository>");
            // The package's start, on the shell's UI thread: the server root's paths and the project factory sited
            // with the shell's services.
            typeof(ThreadHelper).GetMethod("SetUIThread", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            iBConstants.SetWorkingDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Shell shell = new Shell();
            iBProjectFactory factory = (iBProjectFactory)FormatterServices.GetUninitializedObject(typeof(iBProjectFactory));
            factory.SetSite(shell);
            Global("setProjService", factory);
            iBProjectPackage package = (iBProjectPackage)FormatterServices.GetUninitializedObject(typeof(iBProjectPackage));

            // Loading the project, then reloading it, leaves one item per component.
            Guid iid = Guid.Empty;
            int canceled;
            iBProjectNode node = new iBProjectNode(package);
            node.Load(Path.Combine(project, "Orders.edp"), null, null, 0, ref iid, out canceled);
            node.Load(Path.Combine(project, "Orders.edp"), null, null, 0, ref iid, out canceled);
            Directory.Delete(project, true);

            List<(OleDataObject Data, string Text, string Tab)> items = shell.Toolbox.Items;
            Assert.Equal(new[] { "Data Mapper", "HTTP" }, items.Select(item => item.Text));
            Assert.All(items, item => Assert.Equal("Components", item.Tab));
            foreach (var item in items)
            {
                // The flow pane offers only items of this format. Dragging one hands its data over serialized,
                // which hands the item to the flow editor's drop handlers (getToolBoxItem), which add the step of Ifd.
                Assert.True(item.Data.GetDataPresent("TorriMex.iBolt.ToolBox.iBToolboxItemData"));
                new BinaryFormatter().Serialize(new MemoryStream(), item.Data.GetData(typeof(iBToolboxItemData)));
                Assert.Equal(item.Text, ((iBToolboxItemData)Global("getToolBoxItem")).Ifd.Name);
            }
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
