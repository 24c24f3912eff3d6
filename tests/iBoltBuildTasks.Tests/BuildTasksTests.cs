/*
 * Exercises the CopyFolder, RemoveRootDir and CreateIBPTask build tasks inside a temporary folder.
 * xUnit creates a new class instance for each test, so the constructor gives every test its own
 * empty folder and Dispose removes it afterwards. Each task is wired to a fake build engine that
 * records what the task logs. The tests then check both the files the task produced and the
 * messages or errors the engine captured.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using iBoltBuildTasks;
using Microsoft.Build.Framework;
using Xunit;

namespace iBoltBuildTasks.Tests
{
    class FakeBuildEngine : IBuildEngine
    {
        public List<string> Messages = new List<string>();
        public List<string> Errors = new List<string>();
        public void LogErrorEvent(BuildErrorEventArgs e) => Errors.Add(e.Message);
        public void LogWarningEvent(BuildWarningEventArgs e) => Messages.Add(e.Message);
        public void LogMessageEvent(BuildMessageEventArgs e) => Messages.Add(e.Message);
        public void LogCustomEvent(CustomBuildEventArgs e) => Messages.Add(e.Message);
        /// <summary>
        /// Always reports failure, so any nested project build a task attempted would fail.
        /// </summary>
        public bool BuildProjectFile(string projectFileName, string[] targetNames, IDictionary globalProperties, IDictionary targetOutputs) => false;
        public bool ContinueOnError => false;
        public int LineNumberOfTaskNode => 0;
        public int ColumnNumberOfTaskNode => 0;
        public string ProjectFileOfTaskNode => "test.proj";
    }

    public class BuildTasksTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in the folder name keeps repeated or parallel runs from sharing files.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "ibt-" + Guid.NewGuid().ToString("N"));
        readonly FakeBuildEngine engine = new FakeBuildEngine();

        public BuildTasksTests() { Directory.CreateDirectory(dir); }
        /// <summary>
        /// Deletes recursively so that anything a task wrote under the folder is removed as well.
        /// </summary>
        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void CopyFolder_CopiesTreeUnderProjectDir()
        {
            Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
            File.WriteAllText(Path.Combine(dir, "src", "sub", "a.txt"), "a");
            // The relative source and destination are taken against ProjectDir. The assertion
            // below shows that "src/sub/a.txt" ends up at "out/copy/sub/a.txt", with the missing
            // destination levels created.
            var task = new CopyFolder { BuildEngine = engine, ProjectDir = dir, SourceFolder = "src", DestinationFolder = "out/copy" };

            Assert.True(task.Execute());
            Assert.Equal("a", File.ReadAllText(Path.Combine(dir, "out", "copy", "sub", "a.txt")));
        }

        [Fact]
        public void CopyFolder_MissingSourceFailsWithError()
        {
            var task = new CopyFolder { BuildEngine = engine, ProjectDir = dir, SourceFolder = "none", DestinationFolder = "out" };

            Assert.False(task.Execute());
            // A missing source must produce exactly one logged error, not several.
            Assert.Single(engine.Errors);
        }

        [Fact]
        public void RemoveRootDir_DeletesFirstSegmentOfSlashPath()
        {
            Directory.CreateDirectory(Path.Combine(dir, "root", "sub"));
            // RemoveRootDir resolves its path against the process working directory, so the test
            // switches to the temporary folder. The finally block restores the original directory
            // even if Execute throws.
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                Assert.True(new RemoveRootDir { BuildEngine = engine, Dirctory = "root/sub" }.Execute());
            }
            finally { Environment.CurrentDirectory = cwd; }

            // With "root/sub" only the first segment, "root", is named, yet the whole "root" tree
            // is gone afterwards.
            Assert.False(Directory.Exists(Path.Combine(dir, "root")));
            Assert.Contains("Removing directory \"root\".", engine.Messages);
        }

        /// <summary>
        /// All paths sit under the temporary folder and only ServerPath varies. This lets one test
        /// point it at a folder holding the engine executable and another at a folder without it.
        /// </summary>
        CreateIBPTask NewIbpTask(string server) => new CreateIBPTask
        {
            BuildEngine = engine, ProjectName = "Orders", ProjectDir = Path.Combine(dir, "proj"), ProjectRTDir = Path.Combine(dir, "rt"),
            ProjectNameFullPath = Path.Combine(dir, "proj", "Orders.edp"), ServerPath = server
        };

        [Fact]
        public void CreateIBPTask_WritesIniAndRunsEngineOnIt()
        {
            string server = Path.Combine(dir, "server");
            Directory.CreateDirectory(server);
            // The unirte.exe shipped beside the test assembly is placed in the server folder,
            // where the task runs it from.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "unirte.exe"), Path.Combine(server, "unirte.exe"));
            var task = NewIbpTask(server);

            Assert.True(task.Execute(), string.Join("\n", engine.Errors));
            Assert.Equal(Path.Combine(server, "ib4BuildIBP.ini"), task.TempInI);
            Assert.Contains("[MAGIC_LOGICAL_NAMES]ib3IBpFileName=*" + Path.Combine(dir, "proj", "Orders.ibp"), File.ReadAllLines(task.TempInI));
            // The run leaves unirte.record in the server folder. Its first line names the .ecf
            // start application, and later lines list the logical names passed in, with the root
            // folder ending in a directory separator.
            string[] record = File.ReadAllLines(Path.Combine(server, "unirte.record"));
            Assert.Equal("StartApplication=" + Path.Combine(server, "UploadToIFE_DB.ecf"), record[0]);
            Assert.Contains("LogicalName ib3RootFolder=" + server + Path.DirectorySeparatorChar, record);
            Assert.Contains("LogicalName ib4EdpFullName=" + Path.Combine(dir, "proj", "Orders.edp"), record);
        }

        [Fact]
        public void CreateIBPTask_MissingEngineFails()
        {
            // The temporary folder contains no unirte.exe, so Execute returns false and logs at
            // least one error.
            Assert.False(NewIbpTask(dir).Execute());
            Assert.NotEmpty(engine.Errors);
        }
    }
}
