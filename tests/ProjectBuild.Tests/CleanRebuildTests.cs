using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ProjectBuild.Tests
{
    /// <summary>The Clean and Rebuild targets of iBolt.targets, run by xbuild on a copy of examples/EdpProject.</summary>
    public class CleanRebuildTests : IDisposable
    {
        static readonly string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../"));
        readonly string dir = Path.Combine(Path.GetTempPath(), "edp-" + Guid.NewGuid().ToString("N"));

        public CleanRebuildTests()
        {
            string example = Path.Combine(root, "examples", "EdpProject");
            foreach (string f in Directory.GetFiles(example, "*", SearchOption.AllDirectories))
            {
                string to = dir + f.Substring(example.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            // As in ProjectBuildTests: the shortcut folders under the copy, so no folder takes a '\' in its name.
            string ini = Path.Combine(dir, "server", "magic.ini");
            File.WriteAllText(ini, File.ReadAllText(ini).Replace("shortcuts\\", dir + "\\shortcuts\\"));
        }

        public void Dispose() { Directory.Delete(dir, true); }

        int XBuild(string targets)
        {
            var psi = new ProcessStartInfo("xbuild", "/nologo /t:" + targets + " /p:Root=" + root + " Orders.edp")
            { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        bool Exists(string path) => File.Exists(Path.Combine(dir, path)) || Directory.Exists(Path.Combine(dir, path));

        [Fact]
        public void CleanRemovesWhatBuildWroteAndRebuildWritesItAgain()
        {
            Assert.Equal(0, XBuild("Server;Build"));
            File.WriteAllText(Path.Combine(dir, "Orders.ibp"), "");
            string[] written = { "bin", "mappergenerate", "Orders.ibp", "DBMS.ini", "Reload_MGRB.txt", "Start.lnk" };
            Assert.All(written, f => Assert.True(Exists(f), f));

            Assert.Equal(0, XBuild("Clean"));
            Assert.All(written, f => Assert.False(Exists(f), f));
            Assert.True(Exists("ifs.ini"));

            Assert.Equal(0, XBuild("Rebuild"));
            Assert.True(Exists("bin/BP_Sales/FlowNewOrder/Flow.flw") && Exists("DBMS.ini"));
        }
    }
}
