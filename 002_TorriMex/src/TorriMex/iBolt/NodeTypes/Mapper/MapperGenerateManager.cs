/*
 * Generates code for mapper steps in two phases. The constructor wipes and recreates the project's
 * mappergenerate and exp folders. Each Build call loads one step's mapper definition, writes an
 * export file for it and records that file's path. FinishBuilds then writes a sequence file
 * listing every recorded export and an ini file that points to it, and runs the installation
 * folder's executable with that ini, blocking until the process exits. Folder and process errors
 * are shown in a message box and are not rethrown.
 */
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System;
using System.Windows.Forms;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Generate.MapperGenerate.Logic;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.NodeTypes.Mapper
{
    public class MapperGenerateManager
    {
        /// <summary>
        /// Export files produced by Build, kept in call order; FinishBuilds does nothing while this
        /// list is empty.
        /// </summary>
        private List<string> generatedPathList;
        private string InstallationFolder;
        private string OutputfilesFolder;
        private string ProjectFolder;

        public MapperGenerateManager(string installationFolder, string outputfilesFolder, string projectFolder)
        {
            this.ProjectFolder = projectFolder;
            this.InstallationFolder = installationFolder;
            this.OutputfilesFolder = outputfilesFolder;
            generatedPathList = new List<string>();
            // Deleting before creating means the exp folder holds only the files from this
            // instance's Build calls.
            killFolders();
            createFolders();
        }
        public void Build(iBStepData stepData, FlowData flowData, CommonDataProvider dataProvider, string flowFilePath, string outputFlowFilePath, iBBP bpData)
        {
            int bpId = bpData.ID;
            int stepID = stepData.Properties.ID;
            string stepName = stepData.Properties.Name;
            int flowID = flowData.Properties.ID;
            string flowName = flowData.Properties.Name;
            iBMapperData mapperData = new iBMapperData(stepData, dataProvider, flowFilePath, bpId);
            // For a flow file C:\p\flows\f.xml this yields C:\p\flows\, so the mapper definition
            // read for step 7 is C:\p\flows\mapper_7.xml.
            string sourcePath = getPorjectSourceFolder(flowFilePath);
            MapperNS.Mapper mymapper = new MapperNS.Mapper(sourcePath + "mapper_" + stepID + ".xml", mapperData);
            mymapper.StartWithoutGUI();

            string expPath = ProjectFolder + @"\mappergenerate\exp\";
            // For business process 3, flow 12 and step 7 the file is
            // ProjectFolder\mappergenerate\exp\3_12_7.Exp; the three IDs keep the files of
            // different steps apart.
            expPath = expPath + bpId + "_" + flowID + "_" + stepID + ".Exp";
            generatedPathList.Add(expPath);
            General.StartGenerate(mymapper, expPath);

        }
        public void FinishBuilds()
        {
            if (generatedPathList.Count > 0)
            {
                // The order matters: the ini written next refers to the sequence file, and the
                // process started last reads the ini.
                createBuilderautoTXT();
                createBuilderINI();
                callUniStudio();
            }

        }
        private void killFolders()
        {
            try
            {
                string temppath = ProjectFolder + @"\mappergenerate";
                if (Directory.Exists(temppath))
                    Directory.Delete(temppath, true);
                temppath = ProjectFolder + @"\mappergenerate\exp";
                if (Directory.Exists(temppath))
                    Directory.Delete(temppath, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void createFolders()
        {
            try
            {
                string temppath = ProjectFolder + @"\mappergenerate";
                if (!Directory.Exists(temppath))
                    Directory.CreateDirectory(temppath);
                temppath = ProjectFolder + @"\mappergenerate\exp";
                if (!Directory.Exists(temppath))
                    Directory.CreateDirectory(temppath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private string getPorjectSourceFolder(string flowFilePath)
        {
            string temppath = flowFilePath;
            // A path without any backslash gives LastIndexOf -1, and Substring then throws
            // ArgumentOutOfRangeException, which Build does not catch.
            temppath = temppath.Substring(0, temppath.LastIndexOf("\\")) + "\\";
            return temppath;

        }
        private void createBuilderautoTXT()
        {
            // Option string appended to every import line of the sequence file.
            string var = ",OverwriteMainProgram=Y ImportFolderInfo=Y OverwritePulldownMenu=Y OverwriteContextMenu=Y";
            // File.CreateText replaces any earlier file. The lines go in this order: the project
            // file, the shared component template, each generated export in Build order, and
            // finally the ECF output line.
            StreamWriter q = File.CreateText(InstallationFolder + @"temp\builderauto.txt");
            q.WriteLine("Project," + ProjectFolder + @"\mappergenerate\iboltmapping.edp");
            q.WriteLine("Import," + InstallationFolder + @"templates\mapper\comps.exp" + var);
            foreach (string s in generatedPathList)
            {
                q.WriteLine("import," + s + var);
            }
            q.WriteLine("ECF," + ProjectFolder + @"\mappergenerate\iboltmapping.ecf");
            q.Close();

        }
        private void createBuilderINI()
        {
            StreamWriter q = File.CreateText(iBUtility.PathCombine(InstallationFolder, @"temp\builder.ini"));
            q.WriteLine("@" + ProjectFolder + @"\DBMS.INI");
            q.WriteLine(@"[MAGIC_ENV]AutomaticProcessingMode=B");
            // Points the batch run at the sequence file written by createBuilderautoTXT, and at a
            // log file in the same temp folder.
            q.WriteLine(@"[MAGIC_ENV]AutomaticProcessingSequenceFile = *" + InstallationFolder + @"temp\builderauto.txt");
            q.WriteLine(@"[MAGIC_ENV]AutomaticProcessingLogFile = *" + InstallationFolder + @"temp\log");
            q.WriteLine(@"[MAGIC_ENV]ActivateRequestsServer = N");
            q.Close();
        }
        private void callUniStudio()
        {
            try
            {
                string uniStudioAddresss = iBUtility.PathCombine(InstallationFolder, @"uniStudio.exe");
                Process proc = new Process();
                proc.StartInfo.FileName = uniStudioAddresss;
                proc.StartInfo.UseShellExecute = false;
                // The ini path is quoted so that an installation path containing spaces stays a
                // single argument.
                proc.StartInfo.Arguments = "\"@" + iBUtility.PathCombine(InstallationFolder, @"temp\builder.ini") + "\"";
                proc.Start();
                // Blocks until the external build process ends, so FinishBuilds returns only after
                // the process has finished.
                proc.WaitForExit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

    }
}
