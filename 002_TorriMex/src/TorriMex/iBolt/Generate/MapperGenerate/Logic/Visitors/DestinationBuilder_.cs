/*
 * Acts as the destination-side visitor: each Build overload handles one schema kind and writes
 * logic lines into the shared CreateProg.LogicUnitRS. For FlatFile, DataBase, ODS and CallFlow it
 * wraps the matching DestinationBuilder class between a begin remark and an end remark followed by
 * a blank line. For XSD, Template, UDS and Variable it writes nothing, not even the markers. Every
 * method catches its own exceptions into General.lastError, and because the CallFlow and DataBase
 * builders also catch internally, their end markers are still written after a failure inside them.
 */
using System;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors
{
    /// <summary>
    /// Overrides one Build method per schema type on Visitor; which overload runs is decided by the
    /// schema's static type at the call site.
    /// </summary>
    class DestinationBuilder_ : Visitor
    {
        public override void Build(FlatFile schema)
        {
            try
            {
                // The order begin, specific builder, end keeps each schema's generated lines
                // bracketed by its own markers in the logic unit.
                BeginDestinationBuilder();

                DestinationBuilder.FlatFile_DestinationBuilder.InsertFlatFile_DestinationBuilder(schema);

                EndDestinationBuilder();
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in DestinationBuilder_:Build: " + generalException.Message;
            }
        }

        /// <summary>
        /// Empty overload: an XSD destination adds no lines.
        /// </summary>
        public override void Build(XSD schema)
        {

        }

        public override void Build(DataBase schema)
        {
            try
            {
                BeginDestinationBuilder();

                DestinationBuilder.DataBase_DestinationBuilder.InsertDataBase_DestinationBuilder(schema);

                EndDestinationBuilder();
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in DestinationBuilder_:Build: " + generalException.Message;
            }
        }

        public override void Build(ODS schema)
        {
            try
            {
                BeginDestinationBuilder();

                DestinationBuilder.ODS_DestinationBuilder.InsertODS_DestinationBuilder(schema);

                EndDestinationBuilder();
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in DestinationBuilder_:Build: " + generalException.Message;
            }
        }

        /// <summary>
        /// Template, UDS and Variable destinations likewise add no lines.
        /// </summary>
        public override void Build(Template schema)
        {

        }

        public override void Build(UDS schema)
        {

        }

        public override void Build(Variable schema)
        {

        }

        public override void Build(CallFlow schema)
        {
            try
            {
                BeginDestinationBuilder();

                DestinationBuilder.CallFlow_DestinationBuilder.InsertCallFlow_DestinationBuilder(schema);

                EndDestinationBuilder();
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in DestinationBuilder_:Build: " + generalException.Message;
            }
        }

        /// <summary>
        /// Appends the opening marker remark; it reuses the shared
        /// CreateProg.LogicLineRemarkStructSet and LogicLineRemark fields, overwriting whatever a
        /// previous remark left there.
        /// </summary>
        private static void BeginDestinationBuilder()
        {
            try
            {
                CreateProg.LogicLineRemarkStructSet = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "***   Begin Destination Builder   ***";

                CreateProg.LogicLineRemark = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in DestinationBuilder_:BeginDestinationBuilder: " + generalException.Message;
            }
        }

        /// <summary>
        /// Appends the closing marker and then a second, empty remark so consecutive destination
        /// blocks are separated by a blank line; each remark gets a fresh struct so the two lines
        /// do not share text.
        /// </summary>
        private static void EndDestinationBuilder()
        {
            try
            {
                CreateProg.LogicLineRemarkStructSet = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "***   End Destination Builder   ***";

                CreateProg.LogicLineRemark = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                // empty line
                CreateProg.LogicLineRemarkStructSet = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";

                CreateProg.LogicLineRemark = new ibDataMapperGenerate.Classes.CreateUniPaas.LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);
            }
            catch (Exception generalException)
            {
                General.lastError = "Error in DestinationBuilder_:EndDestinationBuilder: " + generalException.Message;
            }
        }
    }
}
