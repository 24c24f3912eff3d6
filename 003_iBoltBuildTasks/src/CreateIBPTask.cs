using System.IO;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
namespace iBoltBuildTasks
{
    /// <summary>
    /// This defines a task that Generate ibp file 
    /// </summary>
    public class CreateIBPTask : ToolTask
    {
        private const string INI_FILE_NAME = "ib4BuildIBP.ini";
        private const string ECF_TO_RUN = "UploadToIFE_DB.ecf";
        private const string iBolt3Folder = "[MAGIC_LOGICAL_NAMES]ibolt3=";
        private const string ib3RootFolder = "[MAGIC_LOGICAL_NAMES]ib3RootFolder=%ibolt3%";
        private const string ib3IBpFileName = "[MAGIC_LOGICAL_NAMES]ib3IBpFileName=*";
        private const string ib4ProjectFolder = "[MAGIC_LOGICAL_NAMES]ib4ProjectFolder=*";
        private const string ib4EdpFullName = "[MAGIC_LOGICAL_NAMES]ib4EdpFullName=*";
        private const string StartApplication = "[MAGIC_ENV]StartApplication=";
        private const string DeploymentMode = "[MAGIC_ENV]DeploymentMode = S";
        private const string LicenseName = "[MAGIC_ENV]LicenseName = IBNPSRV";
        private const string EXECUTABLE_NAME = "unirte.exe";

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
        /// Gets a project runtime folder path
        /// </summary>
        [Required()]
        public string ProjectRTDir { get; set; }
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

        /// <summary>
        /// Temp ini path
        /// </summary>
        [Output]
        public string TempInI { get; set; }

        protected override string ToolName
        {
            get { return EXECUTABLE_NAME; }
        }

        #endregion

        /// <summary>
        /// The ini file is written before base.Execute because the tool's command line points at
        /// it. Reversing the order would run the tool against a missing or previous file.
        /// </summary>
        public override bool Execute()
        {
            // For example, ProjectName "Orders" gives "Orders.ibp", which is later resolved under
            // ProjectDir.
            string ibpName = ProjectName + ".ibp";
            createINIFile(ibpName);
            return base.Execute();
        }

        protected override string GenerateFullPathToTool()
        {
            // ToolTask launches this path, so ServerPath must contain unirte.exe.
            return Path.Combine(ServerPath, ToolName);
        }

        protected override string GenerateCommandLineCommands()
        {
            const string cmdLn = "/@\"{0}\"";
            // For example, ServerPath C:\Srv gives /@"C:\Srv\ib4BuildIBP.ini". This must name the
            // same file that createINIFile writes.
            return string.Format(cmdLn, Path.Combine(ServerPath, INI_FILE_NAME));
        }

        private void createINIFile(string IBPFileName)
        {
            // The file lives in the server folder and is overwritten on every run. TempInI exposes
            // its path to the calling target.
            TempInI = Path.Combine(ServerPath, INI_FILE_NAME);
            using (StreamWriter writer = File.CreateText(TempInI))
            {
                // The trailing separator matters because %ibolt3% is expanded inside ib3RootFolder
                // on the next written line.
                writer.WriteLine(iBolt3Folder + ServerPath + Path.DirectorySeparatorChar);
                writer.WriteLine("");
                writer.WriteLine(ib3RootFolder);
                writer.WriteLine(ib3IBpFileName + Path.Combine(ProjectDir,IBPFileName));
                writer.WriteLine("");
                writer.WriteLine(ib4ProjectFolder + ProjectRTDir);
                writer.WriteLine(ib4EdpFullName + ProjectNameFullPath);
                writer.WriteLine("");
                writer.WriteLine(StartApplication + Path.Combine(ServerPath, ECF_TO_RUN));
                writer.WriteLine(DeploymentMode);
                writer.WriteLine(LicenseName);
            }
        }

    }
}
