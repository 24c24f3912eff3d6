/*
 * Visitor pass that emits the source-reading logic for a schema. Each Build overload with a body
 * writes a begin remark, passes the schema to its type-specific builder, then writes an end remark
 * and an empty remark line. FlatFile, DataBase, ODS and Variable schemas are handled this way; the
 * XSD, Template, UDS and CallFlow overloads are empty and add no lines. All output goes to the
 * shared CreateProg.LogicUnitRS, and failures are written to General.lastError instead of being
 * thrown.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using TorriMex.iBolt.MapperNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.SourceBuilder;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;







namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors
{
    public class SourceBuilder_ : Visitor
    {
        /// <summary>
        /// Lines added by FlatFile_SourceBuilder fall between the begin and end remarks because all
        /// three append to the same LogicUnitRS in order.
        /// </summary>
        public override void Build(TorriMex.iBolt.MapperNS.Schemas.FlatFileNS.FlatFile schema)
        {
            try
            {
                BeginSourceBuilder();
                FlatFile_SourceBuilder.InsertFlatFileSourceBuilder(schema);
                EndSourceBuilder();
            }
            catch (Exception ex)
            {
                General.lastError = "Error in SourceBuilder_:Build: " + ex.Message;
            }
        }
        /// <summary>
        /// An XSD schema gets no source lines, not even the remarks.
        /// </summary>
        public override void Build(TorriMex.iBolt.MapperNS.Schemas.XsdNS.XSD schema)
        {
        }
        public override void Build(TorriMex.iBolt.MapperNS.Schemas.DataBaseNS.DataBase schema)
        {
            try
            {
                BeginSourceBuilder();
                DataBase_SourceBuilder.InsertDataBaseSourceBuilder(schema);
                EndSourceBuilder();
            }
            catch (Exception ex)
            {
                General.lastError = "Error in SourceBuilder_:Build: " + ex.Message;
            }
        }
        /// <summary>
        /// InsertODSSourceBuilder catches its own errors, so the end remark is still written when
        /// an ODS step fails. It also reads the flag ODS_TaskPropertyes sets, so that pass must
        /// visit this schema first.
        /// </summary>
        public override void Build(TorriMex.iBolt.MapperNS.Schemas.ODSNS.ODS schema)
        {
            try
            {
                BeginSourceBuilder();
                ODS_SourceBuilder.InsertODSSourceBuilder(schema);
                EndSourceBuilder();
            }
            catch (Exception ex)
            {
                General.lastError = "Error in SourceBuilder_:Build: " + ex.Message;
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
                BeginSourceBuilder();
                Variables_SourceBuilder.InsertVariablesSourceBuilder(schema);
                EndSourceBuilder();
            }
            catch (Exception ex)
            {
                General.lastError = "Error in SourceBuilder_:Build: " + ex.Message;
            }
        }
        public override void Build(TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS.CallFlow schema)
        {
        }

        /// <summary>
        /// Adds the begin marker as a remark through the shared LogicLineRemark fields, which
        /// EndSourceBuilder later overwrites.
        /// </summary>
        static void BeginSourceBuilder()
        {
            try
            {
                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "   ***Begin Source Builder   ***";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

            }
            catch (Exception ex)
            {
                General.lastError = "Error in SourceBuilder_:BeginSourceBuilder: " + ex.Message;
            }
        }

        /// <summary>
        /// Adds the end marker remark and then a remark with empty text, which leaves a blank
        /// separator line after each section.
        /// </summary>
        static void EndSourceBuilder()
        {
            try
            {
                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "   ***End Source Builder   ***";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

            }
            catch (Exception ex)
            {
                General.lastError = "Error in SourceBuilder_:EndSourceBuilder: " + ex.Message;
            }
        }
    }
}
