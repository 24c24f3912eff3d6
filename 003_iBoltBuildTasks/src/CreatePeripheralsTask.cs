/*
 * Resolves the server's magic.ini, then builds a ProjectPeripherals object from the server path,
 * project folder and project name in IDE-debugging mode and runs its Create step. Status text
 * raised by that object is written to the build log. An exception from these steps is logged as a
 * build error and makes the task return false; otherwise it returns true.
 */
using System;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using System.IO;
using TorriMex.iBolt;
using TorriMex.iBolt.Utility;
using BuildTasks;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Build;
using TorriMex.iBolt.Build.ProjectPeripheral;
using IBuildLogger = TorriMex.iBolt.Build.ILogger;

namespace iBoltBuildTasks
{
    public class CreatePeripheralsTask : Microsoft.Build.Utilities.Task
    {
        #region Properties
        /// <summary>
        /// Gets a name of the project
        /// </summary>
        [Required()]
        public string ProjectName { get; set; }
        /// <summary>
        /// Gets a project folder path
        /// </summary>
        [Required()]
        public string ProjectDir { get; set; }
        /// <summary>
        /// Gets a project full name path
        /// </summary>
        [Required()]
        public string ProjectNameFullPath { get; set; }

        /// <summary>
        /// Gets a server installation path
        /// </summary>
        [Required()]
        public string ServerPath { get; set; }
        #endregion

        /// <summary>
        /// Replaced on each Execute call.
        /// </summary>
        BuildTasks.ProjectPeripherals ProjectPrep;

        public override bool Execute()
        {
            if(Log != null)
            Log.LogMessage("CreatePeripherals Task Started");

            try
            {
                TorriMex.iBolt.Build.ProjectPeripheral.INIResolver.Resolve(iBUtility.PathCombine(this.ServerPath, "magic.ini"));
                ProjectPrep = new BuildTasks.ProjectPeripherals(this.ServerPath, ProjectDir , ProjectName, BuildTasks.DebuggerStatus.IdeDebugging);
                // The handler is attached before Create, so status updates raised during Create
                // reach the log.
                ProjectPrep.StatusUpdate+=new BuildTasks.ProjectPeripherals.PeripherialStatusUpdateHandler(ProjectPeripherals_StatusUpdate);
                ProjectPrep.Create();
            }
            catch (Exception ex)
            {
                if (Log!=null)
                    Log.LogErrorFromException(ex);
                // Returning false makes MSBuild treat the task as failed.
                return false ;
            }
            return true; 
            
        }  

        void ProjectPeripherals_StatusUpdate(global::TorriMex.iBolt.Build.ProjectPeripheral.StatusEventArgs args)
        {
            // Each status text is logged at normal importance.
            this.Log.LogMessage(args.Text);
        }


    }
}
