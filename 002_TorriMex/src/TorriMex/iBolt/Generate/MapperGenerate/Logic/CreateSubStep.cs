/*
 * Builds the sub tasks of the generated program and attaches them under CreateProg.FirstTask, so
 * the first task must be built beforehand. Each lead schema with at least one destination gets one
 * task. When the first destination's schema type is hierarchical, the task tree follows the
 * schema's child list recursively. Each task resets the shared CreateProg counters, gets its
 * header and standard units, and has its body built by visitors over the source and each
 * destination schema. CreateProg.Task and the unit fields are overwritten per task, so a parent
 * task is held in a local while its children are built.
 */
using System;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic{
    class CreateSubStep
    {
        /// <summary>
        /// Cleared before the source schema is built. If it is true after the destinations are
        /// built, BuildTask closes the source block with an end-block line.
        /// </summary>
        public static bool SourceBlockOpen = false;
        public static bool DestinationBlockOpen = false;

        /// <summary>
        /// call for every udt step
        /// </summary>
        public static void InsertSubTask()
        {
            try
            {
                TaskLogic task;
                // Lead schemas with no destinations get no task at all.
                foreach (TaskSchema _taskSchema in CreateSubSchema.LeadSchemasCollection)
                {
                    if (_taskSchema.DestinationsSchemasListCollection.Count > 0)
                    {
                        task = null;
                        if (MapperDefines.IsHyrarchyType(_taskSchema.DestinationsSchemasListCollection[0]._schemaType))
                            task = InsertSubTaskHyrarchi(_taskSchema);
                        else
                        {
                            InsertSubTask_General(_taskSchema);
                            task = CreateProg.Task;
                        }
                        CreateProg.FirstTask.AddTask(task);
                    }
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateSubStep:IsertSubTask: " + ex.Message;
            }
        }

        /// <summary>
        /// Builds this schema's task, then builds each child's subtree and adds it under this task
        /// in list order. For example, a schema with children B and C gives a task holding B's and
        /// C's tasks. Children are not checked for destinations. Returns null when an exception is
        /// caught.
        /// </summary>
        public static TaskLogic InsertSubTaskHyrarchi(TaskSchema tempSubSchema)
        {
            TaskLogic GetparentTask, child_Task;
            try
            {
                InsertSubTask_General(tempSubSchema);
                GetparentTask = CreateProg.Task;
                if (tempSubSchema.ChieldTasksListCollection != null)
                    foreach (TaskSchema childsubSchema in tempSubSchema.ChieldTasksListCollection)
                    {
                        child_Task = InsertSubTaskHyrarchi(childsubSchema);
                        GetparentTask.AddTask(child_Task);
                    }
                return GetparentTask;
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateSubStep:IsertSubTask: " + ex.Message;
            }
            return null;
        }

        /// <summary>
        /// Resets the per-task counters, so expression, I/O and form numbers restart in each task,
        /// while general fields continue from the first task's total. The header struct is applied
        /// with UpdateObj only after the body is built. A root hierarchy schema gets a task with
        /// the standard units but no body.
        /// </summary>
        public static void InsertSubTask_General(TaskSchema tempSubSchema)
        {
            try
            {
                // clear Last fld creat new task
                CreateProg.LastFldTask = 0;
                CreateProg.LastIo = 0;
                CreateProg.LastForm = 0;
                CreateProg.LastFld_General = CreateProg.LastFld_General_FirstTask;
                CreateProg.LastExp = 0;

                SubStepPropertyes(tempSubSchema);
                CreateProg.InitGeneralTask(CreateProg.Task);
                if (!tempSubSchema.isRootHyrarchi)
                {
                    BuildTask(tempSubSchema);
                }
                CreateProg.Task.UpdateObj(CreateProg.TaskStructSet);
                CreateProg.LogicUnitRM.SetTotalVars(CreateProg.LastFldTask, CreateProg.LastFldTask);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateSubStep:IsertSubTask_General: " + ex.Message;
            }
        }

        /// <summary>
        /// Starts a new header struct and an empty CreateProg.Task. The description is the schema's
        /// ComplexIdentifire when not empty, otherwise the first destination's name. A schema with
        /// no source is named 'xsd', and one with a source but neither value gets no description.
        /// </summary>
        private static void SubStepPropertyes(TaskSchema tempSubSchema)
        {
            try
            {
                CreateProg.TaskStructSet = new TaskStruct();
                if (tempSubSchema.SourceSchema != null)
                {
                    if (!string.IsNullOrEmpty(tempSubSchema.ComplexIdentifire))
                        CreateProg.TaskStructSet.HeaderDescription = tempSubSchema.ComplexIdentifire;
                    else if (tempSubSchema.DestinationsSchemasListCollection != null && tempSubSchema.DestinationsSchemasListCollection.Count > 0)
                    {
                        // The first destination names the task only when one exists; child schemas
                        // may have none.
                        CreateProg.TaskStructSet.HeaderDescription = tempSubSchema.DestinationsSchemasListCollection[0].Name;
                    }
                }
                else
                {
                    CreateProg.TaskStructSet.HeaderDescription = "xsd";
                }

                var dt = DateTime.Now;
                CreateProg.TaskStructSet.HeaderLastModified_Date = "734128"; // "שינוי אחרון"
                CreateProg.TaskStructSet.HeaderLastModified_Time = dt.TimeOfDay.ToString();
                CreateProg.TaskStructSet.HeaderLastModifiedDate = dt.Day + "//" + dt.Month + "//" + dt.Year;
                CreateProg.TaskStructSet.HeaderLastModifiedTime = dt.TimeOfDay.ToString();
                CreateProg.Task = new TaskLogic();
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateSubStep:SubStepPropertyes: " + ex.Message;
            }
        }

        /// <summary>
        /// Builds the task body. The source gets the task-properties visitor and its variables,
        /// plus a source builder only when its type is not hierarchical. Each destination, in list
        /// order, gets its variables, the multi-update and an opened block condition, then the
        /// update-vars and destination visitors. Its block condition is closed before the next
        /// destination, so every open is paired with a close.
        /// </summary>
        private static void BuildTask(TaskSchema subSchema)
        {
            try
            {
                if (subSchema.SourceSchema != null)
                {
                    SourceBlockOpen = false;
                    //TaskPropertyes
                    TaskPropertyes_ _propertyes = new TaskPropertyes_();
                    subSchema.SourceSchema.Build(_propertyes);
                    CoreVariablesGeneral.InsertVariablesGeneral(subSchema.SourceSchema);
                    // if hierarchy - Source Locked For Update
                    // else - create read for source
                    if (!MapperDefines.IsHyrarchyType(subSchema.SourceSchema._schemaType))
                    {
                        //Source
                        SourceBuilder_ _SourceX = new SourceBuilder_();
                        subSchema.SourceSchema.Build(_SourceX);
                    }
                }
                foreach (Schema _destinationSchemai in subSchema.DestinationsSchemasListCollection)
                {
                    CoreVariablesGeneral.InsertVariablesGeneral(_destinationSchemai);
                    ComplexDefinition.MultyUpdate(_destinationSchemai.RootField);
                    ComplexDefinition.OpenBlockCondition(_destinationSchemai.RootField);
                    //UpdateDestinationVars
                    UpdateDestinationVars_ _UpdateDestinetionVars = new UpdateDestinationVars_();
                    _destinationSchemai.Build(_UpdateDestinetionVars);
                    //Destination
                    DestinationBuilder_ _DestinetionX = new DestinationBuilder_();
                    _destinationSchemai.Build(_DestinetionX);
                    ComplexDefinition.CloseBlockCondition();
                }
                // The end-block line is added after all destination lines.
                if (subSchema.SourceSchema != null && SourceBlockOpen)
                {
                    CreateProg.LogicLineEndBlock = new LogicLineEndBlkLogic();
                    CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineEndBlock);
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateSubStep:BuildTask: " + ex.Message;
            }
        }
    }
}
