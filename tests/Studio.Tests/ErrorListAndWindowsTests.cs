/*
 * Tests the studio's flow error list, build logger, Resources window tree and the settings grids
 * of the Resources and Services windows, all without a running shell. Objects whose constructors
 * need the shell are made with FormatterServices.GetUninitializedObject, and only the private
 * fields and handlers a test needs are set or invoked through reflection. The settings-grid tests
 * load the example project's resources.xml through ExampleSettings and point the window at a
 * temporary file. They then change one value and read that file back to see what the window saved,
 * deleting it in finally. Project-backed tests use ProjectFolder, whose folder is deleted when
 * each using block ends.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Build.Framework;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.RcToolWindow;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.ServToolWindow;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.test;
using Xunit;

namespace Studio.Tests
{
    public class ErrorListAndWindowsTests
    {
        [Fact]
        public void FlowErrorsRepositoryIsLoadedForItsFlow()
        {
            using (ProjectFolder project = new ProjectFolder())
            {
                // Writes an error repository into the folder of the flow that ProjectFolder gives
                // ID 7; the xsi:type attribute names the item class to create for the Error
                // element.
                project.Write("BP_Sales/FlowNewOrder/Errors.flr", "<FlowErrors xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
                    + "<Error xsi:type=\"ErrorRepositoryItem\"><ID>1</ID><Name>OrderRejected</Name></Error></FlowErrors>");
                iBFlowBaseItem[] flows;
                // Create reads the project folder, so it must run after Errors.flr is written; the
                // flows it returns are not needed here.
                iBProjectNode node = new iBProjectNode { ProjectRepository = RepositoryManagerFactory.Create(project.Path, out flows) };
                FlowData flow = new FlowData();
                // ID 7 matches the Flow.flw that ProjectFolder writes, which is what ties this
                // FlowData to the Errors.flr just written.
                flow.Properties.ID = 7;

                // What Flow > Errors' editor pane lists (ListDataProvider.GetViewControl reads the same data).
                ListDataProvider errors = new ListDataProvider(new CommonDataProvider(node, flow, null)) { RepositoryType = RepositoryType.FlowErrors };

                // Assert.Single fails on zero or several items, so this proves exactly the one
                // error in the file is listed.
                Assert.Equal("OrderRejected", Assert.Single(errors.GetList()).Name);
            }
        }

        [Fact]
        public void PlainBuildErrorAndStudioWarningBecomeTasksThatNavigateSafely()
        {
            // The logger is reached by its full type name in the assembly holding iBErrorTask, and
            // the field and handler used below are non-public members reached through reflection.
            Type loggerType = typeof(iBErrorTask).Assembly.GetType("TorriMex.iBolt.test.iBBuildLogger");
            // The logger's constructor needs the shell (its site, the error list window); its queue does not.
            object logger = FormatterServices.GetUninitializedObject(loggerType);
            ConcurrentQueue<Func<ErrorTask>> queue = new ConcurrentQueue<Func<ErrorTask>>();
            // An uninitialized logger has a null taskQueue, so a queue is set in; the handler
            // enqueues factories rather than tasks, and the test runs each factory itself to build
            // the task.
            loggerType.GetField("taskQueue", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(logger, queue);
            // ErrorHandler takes a sender and event args; both the MSBuild error and the studio's
            // own warning args below go through this same handler.
            MethodInfo errorRaised = loggerType.GetMethod("ErrorHandler", BindingFlags.Instance | BindingFlags.NonPublic);

            errorRaised.Invoke(logger, new object[] { null, new BuildErrorEventArgs(null, "MSB4057", "Orders.edp", 3, 1, 0, 0, "The target \"Clean\" does not exist.", null, "MSBuild") });
            // The studio warning also goes through ErrorHandler and should come out as a Warning
            // task whose FlowName is its fourth argument, NewOrder.
            errorRaised.Invoke(logger, new object[] { null, new iBBuildWarningEventArgs("1", "Flow", "Sales", "NewOrder", "Step1", "Step has no condition") });

            Func<ErrorTask> next;
            // Tasks are dequeued in the order the events were raised: the error first, then the
            // warning.
            Assert.True(queue.TryDequeue(out next));
            iBErrorTask error = (iBErrorTask)next();
            // Comparing object arrays checks several fields in one assert; xUnit compares them
            // element by element, so enum and string types must match too.
            Assert.Equal(new object[] { "The target \"Clean\" does not exist.", "Orders.edp", TaskErrorCategory.Error, NavigationLocation.None },
                new object[] { error.Text, error.Document, error.ErrorCategory, error.NavigationArgs.NaviLocation });
            Assert.True(queue.TryDequeue(out next));
            iBErrorTask warning = (iBErrorTask)next();
            Assert.Equal(new object[] { "NewOrder", TaskErrorCategory.Warning, NavigationLocation.None },
                new object[] { warning.FlowName, warning.ErrorCategory, warning.NavigationArgs.NaviLocation });
        }

        [Fact]
        public void SettingsWindowDeleteRemovesOnlyTheSelectedResource()
        {
            // Builds root, then a Database category, then an OrdersDB instance; each node is
            // linked through its parent argument, and the instance is reached later only through
            // FirstChild.
            ResourceNode root = new ResourceNode("Resources", null, CommonTypes.RcNodeType.Root);
            ResourceNode database = new ResourceNode("Database", root, CommonTypes.RcNodeType.Category);
            new ResourceNode("OrdersDB", database, CommonTypes.RcNodeType.Instance);
            VisualTreeManager manager = new VisualTreeManager(root, "resources.xml", null);
            string deleted = null;
            // The event args are read by reflection for ParentName and NodeName, so the handler
            // records "parent/node" of what was deleted and leaves null if nothing fires.
            manager.OnNodeDelete += (sender, e) => deleted = e.GetType().GetProperty("ParentName").GetValue(e) + "/" + e.GetType().GetProperty("NodeName").GetValue(e);
            // The Resources window's hierarchy (ResourceToolWindow.Init), as the shell reaches its nodes.
            IVsUIHierarchy hierarchy = (IVsUIHierarchy)Activator.CreateInstance(typeof(VisualTreeManager).Assembly.GetType("TorriMex.iBolt.RcToolWindow.iBVsHierarchy"), null, root, manager);
            object category, instance;
            // FirstChild comes back as a boxed int; the (uint)(int) cast turns it into the item ID
            // that the next GetProperty and ExecCommand take.
            hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_FirstChild, out category);
            hierarchy.GetProperty((uint)(int)category, (int)__VSHPROPID.VSHPROPID_FirstChild, out instance);
            // ExecCommand takes the command group by ref, so the GUID is copied into a local.
            Guid commands = iBGuids.guidiBoltPackageCmdSet;

            // The toolbar Delete (0x1062) on a category, then on a resource.
            Assert.Equal(VSConstants.S_OK, hierarchy.ExecCommand((uint)(int)category, ref commands, cmdidDelRc, 0, IntPtr.Zero, IntPtr.Zero));
            // Delete on a category still returns S_OK but must not raise OnNodeDelete.
            Assert.Null(deleted);
            hierarchy.ExecCommand((uint)(int)instance, ref commands, cmdidDelRc, 0, IntPtr.Zero, IntPtr.Zero);
            // Only the instance delete fires, reporting its parent category and its own name.
            Assert.Equal("Database/OrdersDB", deleted);
        }

        // The example project's settings file, as the Resources and Services windows load it.
        static iBResourceSettings ExampleSettings()
        {
            // The relative path climbs five folders from the test binary's folder to reach the
            // examples folder; every settings object in this file is given init() after loading
            // and before use.
            iBResourceSettings settings = iBUtility.FromXml<iBResourceSettings>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/EdpProject/resources.xml"), false);
            settings.init();
            return settings;
        }

        [Fact]
        public void SettingsWindowRenameOfTheDefaultResourceKeepsItTheDefault()
        {
            // The window saves into this temporary file, so the example's resources.xml is never
            // written; finally deletes it even when an assert fails.
            string file = Path.GetTempFileName();
            try
            {
                iBResourceSettings settings = ExampleSettings();
                // The Resources window's grid (ResourceToolWindow): the shown instance reports its new name to the window.
                ResourceToolWindow window = (ResourceToolWindow)FormatterServices.GetUninitializedObject(typeof(ResourceToolWindow));
                // Only the settings data and the private save path are set on the window, and the
                // handler bound below works with these.
                window.ResourcesSettingsData = settings;
                typeof(ResourceToolWindow).GetField("resourceXMLFilePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, file);
                // A grid row for resource type 1 (Database) and its instance 1, OrdersDB, whose
                // default-resource entry the rename is expected to carry along.
                CustomPropertyCollection instance = new CustomPropertyCollection("1", "Database", "1", "OrdersDB", "", "");
                // Binds the window's private handler to the row's PropertyChanged, as the window
                // itself would when it shows the instance.
                instance.PropertyChanged += (PropertyChangedEventHandlerExt)Delegate.CreateDelegate(typeof(PropertyChangedEventHandlerExt), window,
                    typeof(ResourceToolWindow).GetMethod("CustomPropertyCollection_PropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic));

                // Setting the name raises PropertyChanged; the asserts read the file right after,
                // so the save must have happened within this call.
                instance.Resource_Type_Name = "SalesDB";

                // Reading the saved file, not the in-memory settings, proves the rename was
                // written and that DefaultResource followed it to SalesDB.
                Assert.Equal("SalesDB", iBUtility.FromXml<iBResourceSettings>(file, false).GetResourceByID("1").DefaultResource);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ServicesWindowStoresTheFirstValueOfADefinedProperty()
        {
            string file = Path.GetTempFileName();
            try
            {
                iBResourceSettings settings = ExampleSettings();
                ServicesToolWindow window = (ServicesToolWindow)FormatterServices.GetUninitializedObject(typeof(ServicesToolWindow));
                window.ServicesSettingsData = settings;
                typeof(ServicesToolWindow).GetField("servicesXMLFilePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, file);
                // The Services window's grid row of a defined property that the entry has no value for.
                CustomPropertyCollection entry = new CustomPropertyCollection("1", "Database", "1", "OrdersDB", "", "");
                // A defined property (ID 2, Timeout, type A) that the OrdersDB entry has no value
                // for; CreatePropertyNew returns the grid property for it.
                iBCustomProperty timeout = window.CreatePropertyNew(null, new RS_Property_Definition() { ID = "2", Name = "Timeout", Type = "A" }, entry);

                // Setting the first value is expected to add the property to the entry and save
                // the temporary file.
                timeout.Value = "30";
                // A property that takes logical names lists those of the package's Magic.ini (the root two
                // levels above the assembly, as iBProjectPackage.Initialize sets it).
                typeof(iBConstants).GetProperty("iBoltMagicINI", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../Magic.ini"));
                // The ini path is set before this call because the property's drop-down list is
                // built here, and that list must contain HostName.
                iBCustomProperty host = window.CreatePropertyNew(null, new RS_Property_Definition() { ID = "3", Name = "Host", Type = "A", LogicalNameSupport = "1" }, entry);

                // The value is looked up in the saved file under resource 1, instance "1", by
                // property name.
                Assert.Equal("30", iBUtility.FromXml<iBResourceSettings>(file, false).GetResourceByID("1")["1"].GetPropertyValueByName("Timeout"));
                // Datasource is typed as object and is cast to the list of items the drop-down
                // shows.
                Assert.Contains("HostName", ((IEnumerable<CustomListItem>)host.Datasource).Select(item => item.Text));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void NewProjectSettingsFilesLoadEmpty()
        {
            // A new project's settings files (project template), as the Resources and Services windows read them.
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../ProjectTemplates/Magic Projects/1033/Project.Zip");
            // Both settings files are read as the same type and must have zero ResourceElements
            // after init.
            foreach (string file in new[] { "resources.xml", "services.xml" })
            {
                iBResourceSettings settings = iBUtility.FromXml<iBResourceSettings>(Path.Combine(template, file), false);
                settings.init();
                Assert.Empty(settings.ResourceElements);
            }
        }

        [Fact]
        public void MergedResourcesTakeIdsNotYetInUse()
        {
            // Load > Merge (LoadResources.MergeResources): a definition added to a resource the project has,
            // then a resource the project lacks, copied whole with its definitions renumbered.
            ResourceElement existing = new ResourceElement { ResourceDefinitionList = new ObservableCollection<iBResourceMainDef> { new iBResourceMainDef { Resource_Type_ID = "3" }, new iBResourceMainDef { Resource_Type_ID = "1" } } };
            iBResourceMainDef added = new iBResourceMainDef { Resource_Type_ID = "1" };
            // GetLastID is read before the new definition is added: with IDs 3 and 1 present it
            // gives 4, one above the highest, where count plus one would give 3 and clash.
            added.Resource_Type_ID = existing.GetLastID().ToString();
            existing.ResourceDefinitionList.Add(added);
            ResourceElement copied = new ResourceElement { ResourceDefinitionList = new ObservableCollection<iBResourceMainDef> { new iBResourceMainDef { Resource_Type_ID = "1" }, new iBResourceMainDef { Resource_Type_ID = "2" } } };
            // Each copied definition takes GetLastID of the list it already sits in, so IDs stay
            // distinct while reassigned one by one; the assert checks distinctness, not exact
            // values.
            foreach (iBResourceMainDef mainDef in copied.ResourceDefinitionList)
            {
                mainDef.Resource_Type_ID = copied.GetLastID().ToString();
            }

            // The new 4 is appended after 3 and 1, not sorted in.
            Assert.Equal(new[] { "3", "1", "4" }, existing.ResourceDefinitionList.Select(d => d.Resource_Type_ID));
            Assert.Equal(2, copied.ResourceDefinitionList.Select(d => d.Resource_Type_ID).Distinct().Count());
        }

        /// <summary>
        /// Passed to ExecCommand together with guidiBoltPackageCmdSet; the pair identifies the
        /// command to the hierarchy.
        /// </summary>
        private const int cmdidDelRc = 0x1062;
    }
}
