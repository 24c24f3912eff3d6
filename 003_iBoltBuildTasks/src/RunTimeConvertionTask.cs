using System.Collections.Generic;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using TorriMex.iBolt;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Classes;
using System.Linq;
using System.IO;
using System;
using TorriMex.iBolt.NodeTypes.Mapper;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.test;

namespace iBoltBuildTasks
{
    /// <summary>Component definition codes the build tells apart: the mapper step's.</summary>
    enum GeneralDefinition { Mapper = iBStepData.MapperDefinition }

    /// <summary>
    /// Will convert a flow project for execution location
    /// </summary>
    public class RunTimeConvertionTask : Task
    {
        #region Fields and Propeties
        List<ITaskItem>             repositoryFiles;
        /// <summary>
        /// Maps a flow ID to the project-relative path of that flow's Variables.flr.
        /// InitFlowFilesDictionary fills it and CreateRepositoryManager reads it.
        /// </summary>
        Dictionary<int, string>     flowDictionary  = new Dictionary<int, string>();
        string                      projectPath;
        string                      outputPath;
        string                      serverPath;
        RepositoryManager           repositoryManager;
        iBProjectNode               dummyProjNode;
        CommonDataProvider          dataProvider;
        /// <summary>
        /// Flows to covert
        /// </summary>
        ITaskItem[]         sourceFiles         = new ITaskItem[0];

        List<RepositoryType> repositoryToConvert = new List<RepositoryType>() 
        { 
            RepositoryType.ContextVariable,
            RepositoryType.GlobalVariable,
            RepositoryType.UDS,
            RepositoryType.Server
        };
        
        /// <summary>
        /// Files to convert pase path
        /// </summary>
        [Required()]
        public ITaskItem[] SourceFiles
        {
            get { return sourceFiles; }
            // A null value becomes an empty array, so the LINQ queries over sourceFiles never see
            // null.
            set
            {
                if (value != null)
                {
                    sourceFiles = value;
                }
                else
                {
                    sourceFiles = new ITaskItem[0];
                }
            }
        }

        /// <summary>
        /// Gets and sets the project path
        /// </summary>
        public string ProjectPath
        {
            get { return projectPath; }
            set { projectPath = value; }
        }

        /// <summary>
        /// Gets and sets the output path
        /// </summary>
        [Required()]
        public string OutputPath
        {
            get { return outputPath; }
            set { outputPath = value; }
        }

        /// <summary>
        /// Gets and sets the server path
        /// </summary>
        [Required()]
        public string ServerPath
        {
            get { return serverPath; }
            set { serverPath = value; }
        }
        #endregion

        public RunTimeConvertionTask() 
        {
        
        }

        public override bool Execute()
        {
            if(Log!=null)
                Log.LogMessage("RunTimeConvertion Task Started");

            // Outside the studio no package has set the server paths (the expression parser reads its
            // FunctionDescription.xml from the server root).
            iBConstants.SetWorkingDirectory(ServerPath);
            // Create a dummy iBProjectNode the will be hold the project
            // contextvars, globalvars, uds, flws and others files
            dummyProjNode = new iBProjectNode();
            // This must run before CreateRepositoryManager, which reads flowDictionary to register
            // per-flow variable repositories.
            InitFlowFilesDictionary();
            
            // Creare a repository manager object the we will use for holding
            // the Contextvars, globalvars, uds, flws and others files
            repositoryManager = CreateRepositoryManager();

            // Add the reposityry manager to the dummy iBProjectNode
            // We need this for the correct build process
            dummyProjNode.ProjectRepository = repositoryManager;
            // ProjectPath is not Required, yet every item path below is combined with it.
            dummyProjNode.ProjectPath = ProjectPath;

            // Craete data provider that will hold the repository manager
            dataProvider = new CommonDataProvider(dummyProjNode, null, null);

            // First lets covert the repositories of the project
            if (!ConvertRepositoryData())
            {
                return false;
            }

            // Now convert Flows
            if (!ConvertFlowsExpression())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This method act as a dummy for the "Error List" build output
        /// </summary>
        private void GenetaretErrorsForTest()
        {
            ExtNavigateArgs udsArgs = new ExtNavigateArgs(NavigationLocation.UDS);
            udsArgs.StepID = 1;
            udsArgs.UniqueID = 2;
            udsArgs.ParamUniqeID = 3;
            udsArgs.ParamCtrlID = "";
            iBBuildErrorEventArgs argsUDS = new iBBuildErrorEventArgs(Path.Combine(projectPath, "Repositories\\UDS.ibr")
            , "Error", "BP1", "BP1", "Flow1", "Step1", "My Descrption", udsArgs);

            ExtNavigateArgs stepPropertiesArgs = new ExtNavigateArgs(NavigationLocation.StepProperties);
            stepPropertiesArgs.StepID = 1;
            stepPropertiesArgs.UniqueID = 2;
            stepPropertiesArgs.CtrlID = "Message";
            stepPropertiesArgs.ParamUniqeID = 3;
            stepPropertiesArgs.ParamCtrlID = "";
            iBBuildErrorEventArgs argsSP = new iBBuildErrorEventArgs(Path.Combine(projectPath, "Source\\BP1\\Flow1\\Flow.flw")
                , "Error", "BP1", "BP1", "Flow1", "Step1", "Error in step configuration", stepPropertiesArgs);

            ExtNavigateArgs flowStepArgs = new ExtNavigateArgs(NavigationLocation.FlowObjectFocus);
            flowStepArgs.StepID = 1;
            iBBuildErrorEventArgs argsS = new iBBuildErrorEventArgs(Path.Combine(projectPath, "Source\\BP1\\Flow1\\Flow.flw")
                , "Error", "BP1", "BP1", "Flow1", "Step1", "Error in step properties", flowStepArgs);

            ExtNavigateArgs flowArgs = new ExtNavigateArgs(NavigationLocation.FlowProperties);
            flowArgs.StepID = 1;
            iBBuildErrorEventArgs argsF = new iBBuildErrorEventArgs(Path.Combine(projectPath, "Source\\BP1\\Flow1\\Flow.flw")
                , "Error", "BP1", "BP1", "Flow1", "Step1", "Error in flow properties", flowArgs);

            this.BuildEngine.LogErrorEvent(argsUDS);
            this.BuildEngine.LogErrorEvent(argsSP);
            this.BuildEngine.LogErrorEvent(argsS);
            this.BuildEngine.LogErrorEvent(argsF);
        }

        /// <summary>
        /// Build the flows repositories disctinory. In this method we create a reference
        /// between the flowId and its file location on the disk. We will need to this further in the build process
        /// </summary>
        private void InitFlowFilesDictionary()
        {
            IEnumerable<ITaskItem> bpFiles = sourceFiles.Where(bpFile => bpFile.GetMetadata("SubType").Equals("BP Node"));
            foreach (ITaskItem bpItem in bpFiles)
            {
                var bpFileName = Path.Combine(projectPath, bpItem.ItemSpec);
                iBBP bp = iBUtility.FromXml<iBBP>(bpFileName, true);

                // A flow belongs to a BP only when DependentUpon equals the BP item's ItemSpec
                // exactly.
                IEnumerable<ITaskItem> bpFlwFiles = sourceFiles.Where(flowFile => flowFile.GetMetadata("SubType").Equals("BP-Flow Node") && flowFile.GetMetadata("DependentUpon").Equals(bpItem.ItemSpec));
                foreach (ITaskItem flwItem in bpFlwFiles)
                {
                    FlowData flowData = null;
                    // A flow that fails to load is logged and skipped while the loop continues.
                    // Such a flow gets no variables repository.
                    try
                    {
                        flowData = iBUtility.FromXml<FlowData>(Path.Combine(projectPath, flwItem.ItemSpec), true);
                        dummyProjNode.AddFlow(new iBFlowBaseItem(flowData.Properties.ID, flowData.Properties.Name, bp.ID));

                        var dir = Path.GetDirectoryName(flwItem.ItemSpec);
                        // For example, Source\BP1\Flow1\Flow.flw gives
                        // Source\BP1\Flow1\Variables.flr, still relative to the project.
                        var flowVarsPath = Path.Combine(dir, "Variables.flr");

                        // Dictionary.Add throws on a duplicate flow ID. The catch logs it, and the
                        // first path stays, even though AddFlow has already run for the duplicate.
                        this.flowDictionary.Add(flowData.Properties.ID, flowVarsPath);
                    }
                    catch(Exception ex)
                    {
                        if (Log != null)
                        {
                            Log.LogErrorFromException(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creare a repository manager object the we will use for holding
        /// the Contextvars, globalvars, uds, flws and others files
        /// </summary>
        /// <returns>A pointer to the new reoisitory manager </returns>
        private RepositoryManager CreateRepositoryManager()
        {
            // Get the project repositories paths
            IEnumerable<ITaskItem> repositoryFiles = SourceFiles.Where(repoFile => repoFile.GetMetadata("SubType").Equals("Repository Item"));
            this.repositoryFiles = repositoryFiles.ToList();

            // Create repository mangaer and initialize it with the project repositories
            RepositoryManager repositoryManager = new RepositoryManager();
            if (this.repositoryFiles.Count() > 0)
            {
                foreach (var repo in repositoryFiles)
                {
                    string name = Path.Combine(projectPath, repo.ItemSpec);
                    // The repository type comes from the file name alone, so the folder part of
                    // ItemSpec does not affect it.
                    RepositoryType repoType = iBUtility.GetRepositoryEnum(Path.GetFileName(repo.ItemSpec));
                    string repoName = iBUtility.GetRepositoryType(repoType).Type;
                    RepositoryData repoData = RepositoryData.CreateRepositoryData(name,repoName);
                    repositoryManager.AddDataCollection(repoType, repoData);
                }
            }

            // Now add all flow variables volution - We need heve flows volaution be (int)RepositoryType(with Flow id) in the repository manager
            // This will be used for further build and exelction
            if (flowDictionary.Count > 0)
            {
                foreach (KeyValuePair<int, string> kvp in flowDictionary)
                {
                    var name = Path.Combine(projectPath, kvp.Value);
                    RepositoryType repoType = iBUtility.GetRepositoryEnum(Path.GetFileName(kvp.Value));
                    string repoName = iBUtility.GetRepositoryType(repoType).Type;
                    RepositoryData repoData = RepositoryData.CreateRepositoryData(name, repoName);
                    // Flow variable repositories are keyed by flow ID plus type.
                    // ConvertFlowsExpression reads them back with RepositoryType.FlowVariables and the
                    // same ID.
                    repositoryManager.AddDataCollection(kvp.Key, repoData, repoType);
                }
            }

            return repositoryManager;
        }

        private bool ConvertRepositoryData()
        {
            bool retval = true;
            // The repository from with all contain defnition of ib properties, runtime properties and logic
            IEnumerable<ITaskItem> repositoryFiles = this.repositoryFiles.Where(repo => repo.GetMetadata("Filename") == "ContextVariables" || repo.GetMetadata("Filename") == "GlobalVariables" || repo.GetMetadata("Filename") == "UDS" || repo.GetMetadata("Filename") == "Servers");

            foreach (ITaskItem repoFictionary in repositoryFiles)
            {
                RepositoryType reoType = iBUtility.GetRepositoryEnum(Path.GetFileName(repoFictionary.ItemSpec));
                IBuildable repo = (IBuildable)repositoryManager[reoType];
                // A failed build is recorded, but the repository is still saved and the loop
                // continues, so all four are attempted.
                if (!repo.Build(dataProvider))
                {
                    retval = false;
                }

                // For example, OutputPath bin\ and ItemSpec Repositories\UDS.ibr give
                // bin\Repositories\UDS.ibr, which is then combined with projectPath.
                string outputFile = Path.Combine(OutputPath, repoFictionary.ItemSpec);
                if (Log != null)
                {
                    Log.LogMessage(MessageImportance.Normal, "Converting {0}", outputFile);
                }
                (repo as RepositoryData).Save(iBUtility.PathCombine(projectPath,outputFile));

            }
         
            return retval;
        }

        private bool ConvertFlowsExpression()
        {
            bool retval = true;

            // A collectoon of bps
            IEnumerable<ITaskItem> bpFiles = SourceFiles.Where(flowFile => flowFile.GetMetadata("SubType").Equals("BP Node"));

            // A cache that is used to store all the data required duruving the build of flow (Components List for UDS)
            // Bacause we dont like to load the compnents list in every property dialog from the disk
            ComponentListDataProvider genericDataProvider = new ComponentListDataProvider(dataProvider);

            // Generate all map command for the mapper - This is static class. One for all mappers in the project
            MapperGenerateManager generateManager = new MapperGenerateManager(ServerPath + "\\", projectPath + "\\" + OutputPath, this.projectPath);
            // For every BP
            foreach (ITaskItem bpItem in bpFiles)
            {
                var bpFileName = Path.Combine(projectPath, bpItem.ItemSpec);
                iBBP bp = iBUtility.FromXml<iBBP>(bpFileName, true);
                // %%%%%%%%%%%%%%%%%%%
                //Begin Flows Build
                //%%%%%%%%%%%%%%%%%%%
                // Collect all flow objecr that are dependen on the current bp
                IEnumerable<ITaskItem> bpFlwFiles = sourceFiles.Where(flowFile => flowFile.GetMetadata("SubType").Equals("BP-Flow Node") && flowFile.GetMetadata("DependentUpon").Equals(bpItem.ItemSpec));
                // For every flow created a flow object from the flow file
                foreach (ITaskItem flwItem in bpFlwFiles)
                {
                    // Get the flow data from the disk
                    FlowData flowData = null;
                    try
                    {
                        flowData = iBUtility.FromXml<FlowData>(Path.Combine(projectPath, flwItem.ItemSpec), true);
                        // The provider's current flow is switched before building, so the flow,
                        // variable and step builds all see this flow.
                        dataProvider.FlowData = flowData;
                        // build the flw object
                        if (!flowData.Build(dataProvider))
                        {
                            Log.LogMessage(MessageImportance.Normal, "Failed to build flow object");
                            retval = false;
                            // Any flow, variable or step failure returns at once. The remaining
                            // flows and FinishBuilds are then skipped.
                            return retval;
                        }
                        // After the flow has been builded lets get the flow variables and build it
                        IBuildable flowVarRepo = (IBuildable)repositoryManager[RepositoryType.FlowVariables, flowData.Properties.ID];
                        if (!flowVarRepo.Build(dataProvider))
                        {
                            Log.LogMessage(MessageImportance.Normal, "Failed to build flow variable object");
                            retval = false;
                            retval = false;
                            return retval;
                        }
                        var dir = Path.GetDirectoryName(flwItem.ItemSpec);
                        // For example, dir Source\BP1\Flow1 gives
                        // <OutputPath>\Source\BP1\Flow1\Variables.flr. This path is not combined
                        // with projectPath.
                        var flowVarsPath = Path.Combine(this.OutputPath, dir, "Variables.flr");
                        (flowVarRepo as RepositoryData).Save(flowVarsPath);

                        if (Log != null)
                        {
                            Log.LogMessage(MessageImportance.Normal, "Converting {0}", flowVarsPath);
                        }
                    }
                    catch(Exception ex)
                    {
                        if (Log != null)
                        {
                            Log.LogMessage(MessageImportance.Normal, "Failed to deserialize flow object");
                        }
                        retval = false;
                        return retval;
                    }

                    // %%%%%%%%%%%%%%%%%%%
                    //Begin Flows Step Build
                    //%%%%%%%%%%%%%%%%%%%
                    // All all run-time attribute to the flow data object
                    foreach (iBStepData step in flowData.Steps)
                    {
                        Log.LogMessage(MessageImportance.Normal, "Start converting step id {0},step Name {1}", step.Properties.ID, step.Properties.Name);
                        // All map command need to build the flow seperatly in a static class(otherwise when we create an exe, the maps invoker will
                        // be in different static classs that is not connected)
                        if (step.Properties.IFCDefinition == (int)GeneralDefinition.Mapper)
                        {
                            // Full path name to the input file
                            var sourceFile = this.ProjectPath + "\\" + flwItem.ItemSpec.Replace('/', '\\');
                            // Full path name to the output file
                            var destinationFile = this.ProjectPath + "\\" + this.OutputPath + flwItem.ItemSpec;
                            // Generate the map code befor converting the flow
                            generateManager.Build(step, flowData, dataProvider, sourceFile, destinationFile, bp);
                        }
                        else
                        {
                            try
                            {
                                step.Build(dataProvider);
                            }
                            catch (Exception ex)
                            {
                                Log.LogMessage(MessageImportance.Normal, "Failed to convert step id {0},step Name {1}", step.Properties.ID, step.Properties.Name);
                                retval = false;
                                return retval;
                            }
                        }
                    }

                    // %%%%%%%%%%%%%%%%%%%
                    //End Flows Step Build
                    //%%%%%%%%%%%%%%%%%%%
                    // After we have finished converting the flow save it to the ouutput deriction for futher execution
                    try
                    {
                        // A save failure marks the result false, but the loop moves on to the next
                        // flow.
                        iBUtility.ToXml(flowData, Path.Combine(OutputPath, flwItem.ItemSpec), false);
                    }
                    catch (Exception ex)
                    {
                        if(Log != null)
                        {
                            Log.LogErrorFromException(ex);
                        }
                        retval = false;
                    }
                }
                // %%%%%%%%%%%%%%%%%%%
                //End Flows Build
                //%%%%%%%%%%%%%%%%%%%
            }

            // Finish the Map builds - Call code generate at the end
            try
            {
                // This runs after all flows so that code is generated once for every collected
                // map.
                generateManager.FinishBuilds();
            }
            catch (Exception ex)
            {
                if (Log != null)
                {
                    Log.LogErrorFromException(ex);
                }
                retval = false;
            }


            return retval;
        }

        private CommonDataProvider GetDataProvider()
        {
            return dataProvider;
        }
    }
}
