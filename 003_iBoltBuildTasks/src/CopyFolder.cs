using System.IO;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
namespace iBoltBuildTasks
{
    /// <summary>
    /// This task copies folder from one location to another recursively
    /// </summary>
    public class CopyFolder : Task
    {
        private string sourceFolder;
        private string destFolder;

        /// <summary>
        /// Gets or sets a relative folder path to the project folder to copy from
        /// </summary>
        [Required()]
        public string SourceFolder 
        {
            get { return sourceFolder; } 
            set { sourceFolder = value; } 
        }

        /// <summary>
        /// Gets or sets a relative folder path to the project folder to copy to
        /// </summary>
        [Required()]
        public string DestinationFolder 
        {
            get { return destFolder; } 
            set { destFolder = value; } 
        }

        /// <summary>
        /// Gets a project folder path
        /// </summary>
        [Required()]
        public string ProjectDir { get; set; }


        /// <summary>
        /// Relative paths are resolved against ProjectDir. If SourceFolder or DestinationFolder is
        /// rooted, Path.Combine returns it as is and ProjectDir is ignored.
        /// </summary>
        public override bool Execute()
        {
            string srcFolder = Path.Combine(ProjectDir, sourceFolder);
            string dstFolder = Path.Combine(ProjectDir, destFolder);
            
            try
            {
                CopyFolderTask(srcFolder, dstFolder);
                return true;
            }
            catch (System.Exception ex)
            {
                // Any exception, including a missing source folder, is logged as a build error and
                // fails the task instead of propagating into MSBuild.
                Log.LogErrorFromException(ex);
                return false;
            }
        }

        /// <summary>
        /// Copies the contents of a folder to another folder recursively using Directory and File classes
        /// </summary>
        /// <param name="sourceFolder">A Directory full path</param>
        private void CopyFolderTask(string sourceFolder, string destFolder)
        {
            // Create folder where it doesn't exist
            if (!Directory.Exists(destFolder))
            {
                // CreateDirectory also creates any missing parent folders of the destination.
                Directory.CreateDirectory(destFolder);
            }

            // Copy all files in the source folder
            string[] files = Directory.GetFiles(sourceFolder);
            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                string dest = Path.Combine(destFolder, name);
                // Overwrite is on, so existing destination files are replaced. Files that exist
                // only in the destination are left in place.
                File.Copy(file, dest, true);
                Log.LogMessage(MessageImportance.Low, "Copy {0} to {1}", file, dest);
            }

            // Recursively copy all sub folders
            string[] folders = Directory.GetDirectories(sourceFolder);
            foreach (string folder in folders)
            {
                string name = Path.GetFileName(folder);
                string dest = Path.Combine(destFolder, name);
                // Recursion depth follows the depth of the source tree, and each subfolder keeps
                // its name under the destination.
                CopyFolderTask(folder, dest);
            }
        }
    }
}
