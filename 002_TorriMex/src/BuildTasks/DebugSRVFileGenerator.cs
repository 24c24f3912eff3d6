using System;
using System.IO;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Build.ProjectPeripheral;

namespace BuildTasks
{
    /// <summary>
    /// Turns the debug server switch on by writing DebugSRV.ini, or off by removing it.
    /// </summary>
    public class DebugSRVFileGenerator : PeripheralsBase
    {
        /// <summary>
        /// Create or Delete the DebugSRV.ini file in given directory
        /// </summary>
        /// <param name="debuggerStatus">Status of the Debug</param>
        /// <param name="currentProjectPath">path of the directory where 'DebugSRV.ini' is to be placed</param>
        /// <returns>true on success, false otherwise</returns>
        public bool DebugSRVOperation(DebuggerStatus debuggerStatus, string currentProjectPath)
        {
            // validate the given path
            if (!Directory.Exists(currentProjectPath))
            {
                // Thrown outside the try, so a missing directory is not turned into a false
                // return.
                throw new ArgumentException("current project path not found. path: " + currentProjectPath);
            }

            OnStatusUpdated(new StatusEventArgs("DebugSRV Generator started"));
            // create(delete) 'DebugSRV.ini' based on DebuggerStatus

            string debugServer = "[MAGIC_IBOLT]DebugServer=Y";
            string currentLine = string.Empty;
            string filePath = iBUtility.PathCombine(currentProjectPath, "DebugSRV.ini");


            // Deleting first means OFF always leaves no file behind, and ON always rewrites the
            // file with a single line.
            try
            {
                // Delete the file if file exists
                File.Delete(filePath);

                // if the debugger status is ON then only create file with name "DebugSRV.ini" by writing debugsrv=y string as content
                // else simply delete the file
                if (debuggerStatus == DebuggerStatus.ON)
                {
                    using (StreamWriter fileWriter = new StreamWriter(filePath))
                    {
                        fileWriter.WriteLine(debugServer);
                    }
                }
                OnStatusUpdated(new StatusEventArgs("DebugSRV finish successfully"));
                return true;
            }
            catch (Exception ex)
            {
                OnStatusUpdated(new StatusEventArgs("Exception :" + ex.Message));
                return false;
            }
        }
    }
}
