/*
 * Rebuilds a project's ifs.ini from a template ifs.ini. Every template line is read. Lines whose
 * key is in the fixed key list are rewritten for the project name and the destination directory,
 * other bracketed lines are copied, and listed service and logical-name keys absent from the
 * template are appended at the end. The output is built in a memory stream, starts with the full
 * path of DBMS.INI in the destination, and reaches the destination ifs.ini only after reading has
 * finished. iniKeyList and magicLogicalPath carry state from the read loop to the append loop, so
 * the read loop must complete first. Missing directories throw; any later exception is reported
 * through a status event and gives false.
 */
using System;
using System.Linq;
using System.Collections;
using System.IO;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Build.ProjectPeripheral;

namespace BuildTasks
{
    public class IfsIniFileGenerator : PeripheralsBase
    {
        /// <summary>
        /// These are the keys rewritten when they appear in the template. The same list, compared
        /// by exact text with the keys actually met, decides which entries get appended. MAGIC_ENV
        /// and MAGIC_IBOLT entries are never appended, because the append loop builds nothing for
        /// their sections.
        /// </summary>
        private static string[] ifsKeyArray = new string[] 
                                                      {
                                                            "[MAGIC_ENV]ApplicationPublicName"
                                                          , "[MAGIC_ENV]GeneralErrorLog"
                                                          , "[MAGIC_SERVICES]Route"
                                                          , "[MAGIC_SERVICES]IFS"
                                                          , "[MAGIC_SERVICES]ODS"
                                                          , "[MAGIC_SERVICES]MSG"
                                                          , "[MAGIC_SERVICES]PSS"
                                                          , "[MAGIC_SERVICES]LOCK"
                                                          , "[MAGIC_SERVICES]RCV"
                                                          , "[MAGIC_LOGICAL_NAMES]currentprojectdir"
                                                          , "[MAGIC_LOGICAL_NAMES]currentproject"
                                                          , "[MAGIC_LOGICAL_NAMES]projects"
                                                          , "[MAGIC_IBOLT]RecoveryLocation"
                                                          , "[MAGIC_IBOLT]DebugServer"
                                                      };

        /// <summary>
        /// Creates a updated ifs file based on exising version.
        /// </summary>
        /// <param name="sourceFileDirectory">Parent directory path of source ifs file</param>
        /// <param name="destinationFileDirectory">Parent directory path of updated ifs file</param>
        /// <returns></returns>
        public bool Create(string sourceFileDirectory, string destinationFileDirectory, string currentProjectName)
        {
            // Both directory checks run before the try, so a missing directory reaches the caller
            // as an exception and not as a false result.
            if (!Directory.Exists(sourceFileDirectory))
            {
                throw new ArgumentException("Source directory could not be found. Directory: " + sourceFileDirectory);
            }

            if (!Directory.Exists(destinationFileDirectory))
            {
                throw new ArgumentException("Destination directory could not be found. Directory: " + destinationFileDirectory);
            }

            OnStatusUpdated(new StatusEventArgs("IFS.ini creation started"));
            string[] arrayStr = null;
            string dbmsfULLpATH = string.Empty;
            string resultString = string.Empty;
            MemoryStream memStream = null;
            StreamWriter sWriter = null;
            string currentLine = string.Empty;
            char[] equalSplitChar = new char[] { '=', '[', ',' };
            char[] squareBracketChars = new char[] { '[', ']' };
            ArrayList iniKeyList = new ArrayList();
            // Used for the currentproject logical name; project "Orders" gives "Orders.ibp".
            string project_IBP_FileName = currentProjectName + ".ibp";
            string magicLogicalPath = string.Empty;
            string parentShortcutDirPath = "";

            try
            {

                // Assign memory stream for ifs.ini file content
                memStream = new MemoryStream();
                sWriter = new StreamWriter(memStream);

                // update DBMD file path
                dbmsfULLpATH = iBUtility.PathCombine(destinationFileDirectory, "DBMS.INI");
                // The first output line is the full DBMS.INI path in the destination directory,
                // written before any template line.
                sWriter.WriteLine(dbmsfULLpATH);                

                // Retrieve the data from exisitng ifs.ini file                
                using (StreamReader sReader = new StreamReader(iBUtility.PathCombine(sourceFileDirectory, "ifs.ini")))
                {
                    // while reading file for a new line
                    while (!sReader.EndOfStream)
                    {
                        // Read line 
                        currentLine = string.Empty;
                        resultString = string.Empty;
                        currentLine = sReader.ReadLine();

                        // split the key from its value
                        string keyLeftStr = currentLine.Split(equalSplitChar[0])[0].Trim();                        

                        // keyLeftStr is the text before the first '=', trimmed. Splitting on both
                        // brackets turns "[MAGIC_ENV]GeneralErrorLog" into "", "MAGIC_ENV",
                        // "GeneralErrorLog", so index 1 is the section and index 2 is the key. A
                        // line with no bracket gives one element, resultString stays empty, and
                        // the line is left out of the output.
                        arrayStr = keyLeftStr.Split(squareBracketChars);
                        if (arrayStr.Length > 1)
                        {
                            // The whole key is matched case-insensitively, but the switch compares
                            // the section name case-sensitively. A listed key whose section is
                            // written in other casing therefore reaches default and is dropped.
                            // Bracketed lines not in the list, section headers included, are
                            // copied unchanged.
                            if (Array.Exists(ifsKeyArray, key => key.Equals(keyLeftStr, StringComparison.OrdinalIgnoreCase)))
                            {
                                switch (arrayStr[1])
                                {
                                    case "MAGIC_ENV":
                                        // MAGIC_ENV keys are not added to iniKeyList; the append
                                        // loop would build nothing for them anyway.
                                        resultString = UpdateMagicEnv(arrayStr[2], currentLine, currentProjectName); break;
                                    case "MAGIC_SERVICES":
                                        // The key is recorded as written (trimmed) so the append
                                        // loop skips it; that later check is case-sensitive.
                                        iniKeyList.Add(keyLeftStr);
                                        if (arrayStr[2].ToLower() == "ifs")
                                        {
                                            // For "[MAGIC_SERVICES]IFS = host1,IFS,," the value "
                                            // host1,IFS,," gives magicLogicalPath " host1", which
                                            // is the text up to the first comma.
                                            string rootKeyValue = currentLine.Split(equalSplitChar[0])[1];
                                            //  After a loop complete this variable has last root 
                                            magicLogicalPath = rootKeyValue.Split(equalSplitChar[2])[0].ToString();
                                        }
                                        // Every listed service line, IFS included, is rewritten by
                                        // UpdateMagicServices.
                                        resultString = UpdateMagicServices(currentLine, currentProjectName);
                                        break;

                                    case "MAGIC_LOGICAL_NAMES":
                                        iniKeyList.Add(keyLeftStr);
                                        // The old value is passed in, but UpdateLogicalNames
                                        // replaces it for all three listed logical names.
                                        resultString = UpdateLogicalNames(arrayStr[2], currentLine.Split(equalSplitChar[0])[1], destinationFileDirectory, project_IBP_FileName); break;
                                    case "MAGIC_IBOLT":
                                        // MAGIC_IBOLT keys are not recorded in iniKeyList, and a
                                        // missing RecoveryLocation or DebugServer key is not
                                        // appended later.
                                        resultString = UpdateMagicIBolt(arrayStr[2], currentLine, currentProjectName, destinationFileDirectory); break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                resultString = currentLine;
                            }
                        }

                        // write string on to ifsFileStreamWriter
                        if (resultString != string.Empty && resultString != "")
                        {
                            sWriter.WriteLine(resultString);
                        }
                    }

                }

                // Creates a key which is not there in old ifs.ini file.
                foreach (string entry in ifsKeyArray)
                {
                    resultString = string.Empty;
                    // This runs after the whole template has been read, so iniKeyList and
                    // magicLogicalPath hold their final values. Missing entries go to the end of
                    // the output, not into their sections.
                    if (!Array.Exists(iniKeyList.ToArray(), val => val.Equals(entry)))
                    {
                        if (entry.Split(squareBracketChars)[1].Trim() == "MAGIC_SERVICES")
                        {
                            // For a missing ODS key, with magicLogicalPath " host1" and project
                            // "Orders", this gives "[MAGIC_SERVICES]ODS = host1,IFSOrders,,,".
                            // With no IFS line in the template, the part before the comma is
                            // empty.
                            resultString = UpdateMagicServices(entry + " =" + magicLogicalPath + ",IFS,,", currentProjectName);
                        }
                        else if (entry.Split(squareBracketChars)[1].Trim() == "MAGIC_LOGICAL_NAMES")
                        {
                            parentShortcutDirPath = string.Empty;
                            // An empty old value is enough, because the logical name is rebuilt
                            // from the destination directory.
                            resultString = UpdateLogicalNames(entry.Split(squareBracketChars)[2].Trim(), parentShortcutDirPath, destinationFileDirectory, project_IBP_FileName);
                        }

                        if (resultString != string.Empty)
                        {
                            sWriter.WriteLine(resultString);
                        }
                    }
                }

                // Flush Ifs file contents           
                sWriter.Flush();

                // check file is present of not delete it.
                string ifsFilePath = iBUtility.PathCombine(destinationFileDirectory, "ifs.ini");
                if (!File.Exists(ifsFilePath))
                {
                    File.Delete(ifsFilePath);
                }

                // FileMode.Create creates the file or truncates it. Because the output stays in
                // memory until this point, the source and destination directories may be the same,
                // and the template ifs.ini is read in full before it is overwritten.
                using (FileStream fStream = File.Open(ifsFilePath, FileMode.Create, FileAccess.Write))
                {
                    memStream.WriteTo(fStream);
                }

                OnStatusUpdated(new StatusEventArgs("IFS.ini creation finished successfully"));
                return true;
            }
            catch (Exception ex)
            {
                OnStatusUpdated(new StatusEventArgs("Exception :" + ex.Message));
                return false;
            }
            finally
            {
                // Any failure returns false and the existing destination file is left untouched,
                // since it is only written after all lines succeed. The writer is closed first,
                // so its last flush still reaches an open memory stream.
                sWriter.Close();
                memStream.Close();
            }
        }

        /// <summary>
        /// Update the Magic environment key value with project name.
        /// </summary>
        private string UpdateMagicEnv(string key, string val, string projectName)
        {
            // Key comparisons here are case-sensitive, so other spellings return the line
            // unchanged. Replace removes every occurrence of the project name from the whole line
            // before appending it once. With project "Orders", "= Base" becomes "= BaseOrders" and
            // "= Orders" stays "= Orders".
            if (key == "ApplicationPublicName")
            {
                val = val.Replace(projectName, string.Empty);
                val += projectName;
            }
            else if (key == "GeneralErrorLog")
            {
                // The value is rebuilt from the key part, so "[MAGIC_ENV]GeneralErrorLog =
                // old.log" becomes "[MAGIC_ENV]GeneralErrorLog =* %log%Orders_error.log".
                val = val.Split(new char[] { '=' })[0].Trim() + " =* %log%" + projectName + "_error.log";
            }
            return val;
        }

        /// <summary>
        /// Update the Magic Service with project name and unculsion of IFS keyword
        /// </summary>
        private string UpdateMagicServices(string val, string projectName)
        {
            // Everything up to the first comma is kept and the rest is replaced.
            // "[MAGIC_SERVICES]Route = host1,IFS,," becomes "[MAGIC_SERVICES]Route =
            // host1,IFSOrders,,," for project "Orders".
            val = val.Split(new char[] { ',' })[0] + ",IFS" + projectName + ",,,";
            return val;
        }

        /// <summary>
        /// Update all Magic Logical Names variables.
        /// </summary>
        private string UpdateLogicalNames(string key, string val, string projectPath, string ibpFileName)
        {
            // Matching is case-insensitive, but the key keeps its template casing in the output.
            // Any other key returns val with its backslashes doubled.
            switch (key.ToLower())
            {
                case "currentprojectdir":
                    val = "[MAGIC_LOGICAL_NAMES]" + key + "=" + iBUtility.PathCombine(projectPath, "\\");
                    break;
                case "currentproject":
                    val = "[MAGIC_LOGICAL_NAMES]" + key + "=" + iBUtility.PathCombine(projectPath, ibpFileName);
                    break;
                case "projects":
                    // This uses the parent of the destination directory.
                    val = "[MAGIC_LOGICAL_NAMES]" + key + "=" + iBUtility.PathCombine(new DirectoryInfo(projectPath).Parent.FullName, "\\");
                    break;
            }
            // Every backslash in the whole result is doubled, so C:\p becomes C:\\p.
            return val.Replace("\\", "\\\\");
        }

        /// <summary>
        /// Update the iBolt related data.
        /// </summary>
        private string UpdateMagicIBolt(string key, string val, string projectName, string destPath)
        {
            switch (key.ToLower())
            {
                case "recoverylocation":
                    // The Recovery directory is created while the template is still being read, so
                    // it exists even if writing ifs.ini fails later.
                    string recoveryDirectoryPath = iBUtility.PathCombine(destPath, "Recovery\\");
                    // The key text before '=' is kept and only the value is swapped.
                    val = string.Format("{0}={1}", val.Split('=')[0], recoveryDirectoryPath);
                    if (!Directory.Exists(recoveryDirectoryPath))
                    {
                        Directory.CreateDirectory(recoveryDirectoryPath);
                    }
                    break;
                case "debugserver":
                    // DebugServer is always written as N, whatever value the template held.
                    val = string.Format("{0}={1}", val.Split('=')[0], "N");
                    break;
            }
            return val;
        }
    }
}
