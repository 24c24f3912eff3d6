using System.IO;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
namespace iBoltBuildTasks
{
    /// <summary>
    /// This task will remove the first directory from the given path.
    /// e.q. Given path is c\Test\image. Will delete the folder c
    /// </summary>
    public class RemoveRootDir : Task
    {
        private string dirctory;

        /// <summary>
        /// Directory from that the first subdirectory will be deleted 
        /// </summary>
        [Required()]
        public string Dirctory
        {
            get { return dirctory; }
            set { dirctory = value; }
        }

        public override bool Execute()
        {
            Log.LogMessage(MessageImportance.Normal, "RemoveRootDir Task Started");
            // The task's main function.
            bool success = true;
            // Only the first backslash- or slash-separated segment is used. For example, "obj\Debug\x"
            // deletes "obj" and everything under it. A relative segment resolves against the
            // current working folder.
            string[] dirToRemove = dirctory.Split('\\', '/');
            // A missing folder is not an error, and success stays true.
            if (Directory.Exists(dirToRemove[0]))
            {
                bool unauthorizedAccess = false;
                Log.LogMessage(MessageImportance.Normal, "Removing directory \"{0}\".", dirToRemove[0]);
                // The first attempt does not log an access error because a retry may follow.
                success = RemoveDirectory(dirToRemove[0], false, out unauthorizedAccess);

                // If fail because of unauth access, remove readonly attribute 
                // and try again
                if (!success)
                {
                    if (unauthorizedAccess)
                    {
                        // Read-only attributes are cleared so that a retry can succeed where
                        // Directory.Delete raised UnauthorizedAccessException.
                        success = RemoveReadOnlyAttributeRecursively(new DirectoryInfo(dirToRemove[0]));
                        if (success)
                        {
                            // This second attempt logs access errors because no further retry
                            // follows.
                            success = RemoveDirectory(dirToRemove[0], true, out unauthorizedAccess);
                        }
                    }
                }
                //    A common reason for this to occur is that an 
                //    Windows explorer window is open pointing to this directory.
                if (!success)
                {
                    success = false;

                    Log.LogMessage(MessageImportance.High, "Failed to  delete directory {0},make should there is no open window to that location", dirToRemove[0]);
                }

            }
            else
            {
                Log.LogMessage(MessageImportance.Normal, "Directory \"{0}\" doesn't exist. Skipping.", dirToRemove[0]);
            }

            // Returning false fails this build step.
            return success;
        }

        /// <summary>
        /// Deletes a directory using the Directory.Delete method
        ///
        /// Returns true if successful
        /// </summary>
        private bool RemoveDirectory(string directory, bool logUnauthorizedError, out bool unauthorizedAccess)
        {
            bool successful = true;
            unauthorizedAccess = false;

            try
            {
                // The recursive flag removes all contents along with the folder.
                Directory.Delete(directory, true);
            }
            catch (System.UnauthorizedAccessException e)
            {
                successful = false;
                if (logUnauthorizedError)
                {
                    Log.LogMessage("Unable to remove directory \"{0}\". {1}", directory, e.Message);
                }
                // Only this exception type signals the caller to retry. Other errors return false
                // with no retry.
                unauthorizedAccess = true;
            }
            catch (System.Exception e)
            {
                Log.LogMessage("Unable to remove directory \"{0}\". {1}", directory, e.Message);
                successful = false;
            }
            return successful;
        }

        /// <summary>
        /// Recursively goes through all directories and files under a specified 
        /// directory and sets them to have the ReadOnly attribute turned off which  
        /// makes it possible to delete them.
        /// </summary>
        private bool RemoveReadOnlyAttributeRecursively(DirectoryInfo directory)
        {
            bool successful = true;
            try
            {
                // Let's first see if this directory has the ReadOnly attribute set, if
                // so let's remove it
                if ((directory.Attributes & FileAttributes.ReadOnly) != 0)
                {
                    // Only the ReadOnly bit is cleared, and all other attributes are kept.
                    FileAttributes newAttributes = directory.Attributes & ~System.IO.FileAttributes.ReadOnly;
                    directory.Attributes = newAttributes;
                }

                // See if all files under this directory have the ReadOnly attribute on,
                // and remove it if neccessary.
                FileSystemInfo[] filesystemInfos = directory.GetFileSystemInfos();
                foreach (FileSystemInfo fileSystemInfo in filesystemInfos)
                {
                    // This covers both files and subfolders directly inside this folder.
                    // Subfolders are handled again by the recursion below.
                    if ((fileSystemInfo.Attributes & FileAttributes.ReadOnly) != 0)
                    {
                        FileAttributes newAttributes = fileSystemInfo.Attributes & ~System.IO.FileAttributes.ReadOnly;
                        fileSystemInfo.Attributes = newAttributes;
                    }
                }

                // Now let's do the same recursively for all subdirectories
                DirectoryInfo[] directoryinfos = directory.GetDirectories();
                foreach (DirectoryInfo directoryinfo in directoryinfos)
                {
                    successful = RemoveReadOnlyAttributeRecursively(directoryinfo);
                }

                // All done!!
            }
            catch (System.Exception e)
            {
                Log.LogMessage("Unable to remove directory \"{0}\". {1}", directory, e.Message);
                // Any error is logged and reported as false, which prevents the retry delete.
                successful = false;
            }

            return successful;
        }

     
    }    
}
