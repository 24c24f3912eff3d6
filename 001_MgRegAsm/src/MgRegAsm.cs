/*
 * Forwards this program's command-line arguments to the RegAsm.exe that belongs to the .NET
 * runtime it is running on, and runs it with a hidden window. The tool's path is built from the
 * InstallRoot registry value, a "v" folder made from Environment.Version, and "\RegAsm.exe". Main
 * waits for RegAsm to finish before returning, and nothing is started when the path cannot be
 * built or no arguments were given.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace MgRegAsm
{
    public class MgRegAsm
    {
        ///****************************************************************
        ///****************************************************************  
        [STAThread]
        static void Main(string[] args)
        {
            String execPath = null;
            String execParam = null;
            execParam = ConvertToSingleString(args);
            execPath = GetRegAsmPath();
            // With no arguments execParam is empty, so RegAsm is not started; a null path from a
            // missing registry value skips it too.
            if (execPath != null && !execParam.Equals(""))
                RunSilent(execPath, execParam);
        }

        ///****************************************************************
        ///****************************************************************
        static void RunSilent(String execPath, String execParam)
        {
            ProcessStartInfo psInfo = new ProcessStartInfo(execPath, execParam);
            psInfo.WindowStyle = ProcessWindowStyle.Hidden;
            Process proc = Process.Start(psInfo);
            // Blocks until RegAsm exits, but its exit code is never read or passed on.
            proc.WaitForExit();
            proc.Close();
        }

        ///****************************************************************
        ///**************************************************************** 
        static String ConvertToSingleString(string[] strArray)
        {
            String result = "";
            // merge strings into a single string            
            for (int i = 0; i < strArray.Length; i++)
            {
                String item = (String)strArray.GetValue(i);
                // Re-quotes an argument that contains a space so RegAsm still sees it as one, for
                // example C:\My Dir\a.dll becomes "C:\My Dir\a.dll"; an argument that already
                // starts with a quote is left as it is.
                if (item != null && item.IndexOf(' ') >= 0 && !item.StartsWith("\""))
                    item = "\"" + item + "\"";
                result = result + item;
                result = result + " ";
            }
            // Removes the space added after the last item.
            return result.Trim();
        }

        ///****************************************************************
        ///****************************************************************
        static String GetRegAsmPath()
        {
            String result = null;
            String commonPart = null;
            String versionPart = null;
            String endingPart = null;
            endingPart = "\\RegAsm.exe";
            commonPart = GetInstallRootPath();
            versionPart = GetVersion();
            // InstallRoot is joined without adding a separator, so the registry value must already
            // end in a backslash.
            if (commonPart != null && versionPart != null)
            {
                result = commonPart;
                result = result + versionPart;
                result = result + endingPart;
            }
            return result;
        }

        ///***********************************************************************
        ///***********************************************************************
        static String GetInstallRootPath()
        {
            String result = null;            
            // get InstallRoot path
            try
            {
                // A missing key gives a null regKey, and a value that is not a string fails the
                // cast; both throw SystemException, are caught below, and leave result null.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\.NETFramework");
                Object regObj = regKey.GetValue("InstallRoot");
                if (regObj != null)
                    result = (String)regObj;
                regKey.Close();
            }
            catch (SystemException)
            {
                // do nothing here
            }
            return result;
        }

        ///***********************************************************************
        ///***********************************************************************
        static String GetVersion()
        {
            String version = null;
            Version ver = Environment.Version;
            if (ver != null)
            {
                String dot = ".";
                version = "v";
                version = version + ver.Major;
                version = version + dot;
                version = version + ver.Minor;
                version = version + dot;
                version = version + ver.Build;
            }
            return version;
        }
    }
}
