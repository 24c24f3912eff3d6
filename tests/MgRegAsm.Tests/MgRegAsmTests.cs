using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace MgRegAsm.Tests
{
    public class MgRegAsmTests
    {
        static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory; // not Assembly.Location: xunit shadow-copies

        // Runs MgRegAsm.exe under Mono with an emulated registry (MONO_REGISTRY_PATH); with a key, its InstallRoot
        // points at a folder holding the RegAsm stand-in as v4.0.30319/RegAsm.exe. Returns the exit code and output (stdout, then stderr).
        static (int, string) Run(string tmp, bool withKey, params string[] args)
        {
            // The folder path mirrors the LocalMachine\software\microsoft\.netframework key;
            // values.xml inside it holds that key's values, and the folder is made even when no
            // value is written.
            string key = Path.Combine(tmp, "registry", "LocalMachine", "software", "microsoft", ".netframework");
            Directory.CreateDirectory(key);
            if (withKey)
            {
                Directory.CreateDirectory(Path.Combine(tmp, "fw", "v4.0.30319"));
                File.Copy(Path.Combine(BinDir, "RegAsm.exe"), Path.Combine(tmp, "fw", "v4.0.30319", "RegAsm.exe"));
                // InstallRoot points at tmp/fw/, the folder holding v4.0.30319/RegAsm.exe.
                File.WriteAllText(Path.Combine(key, "values.xml"),
                    "<values>\n<value name=\"InstallRoot\"\ntype=\"string\">" + tmp + "/fw/</value>\n</values>\n");
            }
            // Every argument is wrapped in quotes so that a path with a space reaches mono as one
            // argument.
            var psi = new ProcessStartInfo("mono", string.Join(" ", new[] { Path.Combine(BinDir, "MgRegAsm.exe") }.Concat(args).Select(a => "\"" + a + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(tmp, "registry");
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, output);
            }
        }

        static string NewTempDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MgRegAsm " + Guid.NewGuid().ToString("N"))).FullName;

        [Fact]
        public void Main_RunsRegAsmWithJoinedArguments_QuotingThoseWithASpace()
        {
            string tmp = NewTempDir();
            try
            {
                // The assembly sits under "My Dir" so its path contains a space; RegAsm printing
                // that full path back shows it arrived as one argument.
                string asm = Path.Combine(Directory.CreateDirectory(Path.Combine(tmp, "My Dir")).FullName, "MgRegAsm.exe");
                File.Copy(Path.Combine(BinDir, "MgRegAsm.exe"), asm);
                var (code, output) = Run(tmp, true, "/codebase", asm);
                Assert.Equal(0, code);
                Assert.Contains("Assembly: " + asm, output);
                Assert.Contains("  MgRegAsm.MgRegAsm", output);
                Assert.Contains("Types registered successfully", output);
            }
            finally { Directory.Delete(tmp, true); }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Main_DoesNothing_WithoutArgumentsOrWithoutTheKey(bool withKey)
        {
            string tmp = NewTempDir();
            try
            {
                // With the key but no arguments, or with arguments but no key, MgRegAsm must print
                // nothing and still exit with 0.
                var (code, output) = withKey ? Run(tmp, true) : Run(tmp, false, "/codebase", Path.Combine(BinDir, "MgRegAsm.exe"));
                Assert.Equal(0, code);
                Assert.Equal("", output);
            }
            finally { Directory.Delete(tmp, true); }
        }
    }
}
