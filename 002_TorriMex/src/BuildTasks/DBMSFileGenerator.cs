using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TorriMex.iBolt.RcToolWindow;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Build.ProjectPeripheral;

namespace BuildTasks
{
    /// <summary>
    /// Writes DBMS.ini, one "[MAGIC_GATEWAYS]MGDBnn= &lt;gateway dll&gt;" line per distinct DBMS
    /// code used by the project's Database resources.
    /// </summary>
    public class DBMSFileGenerator : PeripheralsBase
    {
        /// <summary>
        /// Get the list of DBMS filters from the resources file
        /// </summary>
        /// <param name="resourceFilePath"></param>
        /// <param name="iBoltRootPath"></param>
        /// <returns></returns>
        private List<string> GetDBMSProperties(string resourceFilePath, string iBoltRootPath)
        {
            // validate the path
            if (!File.Exists(resourceFilePath))
            {
                // Thrown before anything is read, so a missing resources file never yields an
                // empty gateway list.
                throw new ArgumentException("resourceFilePath not found. file: " + resourceFilePath, "resourceFilePath");
            }

            // validate the iBolt Root Path
            if (!Directory.Exists(iBoltRootPath))
            {
                // The root path is the base of every gateway dll path below, so it must exist
                // first.
                throw new ArgumentException("iBoltRootPath not found. file: " + iBoltRootPath, "iBoltRootPath");
            }

            //DBMS filters values
            Dictionary<string, string> dbSpecification =
                                new Dictionary<string, string>()
                                {
                                    { "02","MGDB01= " + iBUtility.PathCombine(iBoltRootPath, "Gateways\\MGPervasiveSQL.dll")},
                                    { "07","MGDB06= " + iBUtility.PathCombine(iBoltRootPath, "Gateways\\mgdb2400.DLL")},
                                    { "14","MGDB13= " + iBUtility.PathCombine(iBoltRootPath, "Gateways\\mgOracle.dll")},
                                    { "19","MGDB18= " + iBUtility.PathCombine(iBoltRootPath, "Gateways\\mgdb2.DLL")},
                                    { "20","MGDB19= " + iBUtility.PathCombine(iBoltRootPath, "Gateways\\mgodbc.dll")},
                                    { "21","MGDB20= " + iBUtility.PathCombine(iBoltRootPath, "Gateways\\mgmssql.dll")},
                                };

            // DBMS filter list
            List<string> dbFilters = new List<string>();

            // Stays null when the XML cannot be turned into settings, which leaves the filter list
            // empty.
            iBResourceSettings iBResourceSettings = null;
            // Resource element
            ResourceElement resourceElement = null;

            string DBMSvalue = string.Empty;
            // Deserialize from xml to object
            iBResourceSettings = iBUtility.FromXml<iBResourceSettings>(resourceFilePath, true);
            // Get the "Database" resource from resource object
            if (iBResourceSettings != null)
            {
                // Only the resource named "Database" is read; any other resource adds no gateway
                // line.
                resourceElement = iBResourceSettings.GetResourceByName("Database");
                if (resourceElement != null)
                {
                    // fetch the properties from the each DataSource object
                    foreach (iBResourceMainDef resourceDefinition in resourceElement.ResourceDefinitionList)
                    {
                        // Get the value("02", "07", "14" etc) from "DBMS" property from DataSource object
                        DBMSvalue = resourceDefinition.GetPropertyValueByName("DBMS");
                        //lookup for the value in Dictionary object and fetch the entry..
                        if (DBMSvalue != null && DBMSvalue != string.Empty)
                        {
                            // A DBMS code that is not one of the six dictionary keys adds no
                            // gateway line. For
                            // example, code "21" gives "[MAGIC_GATEWAYS]MGDB20=
                            // <root>\Gateways\mgmssql.dll".
                            string dbEntry;
                            if (dbSpecification.TryGetValue(DBMSvalue, out dbEntry))
                            {
                                dbFilters.Add("[MAGIC_GATEWAYS]" + dbEntry);
                            }
                        }
                    }
                }
            }


            //Remove the duplicate entries and return the result
            return dbFilters.Distinct().ToList();
        }


        /// <summary>
        ///  Create the DBMS ini file
        /// </summary>
        /// <param name="currentProjectPath"> "c:\work\iBolt\test\junk2"</param>
        /// <param name="iBoltRootPath">"c:\Work\Application\iBolt"</param>
        /// <returns>True on Success; False otherwise</returns>
        public bool CreateDBMSIniFile(string currentProjectPath, string iBoltRootPath)
        {
            // Status is reported before the resources file is checked, so listeners see this even
            // when the method returns false.
            OnStatusUpdated(new StatusEventArgs("Creating DBMSFile"));
            // the resultant DBMS.ini file path..
            string resultFileName = string.Empty;
            // the resources.xml file path
            string resourceFile = string.Empty;
            
            // the DBMD.ini  file content..
            List<string> dbmsFilterValues = null;
            // tempory dbms line
            string dbmsValue = string.Empty;

            // get the resources.xml file..
            resourceFile = iBUtility.PathCombine(currentProjectPath, "resources.xml");
            // Without resources.xml no DBMS.ini is written and any existing one is left in place.
            if (!File.Exists(resourceFile))
            {
                OnStatusUpdated(new StatusEventArgs("Started creating DBMS file"));
                return false;
            }            

            // Called outside the try, so a missing root path reaches the
            // caller as an exception instead of false.
            dbmsFilterValues = GetDBMSProperties(resourceFile, iBoltRootPath);

            try
            {
                // Resultant ini file name..                
                resultFileName = iBUtility.PathCombine(currentProjectPath, "\\DBMS.ini");
                // File.Delete does not throw when the file is absent, so a missing old file is
                // fine.
                File.Delete(resultFileName);

                // Create(replace) a DBMS.ini file.
                if (dbmsFilterValues.Count > 0)
                {
                    // When no gateways were found the old file is deleted and none is written, yet
                    // the method still returns true.
                    using (StreamWriter sw = new StreamWriter(resultFileName))
                    {

                        // Write each line as [MAGIC_GATEWAYS]DBMS
                        foreach (string line in dbmsFilterValues)
                        {
                            sw.WriteLine(line);
                        }
                    }
                }
                OnStatusUpdated(new StatusEventArgs("DBMSFile was successfully created"));
                return true;
            }
            catch (Exception)
            {
                // catch the exception if any
                return false;
            }

        }




    }
}
