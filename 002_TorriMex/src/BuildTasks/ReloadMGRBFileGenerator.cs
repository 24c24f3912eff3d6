/*
 * Writes Reload_MGRB.txt into the project directory. The file holds a fixed instruction banner, a
 * blank line, and one application-list entry that starts iBoltServer.exe with the project's
 * ifs.ini. Status events mark the start and the finish, and any exception is reported as a status
 * message and turns into a false result.
 */
using System;
using System.IO;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Build.ProjectPeripheral;

namespace BuildTasks
{
    public class ReloadMGRBFileGenerator : PeripheralsBase
    {
        public bool CreateReloadMGRBFile(string currentProjectPath, string projectName, string iBoltRootPath)
        {
            string[] reloadContent = new string[]
                {
                    " +---------------------------------------------------------------+",
                    " |To enable the iBOLT Server to start running automatically with |",
                    " |this project when the Broker is activated, the text below shoul|",
                    " |d be copied and pasted into the MGRB.INI configuration file.   |",
                    " |                                                               |",
                    " |                                                               |",
                    " |This file is located where the iBOLT Server is loaded, and the |",
                    " |text should be pasted under the section entitled [APPLICATIONS_|",
                    " |LIST]. Make sure that there are no duplicate entries in this se|",
                    " |ction.                                                         |",
                    " |                                                               |",
                    " +---------------------------------------------------------------+"
                };

            string resultFile = iBUtility.PathCombine(currentProjectPath, "Reload_MGRB.txt");
            string magicFile = iBUtility.PathCombine(iBoltRootPath, "magic.ini");

            try
            {
                // Delete the file if exist
                OnStatusUpdated(new StatusEventArgs("ReloadMGRB Generator started"));
                // File.Delete does not throw when the file is absent, and the StreamWriter below
                // replaces any existing file.
                File.Delete(resultFile);

                using (StreamWriter sw = new StreamWriter(resultFile))
                {
                    foreach (string content in reloadContent)
                    {
                        sw.WriteLine(content);
                    }                   
                    sw.WriteLine(string.Empty);

                    //Get the Project shortcut directory path, because ifs path and project resource path is different.
                    string projectBSlashShcDirPath = iBUtility.GetIniFileString(magicFile, "MAGIC_LOGICAL_NAMES", "projects", string.Empty).Split('%')[2];

                    string ifsPath = iBUtility.PathCombine(currentProjectPath, "ifs.ini");
                    // For project "Orders" and ifsPath C:\p\ifs.ini this gives
                    // "IFSOrders=iBoltServer.exe @C:\p\ifs.ini ,,,,1". The IFS-prefixed name is
                    // the same one the shortcuts use for -appname and AppName, and the one the
                    // service lines in ifs.ini carry.
                    string arguments = string.Format("IFS{0}=iBoltServer.exe @{1} ,,,,1", projectName, ifsPath);

                    sw.WriteLine(arguments);
                }

                OnStatusUpdated(new StatusEventArgs("ReloadMGRB finished successfully"));
                return true;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so callers see only false and this status
                // message.
                OnStatusUpdated(new StatusEventArgs("Execption : " + ex.Message));
                return false;
            }

        }
    }
}
