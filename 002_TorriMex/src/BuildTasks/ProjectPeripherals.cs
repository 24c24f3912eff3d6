/*
 * Produces a project's peripheral files from an iBolt root path and a project path. Create first
 * reads the shortcut location, the start-menu location and the host/port setting from the root
 * magic.ini. It then runs the generators in a fixed order: DBMS.ini, ifs.ini, Reload_MGRB.txt,
 * DebugSRV.ini, then three shortcut sets. Status events from every generator are relayed through
 * this object's StatusUpdate event. The generators' bool results are not checked, so a step that
 * returns false does not stop later steps; only an exception does, and it propagates to the
 * caller.
 */
using System;
using TorriMex.iBolt.Build.ProjectPeripheral;
using TorriMex.iBolt.Utility;
using System.IO;

namespace BuildTasks
{
    public class ProjectPeripherals
    {
        #region IniFiles
        const string MAGIC_INI_FILE_NAME = "magic.ini";
        const string IFS_INI_FILE_NAME = "ifs.ini";
        #endregion

        public delegate void PeripherialStatusUpdateHandler(StatusEventArgs args);

        /// <summary>
        /// Subscribers receive every status message the generators raise while Create runs.
        /// </summary>
        public event PeripherialStatusUpdateHandler StatusUpdate;

        /// <summary>
        /// iBoltRootPath, iBoltProjectPath, projectName and debuggerStatus come from the
        /// four-argument constructor; Create fills the other properties from magic.ini.
        /// </summary>
        private string iBoltRootPath { set; get; }

        private string iBoltProjectPath { set; get; }

        private string desktopPath { set; get; }

        private string startMenuPath { set; get; }

        private string projectName { set; get; }

        private string hostName { set; get; }

        private string portNumber { set; get; }

        private DebuggerStatus debuggerStatus { set; get; }

        /// <summary>
        /// This constructor leaves every setting unset; Create reads only values that the other
        /// constructor supplies.
        /// </summary>
        public ProjectPeripherals()
        {
        }

        public ProjectPeripherals(string rootPath, string projectPath, string projectName, DebuggerStatus debuggerStatus)
        {
            this.iBoltRootPath = rootPath;
            this.iBoltProjectPath = projectPath;
            this.projectName = projectName;
            this.debuggerStatus = debuggerStatus;
        }

        #region Public functions
        public void Create()
        {
            // Paths are joined with a literal backslash. A missing magic.ini throws before any
            // file is generated.
            if (!File.Exists(iBoltRootPath + "\\" + MAGIC_INI_FILE_NAME))
            {
                throw new ArgumentException(string.Format("magic.ini file not found in iBoltRootPath. Path={0}", iBoltRootPath));
            }

            desktopPath = iBUtility.GetIniFileString(iBoltRootPath + "\\" + MAGIC_INI_FILE_NAME, "MAGIC_IBOLT", "ShortcutLocation", string.Empty);
            startMenuPath = iBUtility.GetIniFileString(iBoltRootPath + "\\" + MAGIC_INI_FILE_NAME, "MAGIC_IBOLT", "FolderLocation", string.Empty);
            // The HostName value is expected to hold the host and the port separated by a
            // backslash, so "srv01\5115" gives host "srv01" and port "5115".
            string hostNamePort = iBUtility.GetIniFileString(iBoltRootPath + "\\" + MAGIC_INI_FILE_NAME, "MAGIC_LOGICAL_NAMES", "HostName", string.Empty);
            string[] hostData = hostNamePort.Split('\\');
            hostName = hostData[0];
            portNumber = hostData[1];
            
            DBMSFileGenerator dbmsFileGenerator = null;
            IfsIniFileGenerator ifsIniFileGenerator = null;
            ReloadMGRBFileGenerator reloadMGRBGenerator = null;
            DebugSRVFileGenerator debugSRVFileGenerator = null;
            ShortcutsGenerator shortcutsGenerator = null;

            try
            {
                //DBMS.INI file Generator;
                dbmsFileGenerator = new DBMSFileGenerator();
                dbmsFileGenerator.StatusUpdate += Task_StatusUpdate;
                dbmsFileGenerator.CreateDBMSIniFile(this.iBoltProjectPath, this.iBoltRootPath);

                // IfsIni Creator
                ifsIniFileGenerator = new IfsIniFileGenerator();
                ifsIniFileGenerator.StatusUpdate += Task_StatusUpdate;
                // A project that already has an ifs.ini is used as its own template; otherwise the
                // root's ifs.ini is the template. The output always goes to the project directory.
                if (File.Exists(iBoltProjectPath + "\\" + IFS_INI_FILE_NAME))
                {
                    ifsIniFileGenerator.Create(iBoltProjectPath, iBoltProjectPath, projectName);
                }
                else
                {
                    ifsIniFileGenerator.Create(iBoltRootPath, iBoltProjectPath, projectName);
                }

                // Broker reload file (Reload_MGRB.txt)
                reloadMGRBGenerator = new ReloadMGRBFileGenerator();
                reloadMGRBGenerator.StatusUpdate += Task_StatusUpdate;
                // The argument order here is project path, project name, root path.
                reloadMGRBGenerator.CreateReloadMGRBFile(iBoltProjectPath, projectName, iBoltRootPath);

                // Debugging mode
                debugSRVFileGenerator = new DebugSRVFileGenerator();
                debugSRVFileGenerator.StatusUpdate += Task_StatusUpdate;
                debugSRVFileGenerator.DebugSRVOperation(debuggerStatus, iBoltProjectPath);

                // Shortcut Generation
                shortcutsGenerator = new ShortcutsGenerator();
                shortcutsGenerator.StatusUpdate += Task_StatusUpdate;
                // Desktop and start-menu shortcuts go into a per-project subfolder under
                // "projects". The third call passes the project path as the shortcut path, so
                // those shortcuts land directly in the project directory.
                shortcutsGenerator.Create(desktopPath + "\\projects", iBoltRootPath, iBoltProjectPath, projectName, hostName, portNumber, ShortcutType.Start | ShortcutType.Stop | ShortcutType.Restart | ShortcutType.WebMonitor);
                shortcutsGenerator.Create(startMenuPath + "\\projects", iBoltRootPath, iBoltProjectPath, projectName, hostName, portNumber, ShortcutType.Start | ShortcutType.Stop | ShortcutType.Restart | ShortcutType.WebMonitor);
                shortcutsGenerator.Create(iBoltProjectPath, iBoltRootPath, iBoltProjectPath, projectName, hostName, portNumber, ShortcutType.Start | ShortcutType.Stop | ShortcutType.Restart | ShortcutType.WebMonitor);
            }
            catch (Exception )
            {
                throw;
            }
            finally
            {
                // This runs on success and on exception. The null checks skip generators that were
                // never built because an earlier step threw.
                if (dbmsFileGenerator != null)
                    dbmsFileGenerator.StatusUpdate -= Task_StatusUpdate;

                if (ifsIniFileGenerator != null)
                    ifsIniFileGenerator.StatusUpdate -= Task_StatusUpdate;

                if (reloadMGRBGenerator != null)
                    reloadMGRBGenerator.StatusUpdate -= Task_StatusUpdate;

                if (debugSRVFileGenerator != null)
                    debugSRVFileGenerator.StatusUpdate -= Task_StatusUpdate;

                if (shortcutsGenerator != null)
                    shortcutsGenerator.StatusUpdate -= Task_StatusUpdate;
            }
        }
        #endregion

        /// <summary>
        /// Messages are relayed to this object's subscribers; with no subscribers the message is
        /// discarded.
        /// </summary>
        public void Task_StatusUpdate(StatusEventArgs args)
        {
            if (StatusUpdate != null)
                StatusUpdate(args);
        }
    }
}
