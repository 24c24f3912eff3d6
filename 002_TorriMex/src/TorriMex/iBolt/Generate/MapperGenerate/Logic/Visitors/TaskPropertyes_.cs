/*
 * Visitor pass that sets task-level properties on CreateProg.TaskStructSet according to schema
 * type. FlatFile, DataBase, ODS and Variable schemas are delegated to their _TaskPropertyes
 * classes, while the XSD, Template, UDS and CallFlow overloads are empty and leave TaskStructSet
 * untouched. Errors are written to General.lastError rather than thrown.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;






namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors
{
    class TaskPropertyes_ : Visitor
    {
        /// <summary>
        /// Each delegate writes straight into the shared CreateProg.TaskStructSet; nothing is
        /// returned.
        /// </summary>
        public override void Build(TorriMex.iBolt.MapperNS.Schemas.FlatFileNS.FlatFile schema)
        {
            try
            {
                FlatFile_TaskPropertyes.InsertPropertyes(schema);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in TaskPropertyes_ :Build: " + ex.Message;
            }
        }
        /// <summary>
        /// XSD schemas keep whatever task properties TaskStructSet already holds.
        /// </summary>
        public override void Build(TorriMex.iBolt.MapperNS.Schemas.XsdNS.XSD schema)
        {
        }
        public override void Build(TorriMex.iBolt.MapperNS.Schemas.DataBaseNS.DataBase schema)
        {
            try
            {
                DataBase_TaskPropertyes.InsertPropertyes(schema);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in TaskPropertyes_ :Build: " + ex.Message;
            }
        }
        /// <summary>
        /// This call also sets ODS_TaskPropertyes.DestinationDBOrUDSExisting, which
        /// ODS_SourceBuilder reads, so this pass must reach an ODS schema before the source-builder
        /// pass does.
        /// </summary>
        public override void Build(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                ODS_TaskPropertyes.InsertPropertyes(schema);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in TaskPropertyes_ :Build: " + ex.Message;
            }
        }
        public override void Build(TorriMex.iBolt.MapperNS.Schemas.TemplateNS.Template schema)
        {
        }
        public override void Build(TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS.UDS schema)
        {
        }
        public override void Build(TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS.Variable schema)
        {
            try
            {
                Variables_TaskPropertyes.InsertPropertyes(schema);
            }
            catch (Exception ex)
            {
                General.lastError = "Error in TaskPropertyes_ :Build: " + ex.Message;
            }
        }
        public override void Build(TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS.CallFlow schema)
        {
        }
    }
}
