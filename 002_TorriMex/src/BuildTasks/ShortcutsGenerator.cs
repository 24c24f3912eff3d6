/*
 * Creates Windows shell shortcuts (.lnk) through the Windows Script Host COM object, one for each
 * flag set in shortcutType: start, stop, restart and web monitor for a project's iBolt server.
 * Create picks the target folder, builds each target and argument string, and calls
 * CreateShortcut. CreateShortcut reads the static rootPath that Create sets just before, and that
 * field is shared by all instances. Create returns true only when all four shortcuts were
 * requested and each one was saved.
 */
using System;
using System.IO;
using IWshRuntimeLibrary;
using TorriMex.iBolt.Build.ProjectPeripheral;
using TorriMex.iBolt.Utility;
using System.Security.AccessControl;

namespace BuildTasks
{
    public class ShortcutsGenerator : PeripheralsBase
    {
        /// <summary>
        /// Working directory for every shortcut; Create writes it and CreateShortcut reads it.
        /// </summary>
        static string rootPath = "";

        static string messageTemplate = "Creating shortcut at {0}";

        public bool Create(string shortcutPath, string iBoltServerPath, string projectPath, string projectName, string hostName, string portNumber, ShortcutType shortcutType)
        {
            OnStatusUpdated(new StatusEventArgs("ShortcutsGenerator started"));
            string shortcutDirPath = "";
            string arguments = "";
            string webMonitorArguments = "";
            string description = "";
            string iconLocation = "";
            string iBoltServerFilePath = iBoltServerPath + "\\iBoltServer.EXE";
            string shutdownServerPath = iBoltServerPath + "\\IBTHInternal\\MGrqcmdl.exe";
            bool startShortcut = false;
            bool stopShortcut = false;
            bool restartShortcut = false; 
            bool webMonitorShortcut = false;

            // This is an exact string comparison. When the shortcut path differs from the project
            // path, shortcuts go into a subfolder named after the project, created if missing. A
            // failure to create it returns false before any shortcut is made.
            if (shortcutPath != projectPath)
            {
                shortcutDirPath = iBUtility.PathCombine(shortcutPath, projectName);

                try
                {
                    if (!Directory.Exists(shortcutDirPath))
                    {
                        Directory.CreateDirectory(shortcutDirPath);
                    }
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.TraceError(e.ToString());
                    OnStatusUpdated(new StatusEventArgs(e.Message));
                    return false;
                }
            }
            else
            {
                shortcutDirPath = shortcutPath;
            }

            iconLocation = iBUtility.PathCombine(iBoltServerPath, "icons\\");
            rootPath = iBoltServerPath;

            if (shortcutType.HasFlag(ShortcutType.Start))
            {
                // The ifs.ini path is wrapped in quotes so a path with spaces stays one argument,
                // as in /@"C:\My Projects\Orders\ifs.ini".
                arguments = "/@" + (string.Format(@"""{0}""", iBUtility.PathCombine(projectPath, "ifs.ini")));

                description = projectName;
                startShortcut = CreateShortcut(shortcutDirPath + "\\Start.lnk", arguments, iBoltServerFilePath, description, iconLocation + "Ibolt_server.ico");
            }

            if (shortcutType.HasFlag(ShortcutType.Stop))
            {
                arguments = "-appname=IFS" + projectName + " -prgname=ShutDownServer -nowait -arguments=-AIFS,-N2,-N1 -HOST=" + hostName + " -PORT=" + portNumber + " -PRIORITY=9" ;

                description = projectName;
                stopShortcut = CreateShortcut(shortcutDirPath + "\\Stop.lnk", arguments, shutdownServerPath, description, iconLocation + "Ibolt_server.ico");
            }

            if (shortcutType.HasFlag(ShortcutType.Restart))
            {
                // This matches Stop except for the extra -N1 in the argument list; both target
                // MGrqcmdl.exe with the host, the port and priority 9.
                arguments = "-appname=IFS" + projectName + " -prgname=ShutDownServer -nowait -arguments=-AIFS,-N2,-N1,-N1 -HOST=" + hostName + " -PORT=" + portNumber + " -PRIORITY=9";

                description = projectName;
                restartShortcut = CreateShortcut(shortcutDirPath + "\\Restart.lnk", arguments, shutdownServerPath, description, iconLocation + "Ibolt_server.ico");
            }

            if (shortcutType.HasFlag(ShortcutType.WebMonitor))
            {
                string internetDispatcherPath = iBUtility.GetIniFileString(iBUtility.PathCombine(iBoltServerPath, "magic.ini"), "MAGIC_ENV", "InternetDispatcherPath", "");

                webMonitorArguments = "http://127.0.0.1" + internetDispatcherPath + "/?AppName=IFS" + projectName + "&PrgName=Login";

                description = projectName;
                // The monitor is the URL itself: it takes no arguments.
                webMonitorShortcut = CreateShortcut(shortcutDirPath + "\\WebMonitor.lnk", string.Empty, webMonitorArguments, description, iconLocation + "Ibolt_monitor.ico");
            }
           
            // A flag that was left out leaves its result false. A call without all four flags
            // therefore returns false even when every requested shortcut was created.
            if (startShortcut && stopShortcut && restartShortcut)
                return webMonitorShortcut;
            return false;
        }

        private bool CreateShortcut(string shortcutPath, string arguments, string targetPath, string description, string iconLocation)
        {
            try
            {
                // CreateShortcut returns a shortcut object for the path, and nothing is written
                // until Save writes the .lnk file. Any failure is traced, reported as a status
                // message and returns false.
                WshShellClass shell = new WshShellClass();
                //Create a shortcut
                IWshRuntimeLibrary.IWshShortcut iwshSC = (IWshRuntimeLibrary.IWshShortcut)
                                         shell.CreateShortcut(shortcutPath);

                // Attach data to the shortcut
                iwshSC.Arguments = arguments;
                iwshSC.TargetPath = targetPath;
                iwshSC.WorkingDirectory = rootPath;
                iwshSC.Description = description;
                iwshSC.IconLocation = iconLocation;
                iwshSC.Save();

                OnStatusUpdated(new StatusEventArgs(string.Format(messageTemplate, shortcutPath)));
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                OnStatusUpdated(new StatusEventArgs(ex.ToString()));

                return false;
            }
        }
    }
}
