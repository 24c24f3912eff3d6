/*
 * Groups a mapper's destination schemas into tasks, kept in the static LeadSchemasCollection, that
 * CreateSubs rebuilds on each call. Hierarchy-type destinations each get their own root task, and
 * DeepInto walks that schema's field tree, hanging a child task on the current task for every
 * connected struct field. Other destinations are grouped by the source schema of the first
 * connection on their root field: they join the first task with that source, or start a new task.
 * FindSchema resolves source IDs and turns lookup exceptions into null. Failures are written to
 * General.lastError, not thrown.
 */
using System;
using System.Collections.Generic;
using TorriMex.iBolt.MapperNS;
using System.Windows;
using System.Reflection.Emit;
using System.Xml.Serialization;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic
{
    #region TaskSchema
    /// <summary>
    /// One unit of generation work: an optional source schema, the destination schemas it feeds
    /// and, for hierarchy roots, nested child tasks.
    /// </summary>
    class TaskSchema
    {
        public int ID;
        public Schema SourceSchema;
        public List<Schema> DestinationsSchemasListCollection;
        /// <summary>
        /// Filled only by DeepInto, so only tasks under a hierarchy root have children; it stays
        /// null until the first child is added.
        /// </summary>
        public List<TaskSchema> ChieldTasksListCollection;
        /// <summary>
        /// Set only on child tasks, to the Identifier of the struct field that created them.
        /// </summary>
        public string ComplexIdentifire;
        public bool isRootHyrarchi = false;
    }
    #endregion End - TaskSchems

    internal static class CreateSubSchema
    {
        /// <summary>
        /// Rebuilt from empty on every CreateSubs call, so callers must read it after CreateSubs
        /// returns.
        /// </summary>
        public static List<TaskSchema> LeadSchemasCollection = new List<TaskSchema>();
        /// <summary>
        /// Never reset, so IDs keep rising across CreateSubs calls; only root hierarchy tasks take
        /// one, and all other tasks keep ID 0.
        /// </summary>
        static int lastId = 0;

        public static void CreateSubs(Mapper mapper)
        {
            LeadSchemasCollection = new List<TaskSchema>(); 

            try
            {
                foreach (Schema destSchema in mapper.DestinationSchemas)
                {
                    //  Add Only Hyrarchies top Schemas
                    if (MapperDefines.IsHyrarchyType(destSchema._schemaType))
                    {
                        TaskSchema taskSchema = new TaskSchema();
                        taskSchema.ID = ++lastId;
                        taskSchema.SourceSchema = null;
                        if (taskSchema.DestinationsSchemasListCollection == null)
                            taskSchema.DestinationsSchemasListCollection = new List<Schema>();
                        taskSchema.DestinationsSchemasListCollection.Add(destSchema);
                        taskSchema.isRootHyrarchi= true; 
                        
                        LeadSchemasCollection.Add(taskSchema);

                        //recho Of sons
                        DeepInto(mapper, destSchema.RootField, ref taskSchema);
                        // Hierarchy roots are never merged with source-grouped tasks, because
                        // their SourceSchema stays null.
                        continue;

                    }
                    // If the root field has no connections, indexing throws; the catch then
                    // records the error and skips every remaining destination schema, keeping the
                    // tasks already added.
                    var connections = mapper.GetConnections(destSchema.RootField);
                    //  Get only the first source that coonect to the roor field
                    int sourceSchemaID = connections[0].connectionData.SourceSchemaID;
                    Schema sourceSchema = FindSchema(mapper, sourceSchemaID);

                    //  Find Existing Schema
                    bool isFind = false;
                    // A null source, for example from a failed lookup, is never matched, so each
                    // such destination starts its own new task.
                    if (sourceSchema != null)
                        foreach (TaskSchema task in LeadSchemasCollection)
                            if (task.SourceSchema == sourceSchema)
                            {
                                task.DestinationsSchemasListCollection.Add(destSchema);
                                isFind = true;
                                break;
                            }
                    //  Create New Schema
                    if (!isFind)
                    {
                        // No ID is assigned here, and ChieldTasksListCollection stays null.
                        TaskSchema taskSchema = new TaskSchema();
                        taskSchema.SourceSchema = sourceSchema;
                        taskSchema.DestinationsSchemasListCollection = new List<Schema>();
                        taskSchema.DestinationsSchemasListCollection.Add(destSchema);
                        LeadSchemasCollection.Add(taskSchema);
                    }
                }
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateSubSchema:CreateSubs: " + ex.Message;
            }
        }

        /// <summary>
        /// Recurses depth-first over arrayFieldsSons. A struct son with at least one connection
        /// creates a child task whose source comes from its first connection, and that son's
        /// subtree then recurses under the new task. Any other son recurses under the current task.
        /// </summary>
        static void DeepInto(Mapper mapper, Field parentField, ref TaskSchema taskSchema)
        {
            // Siblings that are not connected structs recurse under the parent task.
            TaskSchema newTaskSchema = taskSchema;
            foreach (Field fieldSon in parentField.arrayFieldsSons)
            {
                // Reset for each son so that a child task created for an earlier sibling does not
                // become the parent of later siblings.
                newTaskSchema = taskSchema;
                if (fieldSon.nodeType == MapperNS.NodeType.Struct)
                {
                    var connections = mapper.GetConnections(fieldSon);
                    if (connections.Length > 0)
                    {
                        var con = connections[0];
                        Schema selectSchema = FindSchema(mapper, con.connectionData.SourceSchemaID);

                        if (taskSchema.ChieldTasksListCollection == null)
                            taskSchema.ChieldTasksListCollection = new List<TaskSchema>();

                        newTaskSchema = new TaskSchema();
                        taskSchema.ChieldTasksListCollection.Add(newTaskSchema);
                        newTaskSchema.SourceSchema = selectSchema;
                        newTaskSchema.ComplexIdentifire = fieldSon.Identifier;
                    }
                }
                DeepInto(mapper, fieldSon, ref newTaskSchema);
            }
        }

        /// <summary>
        /// Returns null instead of throwing when GetSchema fails, and leaves the message in
        /// General.lastError.
        /// </summary>
        private static Schema FindSchema(Mapper mapper, int sourceSchemaID)
        {
            try
            {
                return mapper.Details.GetSchema(sourceSchemaID);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in CreateSubSchema:FindSchema: " + ex.Message;
                return null;
            }
        }
    }
}
