/*
 * Generates a mapper export file. StartGenerate points the shared data provider at the mapper's
 * data, registers a generation expression manager, builds the sub-schemas and then all steps, and
 * serializes the program to a temporary file. That file is copied line by line to the target with
 * each " />" tightened to "/>", and then deleted. Write failures are not thrown; they are kept as
 * text in lastError, which is cleared at the start of each run.
 */
using System;
using System.IO;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.MapperNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    public static class General
    {
        #region public methods
        
        /// <summary>
        /// Empty means the last run recorded no error; callers check it after StartGenerate,
        /// because WriteToXml swallows its exceptions.
        /// </summary>
        public static string lastError = "";

        public static CommonDataProvider DataProvider;

        public static void StartGenerate(Mapper mapper, string exportFilename)
        {
            if (string.IsNullOrEmpty(exportFilename))
            {
                throw new ArgumentException("mapper generate: target file empty.", "targetFile");
            }
            // Temporary name beside the target, e.g. "out.xml" gives "out.xml_tmp".
            string tmpFile = exportFilename + "_tmp";
            DataProvider = mapper.MapperData.CommonData;
            MapperGenerateExpressionManager gMgr = new MapperGenerateExpressionManager(mapper);
            DataProvider.SetMapperExpressionManager(gMgr);
            General.lastError = "";
            CreateSubSchema.CreateSubs(mapper);
            CreateMapperStep.CreateAllStep(mapper);
            WriteToXml(tmpFile, exportFilename);
        }

        #endregion

        #region internal methods

        private static void WriteToXml(string srcFilename, string destFilename)
        {
            // If serializing throws, FixExport and the delete are skipped and the temporary file
            // can remain; FixExport catches its own errors, so the delete still runs after a
            // failed copy.
            try
            {
                //write to the file
                CreateProg.Prog.Ser(srcFilename);
                //Fix the unique things
                FixExport(srcFilename, destFilename);
                // delete tmp file
                File.Delete(srcFilename);
            }
            catch (Exception e)
            {
                lastError = "Error in General:WriteToXml: " + e.Message;
            }
        }

        private static void FixExport(string srcFilename, string destFilename)
        {
            try
            {
                string line, newLine;
                
                using (StreamReader sr = new StreamReader(srcFilename))
                using (StreamWriter sw = new StreamWriter(destFilename))
                {
                    line = "";
                    // line starts as "" only so the loop is entered; ReadLine returns null at end
                    // of file, which ends the loop without writing anything more.
                    while (line != null)
                    {
                        line = sr.ReadLine();

                        // check if line is null(end of file)
                        if (line != null)
                        {
                            newLine = ChangeLine(line);
                            sw.WriteLine(newLine);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                lastError = "Error in General:FixExport: " + e.Message;
            }
        }

        private static string ChangeLine(string lineInput)
        {
            try
            {
                string line;
                // Only the exact text " />" changes, e.g. <a x="1" /> becomes <a x="1"/>.
                line = lineInput;
                //remove space before '/>'
                line = line.Replace(" />", "/>");
                return line;
            }
            catch (Exception e)
            {
                lastError = "Error in General:WriteToXml: " + e.Message;
                return "";
            }
        }  
        
        #endregion
    }
}
