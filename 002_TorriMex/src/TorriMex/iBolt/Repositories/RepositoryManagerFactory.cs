/*
 * Builds a RepositoryManager for a project folder by scanning the disk. Every .ibr file under the
 * repository subfolder becomes a data collection keyed by the repository type its file name maps
 * to. Each folder whose name starts with BP then adds its variables, keyed by the BP's ID. Each
 * Flow folder below a BP adds its variables and errors, keyed by the flow's ID. The flow
 * definitions read along the way are returned through the out parameter as flow items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.NodeTypes.Flow;


namespace TorriMex.iBolt.Repositories
{
    public sealed class RepositoryManagerFactory
    {
        public static RepositoryManager Create(String projectFolder, out iBFlowBaseItem[] projectFlowItems)
        {
            // A null or empty folder is rejected before any disk access.
            if (String.IsNullOrEmpty(projectFolder))
            {
                throw new ArgumentNullException("projectPath");
            }
            // A missing folder gives an ArgumentException that names the path, instead of the
            // DirectoryNotFoundException the directory scans below would throw.
            if (Directory.Exists(projectFolder) == false)
            {
                throw new System.ArgumentException("project path does not exists. path: " + projectFolder);
            }
            // The manager and the .ibr scan both use this path. If the repository subfolder is
            // missing, GetFiles throws DirectoryNotFoundException.
            var repositoriesPath = iBUtility.PathCombine(projectFolder, iBConstants.RepositoryFolder);
            RepositoryManager projectRepository = new RepositoryManager(repositoriesPath);
            AddRepositoriesData(repositoriesPath, projectRepository);
            projectFlowItems = AddBPsData(projectFolder, projectRepository);
            return projectRepository;
        }

        private static void AddRepositoriesData(string repositoriesPath, RepositoryManager projectRepository)
        {
            FileInfo[] repsFiles = GetRepositoriesFiles(repositoriesPath);
            foreach (var fi in repsFiles)
            {
                // Only the file name, not the subfolder, decides the repository type. Two .ibr
                // files with the same name in different subfolders therefore map to the same type.
                RepositoryType repType = iBUtility.GetRepositoryEnum(System.IO.Path.GetFileName(fi.FullName));
                string dataType = iBUtility.GetRepositoryType(repType).Type;
                var repData = RepositoryData.CreateRepositoryData(fi.FullName, dataType);
                projectRepository.AddDataCollection(repType, repData);
            }
            
        }

        /// <summary>
        /// For each BP folder, adds its variables keyed by the BP ID, then each flow's variables
        /// and errors keyed by the flow ID.
        /// </summary>
        private static iBFlowBaseItem[] AddBPsData(String projectFolder, RepositoryManager projectRepository)
        {
            List<iBFlowBaseItem> projectFlows = new List<iBFlowBaseItem>();
            // The search is recursive, so folders named BP* at any depth are visited, including
            // ones inside the repository folder.
            DirectoryInfo[] BPsFolders = GetBPDirectories(projectFolder);
            foreach (var fi in BPsFolders)
            {
                // Each BP folder must hold a .bp file and a BPVariables.bpr at its top level.
                // Otherwise indexing the empty GetFiles result throws IndexOutOfRangeException.
                var bp = GetBPDefinitions(fi.FullName);
                var bpvarsFile = GetBPVariables(fi.FullName);
                RepositoryType varType = iBUtility.GetRepositoryEnum(System.IO.Path.GetFileName(bpvarsFile.FullName));
                string varDataType = iBUtility.GetRepositoryType(varType).Type;
                var varRepData = RepositoryData.CreateRepositoryData(bpvarsFile.FullName, varDataType);
                // The BP's variables use the two-argument overload, keyed by the BP ID as a
                // string. Flow collections below also pass their type.
                projectRepository.AddDataCollection(bp.ID.ToString(), varRepData);

                // The BP's ID goes into each FlowFiles entry. The flow's own ID is read from its
                // definition file.
                var flowsFiles = GetBPFlowsFiles(fi.FullName, bp.ID);
                foreach (var flowFiles in flowsFiles)
                {
                    // The definition is parsed first, because its ID and name build the flow item
                    // and key the flow's variable and error collections.
                    var flowData = iBUtility.FromXml<FlowData>(flowFiles.FlowDefFile, true);
                    iBFlowBaseItem flowItem = new iBFlowBaseItem(flowData.Properties.ID, flowData.Properties.Name, bp.ID);
                    projectFlows.Add(flowItem);
                    // Variables and errors go through the same steps. Each file's name picks its
                    // type, and both are added under the same flow ID with that type passed
                    // alongside.
                    foreach (string flowFile in new[] { flowFiles.FlowVariablesFile, flowFiles.FlowErrorsFile })
                    {
                        varType = iBUtility.GetRepositoryEnum(System.IO.Path.GetFileName(flowFile));
                        varDataType = iBUtility.GetRepositoryType(varType).Type;
                        varRepData = RepositoryData.CreateRepositoryData(flowFile, varDataType);
                        projectRepository.AddDataCollection(flowData.Properties.ID, varRepData, varType);
                    }
                }
            }

            return projectFlows.ToArray();
        }

        

        #region getFilesMethods

        private static FileInfo[] GetRepositoriesFiles(string repositoryFolder)
        {
            DirectoryInfo dir = new DirectoryInfo(repositoryFolder);
            // Matches .ibr files in the repository folder and all its subfolders.
            return dir.GetFiles("*.ibr", SearchOption.AllDirectories);
        }

        private static System.IO.DirectoryInfo[] GetBPDirectories(String projectFolder)
        {
            DirectoryInfo dir = new DirectoryInfo(projectFolder);
            return   dir.GetDirectories("BP*",SearchOption.AllDirectories);
        }

        private static iBBP GetBPDefinitions(String bpFolder)
        {
            DirectoryInfo dir = new DirectoryInfo(bpFolder);
            var bpFile = dir.GetFiles("*.bp", SearchOption.TopDirectoryOnly);
            return iBUtility.FromXml<iBBP>(bpFile[0].FullName, true);
        }

        private static System.IO.FileInfo GetBPVariables(string bpFolder)
        {
            DirectoryInfo dir = new DirectoryInfo(bpFolder);
            // Only the exact name BPVariables.bpr matches. The first match is returned.
            var bpvarsFile = dir.GetFiles("BPVariables.bpr", SearchOption.TopDirectoryOnly);
            return bpvarsFile[0];
        }

        /// <summary>
        /// Every Flow* folder at any depth under the BP folder yields an entry with the fixed names
        /// Flow.flw, Variables.flr and Errors.flr. These paths are combined without checking that
        /// the files exist.
        /// </summary>
        private static FlowFiles[] GetBPFlowsFiles(string bpFolder, int bpId)
        {
            DirectoryInfo dir = new DirectoryInfo(bpFolder);
            DirectoryInfo[] dirArr = dir.GetDirectories("Flow*", SearchOption.AllDirectories);
            List<FlowFiles> flowFiles = new List<FlowFiles>();
            // When no Flow folder is found, the list stays empty, so the BP contributes no flows
            // or flow collections.
            if (dirArr != null && dirArr.Count() > 0)
            {
                foreach (var flowDir in dirArr)
                {
                    flowFiles.Add(new FlowFiles(bpId,
                                        iBUtility.PathCombine(flowDir.FullName, "Flow.flw"),
                                        iBUtility.PathCombine(flowDir.FullName, "Variables.flr"),
                                        iBUtility.PathCombine(flowDir.FullName, "Errors.flr")));
                }
                
            }
            return flowFiles.ToArray();
        }

        #endregion

        /// <summary>
        /// Groups the three file paths of one flow folder. Its first field receives the BP ID that
        /// GetBPFlowsFiles passes in.
        /// </summary>
        private struct FlowFiles
        {
            public int FlowId ;
            public string FlowDefFile ;
            public string FlowVariablesFile;
            public string FlowErrorsFile;

            public FlowFiles(int flowId, string flowDefFile, string flowVariablesFile, string flowErrorsFile)
            {
                FlowId = flowId;
                FlowDefFile = flowDefFile;
                FlowVariablesFile = flowVariablesFile;
                FlowErrorsFile = flowErrorsFile;
            }
        }

        
    }
}
