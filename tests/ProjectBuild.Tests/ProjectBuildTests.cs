/*
 * Integration tests for the build tasks. Each test instance copies examples/EdpProject into its
 * own temp folder and points the copy's magic.ini shortcut folders into it. It then runs the tasks
 * either directly, with a stub build engine that only records errors, or as xbuild targets against
 * the copy. Assertions check which files are written, removed or kept, and what they contain.
 * Dispose deletes the copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using BuildTasks;
using iBoltBuildTasks;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using TorriMex.iBolt.Build.ProjectPeripheral;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utility;
using Xunit;

namespace ProjectBuild.Tests
{
    /// <summary>
    /// Minimal IBuildEngine handed to tasks run in-process. Only error messages are kept, so a test
    /// can assert that nothing was logged as an error; warnings, messages and custom events are
    /// discarded, and BuildProjectFile always reports failure.
    /// </summary>
    class Engine : IBuildEngine
    {
        public List<string> Errors = new List<string>();
        public void LogErrorEvent(BuildErrorEventArgs e) => Errors.Add(e.Message);
        public void LogWarningEvent(BuildWarningEventArgs e) { }
        public void LogMessageEvent(BuildMessageEventArgs e) { }
        public void LogCustomEvent(CustomBuildEventArgs e) { }
        public bool BuildProjectFile(string f, string[] t, IDictionary g, IDictionary o) => false;
        public bool ContinueOnError => false;
        public int LineNumberOfTaskNode => 0;
        public int ColumnNumberOfTaskNode => 0;
        public string ProjectFileOfTaskNode => "Orders.edp";
    }

    /// <summary>The tasks run on a copy of examples/EdpProject (project and server folder).</summary>
    public class ProjectBuildTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for every test, so the GUID gives each test a
        /// separate project copy and tests cannot see each other's output.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "edp-" + Guid.NewGuid().ToString("N"));
        readonly string server;
        readonly Engine engine = new Engine();

        /// <summary>
        /// Five levels up from the test output folder; it must contain examples/EdpProject and is
        /// also passed to xbuild as the Root property.
        /// </summary>
        static readonly string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../"));

        public ProjectBuildTests()
        {
            string example = Path.Combine(root, "examples", "EdpProject");
            foreach (string f in Directory.GetFiles(example, "*", SearchOption.AllDirectories))
            {
                // The remainder of f after the example path begins with a separator, so appending
                // it to dir keeps the same sub-folder layout, e.g. …\server\magic.ini lands in
                // dir\server\magic.ini.
                string to = dir + f.Substring(example.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            server = Path.Combine(dir, "server");
            // The shortcut folders of the example's magic.ini are relative; here they go under the copy (see Orders.edp).
            File.WriteAllText(Path.Combine(server, "magic.ini"), File.ReadAllText(Path.Combine(server, "magic.ini"))
                .Replace("shortcuts\\", dir + "\\shortcuts\\"));
            // Pre-creates the per-project shortcut folder that the rewritten magic.ini points to;
            // CreatePeripherals_WritesServerFilesAndShortcuts expects the .lnk files there.
            Directory.CreateDirectory(Path.Combine(dir, "shortcuts", "Desktop", "projects", "Orders"));
        }

        public void Dispose() { Directory.Delete(dir, true); }

        string Read(params string[] path) => File.ReadAllText(Path.Combine(dir, Path.Combine(path)));

        /// <summary>
        /// Accepts both files and folders, because the lists checked with it mix outputs such as
        /// bin and Recovery with single files.
        /// </summary>
        bool Exists(string path) => File.Exists(Path.Combine(dir, path)) || Directory.Exists(Path.Combine(dir, path));

        // The targets of iBolt.targets run by xbuild on the copy.
        int XBuild(string targets)
        {
            // Targets are joined with ';' by the caller, e.g. "Server;Build". Output is read to
            // the end before WaitForExit so a full output pipe cannot stall the child. The exit
            // code is returned, and 0 means success.
            var psi = new ProcessStartInfo("xbuild", "/nologo /t:" + targets + " /p:Root=" + root + " Orders.edp")
            { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        [Fact]
        public void CleanRemovesWhatBuildWroteAndRebuildWritesItAgain()
        {
            Assert.Equal(0, XBuild("Server;Build"));
            // Orders.ibp is written by the test itself so that the following checks also cover
            // Clean removing it.
            File.WriteAllText(Path.Combine(dir, "Orders.ibp"), "");
            string[] written = { "bin", "mappergenerate", "Recovery", "Orders.ibp", "DBMS.ini", "Reload_MGRB.txt", "Start.lnk" };
            Assert.All(written, f => Assert.True(Exists(f), f));

            Assert.Equal(0, XBuild("Clean"));
            Assert.All(written, f => Assert.False(Exists(f), f));
            // Clean must leave ifs.ini in place even though it removes the other generated files.
            Assert.True(Exists("ifs.ini"));

            // Rebuild on the cleaned copy must produce the flow output and DBMS.ini again.
            Assert.Equal(0, XBuild("Rebuild"));
            Assert.True(Exists("bin/BP_Sales/FlowNewOrder/Flow.flw") && Exists("DBMS.ini"));
        }

        // Text of a .lnk: its StringData is UTF-16.
        static string Lnk(string path) => Encoding.Unicode.GetString(File.ReadAllBytes(path));

        [Fact]
        public void RunTimeConvertion_WritesConvertedProjectToOutput()
        {
            // Item paths as MSBuild gives them on this platform.
            string flow = Path.Combine("BP_Sales", "FlowNewOrder", "Flow.flw"), bp = Path.Combine("BP_Sales", "Sales.bp");
            // Items carry the SubType metadata the task expects: four repositories, a BP node, and
            // a flow linked to that BP through DependentUpon.
            var items = new List<ITaskItem>();
            foreach (string r in new[] { "ContextVariables", "GlobalVariables", "UDS", "Servers" })
                items.Add(new TaskItem(Path.Combine("Repositories", r + ".ibr"), new Hashtable { { "SubType", "Repository Item" } }));
            items.Add(new TaskItem(bp, new Hashtable { { "SubType", "BP Node" } }));
            items.Add(new TaskItem(flow, new Hashtable { { "SubType", "BP-Flow Node" }, { "DependentUpon", bp } }));
            new CopyFolder { BuildEngine = engine, ProjectDir = dir, SourceFolder = "Repositories", DestinationFolder = "bin/Repositories" }.Execute();
            new CopyFolder { BuildEngine = engine, ProjectDir = dir, SourceFolder = "BP_Sales", DestinationFolder = "bin/BP_Sales" }.Execute();
            // The copied Variables.flr is removed, so its presence at the end proves the task
            // wrote it.
            File.Delete(Path.Combine(dir, "bin", "BP_Sales", "FlowNewOrder", "Variables.flr"));
            // The server installation's parser functions and mapper studio (see Orders.edp's Server target).
            foreach (string f in new[] { "FunctionDescription.xml", "uniStudio.exe" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(server, f), true);
            // The converter's log is later read from server/temp/log, so this folder has to exist
            // first.
            Directory.CreateDirectory(Path.Combine(server, "temp"));
            string cwd = Environment.CurrentDirectory;
            // The task runs with the project copy as the working directory; the finally block
            // restores the previous one so later tests are unaffected.
            Environment.CurrentDirectory = dir;
            try
            {
                var task = new RunTimeConvertionTask { BuildEngine = engine, SourceFiles = items.ToArray(), ProjectPath = dir, OutputPath = "bin", ServerPath = server };
                Assert.True(task.Execute());
            }
            finally { Environment.CurrentDirectory = cwd; }

            Assert.Empty(engine.Errors);
            // The example's mapper generates complete: no builder recorded an error.
            string error = TorriMex.iBolt.Generate.MapperGenerate.Logic.General.lastError;
            Assert.True(error == "", error);
            Assert.Contains("C.OrderCount", Read("bin", "Repositories", "ContextVariables.ibr"));
            Assert.Contains("F.OrderID", Read("bin", "BP_Sales", "FlowNewOrder", "Variables.flr"));
            FlowData converted = iBUtility.FromXml<FlowData>(Path.Combine(dir, "bin", flow), true);
            // The first step's condition must be turned into its runtime form, which references
            // the context variable as C.OrderCount.
            Assert.Equal("C.OrderCount>0", converted.Steps[0].Properties.StepCondition.RuntimeExpression);
            Assert.Contains("map_1_1_2", Read("mappergenerate", "exp", "1_1_2.Exp"));
            Assert.Contains("1_1_2.Exp,OK", Read("server", "temp", "log"));
        }

        [Fact]
        public void CreatePeripherals_WritesServerFilesAndShortcuts()
        {
            // A DebugSRV.ini requesting DebugServer=Y; after the task runs, ifs.ini holds
            // DebugServer =N and this file is gone.
            File.WriteAllText(Path.Combine(dir, "DebugSRV.ini"), "[MAGIC_IBOLT]DebugServer=Y");
            var task = new CreatePeripheralsTask { BuildEngine = engine, ProjectName = "Orders", ProjectDir = dir, ProjectNameFullPath = Path.Combine(dir, "Orders.edp"), ServerPath = server };

            Assert.True(task.Execute());
            // Only the gateway for the example's database resource is listed, resolved under the
            // server folder.
            Assert.Equal("[MAGIC_GATEWAYS]MGDB20= " + Path.Combine(server, "Gateways\\mgmssql.dll"), Read("DBMS.ini").Trim());
            string ifs = Read("ifs.ini");
            Assert.Contains("[MAGIC_ENV]GeneralErrorLog =* %log%Orders_error.log", ifs);
            Assert.Contains("[MAGIC_SERVICES]IFS = localhost/3000,IFSOrders,,,", ifs);
            Assert.Contains("[MAGIC_IBOLT]DebugServer =N", ifs);
            // The reload list registers the IFSOrders service, started with the copy's ifs.ini.
            Assert.Contains("IFSOrders=iBoltServer.exe @" + Path.Combine(dir, "ifs.ini") + " ,,,,1", Read("Reload_MGRB.txt"));
            Assert.False(File.Exists(Path.Combine(dir, "DebugSRV.ini")));
            // A source folder without ifs.ini is reported as a failure, not thrown.
            Assert.False(new IfsIniFileGenerator().Create(Path.Combine(dir, "shortcuts"), dir, "Orders"));
            // Each of the four shortcuts must exist both in the project folder and in the shortcut
            // folder created by the constructor.
            foreach (string lnk in new[] { "Start", "Stop", "Restart", "WebMonitor" })
            {
                Assert.True(File.Exists(Path.Combine(dir, lnk + ".lnk")));
                Assert.True(File.Exists(Path.Combine(dir, "shortcuts", "Desktop", "projects", "Orders", lnk + ".lnk")));
            }
        }

        [Fact]
        public void CreatePeripherals_SkipsDbmsCodeWithoutGateway()
        {
            // A second Database resource with code 4 (MySql), for which the server has no gateway.
            string resources = Read("resources.xml");
            // The slice runs from the first resource definition up to, but not including, its
            // closing Resource_Element tag. It is inserted in front of the original with code 21
            // changed to 4, which gives two Database resources.
            int start = resources.IndexOf("<Main_Resource_Defintion>"), end = resources.IndexOf("</Resource_Element>");
            string definition = resources.Substring(start, end - start);
            File.WriteAllText(Path.Combine(dir, "resources.xml"), resources.Insert(start, definition.Replace(">21<", ">4<")));
            var task = new CreatePeripheralsTask { BuildEngine = engine, ProjectName = "Orders", ProjectDir = dir, ProjectNameFullPath = Path.Combine(dir, "Orders.edp"), ServerPath = server };

            Assert.True(task.Execute());
            // The task still succeeds, and DBMS.ini is unchanged: the code-4 resource adds no
            // gateway line.
            Assert.Equal("[MAGIC_GATEWAYS]MGDB20= " + Path.Combine(server, "Gateways\\mgmssql.dll"), Read("DBMS.ini").Trim());
        }

        [Fact]
        public void Shortcuts_EachCarriesItsOwnCommand()
        {
            string links = Path.Combine(dir, "links");
            // Host and port are passed explicitly; the Stop and Restart command lines must carry
            // them.
            Assert.True(new ShortcutsGenerator().Create(links, server, dir, "Orders", "host1", "3000",
                ShortcutType.Start | ShortcutType.Stop | ShortcutType.Restart | ShortcutType.WebMonitor));

            string project = Path.Combine(links, "Orders");
            Assert.Contains("/@\"" + Path.Combine(dir, "ifs.ini") + "\"", Lnk(Path.Combine(project, "Start.lnk")));
            Assert.Contains("-arguments=-AIFS,-N2,-N1 -HOST=host1 -PORT=3000", Lnk(Path.Combine(project, "Stop.lnk")));
            Assert.Contains("-arguments=-AIFS,-N2,-N1,-N1 -HOST=host1", Lnk(Path.Combine(project, "Restart.lnk")));
            string monitor = Lnk(Path.Combine(project, "WebMonitor.lnk"));
            Assert.Contains("/scripts/mgrqispi.dll/?AppName=IFSOrders&PrgName=Login", monitor);
            // The monitor link opens the login page only, with no shutdown program in its command.
            Assert.DoesNotContain("ShutDownServer", monitor);
        }

        [Fact]
        public void INIResolver_JoinsContinuedLinesDroppingOnlyTheFinalPlus()
        {
            string ini = Path.Combine(dir, "magic.ini");
            // "a+b+", "c+" and "d" form one continued value, and "Last=x+" is a trailing
            // continuation at the end of the file.
            File.WriteAllLines(ini, new[] { "[MAGIC_ENV]", "Path=a+b+", "c+", "d", "Last=x+" });

            INIResolver.Resolve(ini);

            // Each joined line loses only its final '+', so inner pluses survive: "a+b+" + "c+" +
            // "d" becomes "a+bcd", and "x+" becomes "x".
            Assert.Equal(new[] { "[MAGIC_ENV]", "Path=a+bcd", "Last=x" }, File.ReadAllLines(ini));
            // The resolver must not leave its temp.ini working file next to the resolved file.
            Assert.False(File.Exists(Path.Combine(dir, "temp.ini")));
        }
    }
}
