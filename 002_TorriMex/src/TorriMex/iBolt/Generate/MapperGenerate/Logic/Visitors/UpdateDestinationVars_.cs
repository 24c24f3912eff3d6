/*
 * Visits each kind of destination schema and emits the lines that fill its fields into the logic
 * unit held by CreateProg. Every Build overload funnels into GeneralUpdateDestinationVars, which
 * walks the top-level fields and writes an Update line for each field that has an expression or a
 * connection. The flat-file, variable or call-flow helper then adds its own line for that field.
 * The mapper in use is kept in a static field for the connection path, and errors go to
 * General.lastError instead of being thrown.
 */
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.UpdateDestinationVars;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors
{
    class UpdateDestinationVars_ : Visitor
    {
        /// <summary>
        /// Set at the start of each GeneralUpdateDestinationVars call; ConUpdateDestinationVars
        /// relies on it holding the current schema's mapper, which holds because it is only called
        /// from inside that loop.
        /// </summary>
        private static MapperNS.Mapper mapper;
        //Routine Update of Filds in destination schema beginning.

        public override void Build(FlatFile schema)
        {
            // Each Build overload only wraps the shared routine, which catches its own errors, so
            // this handler sees only failures before its try, e.g. a null schema whose
            // MapperParent is read first.
            try
            {

                GeneralUpdateDestinationVars(schema);
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:Build: " + ex.Message;
            }

        }

        public override void Build(XSD schema)
        {
            try
            {

                GeneralUpdateDestinationVars(schema);
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:Build: " + ex.Message;
            }

        }

        public override void Build(DataBase schema)
        {
            try
            {

                GeneralUpdateDestinationVars(schema);
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:Build: " + ex.Message;
            }

        }

        public override void Build(ODS schema)
        {
            try
            {

                GeneralUpdateDestinationVars(schema);
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:Build: " + ex.Message;
            }

        }

        public override void Build(Template schema)
        {
            try
            {

                GeneralUpdateDestinationVars(schema);
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:Build: " + ex.Message;
            }

        }

        public override void Build(UDS schema)
        {
            try
            {

                GeneralUpdateDestinationVars(schema);
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:Build: " + ex.Message;
            }

        }

        public override void Build(Variable schema)
        {
            try
            {

                GeneralUpdateDestinationVars(schema);
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:Build: " + ex.Message;
            }

        }

        /// <summary>
        /// The raise-event line is emitted first, so for call flows it precedes the Begin remark
        /// and all field updates.
        /// </summary>
        public override void Build(CallFlow schema)
        {
            try
            {
                CallFlow_UpdateDestinationVars.BeforeRaiseEvent(schema);
                GeneralUpdateDestinationVars(schema);
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:Build: " + ex.Message;
            }
        }

        /// <summary>
        /// Writes a Begin remark, then visits each direct child of the root field in order and ends
        /// with an End remark and a blank remark. Compound children are skipped without visiting
        /// their own children, so only top-level simple fields are updated.
        /// </summary>
        private static void GeneralUpdateDestinationVars(Schema schema)
        {
            mapper = schema.MapperParent;
            try
            {
                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "   ***Begin Update Destination Vars   ***";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                int fieldNum = 0;
                string tempDelimited = "";
                foreach (Field field in schema.RootField.arrayFieldsSons)
                {
                    bool LineUpdateIsNeeded = false;
                    if (field.nodeType != NodeType.Compound)
                    {
                        // Every non-compound field is cast to SimpleField; a field of another
                        // class throws here, ending the loop and leaving the logic unit without
                        // the End remark.
                        var DestinationField = (SimpleField)field;
                        LineUpdateIsNeeded = false;

                        // A non-blank expression takes precedence: a field with both an expression
                        // and a connection is updated from the expression only, and a field with
                        // neither gets no lines.
                        if (DestinationField.expressionObj != null && DestinationField.expressionObj.ExpressionVal != null && DestinationField.expressionObj.ExpressionVal.Trim() != "")
                        {
                            ExpUpdateDestinationVars(DestinationField);
                            LineUpdateIsNeeded = true;
                        }
                        else
                        {
                            if (mapper.Connections.GetConnections(DestinationField).Length > 0)
                            {
                                ConUpdateDestinationVars(DestinationField);
                                LineUpdateIsNeeded = true;
                            }
                        }

                        if (LineUpdateIsNeeded == true)
                        {

                            // fieldNum counts updated fields, not all fields, so the flat-file
                            // setup below runs before the first field that actually gets an
                            // update; if none does, no SetParam lines are written.
                            fieldNum = fieldNum + 1;


                            // Update Destination Schema
                            if (schema._schemaType == SchemaTypes.FlatFile)
                            {
                                var ffSchema = (FlatFile)schema;
                                if (fieldNum == 1)
                                {
                                    // The delimiter fragment is computed once and reused for every
                                    // later field of this schema.
                                    tempDelimited = FlatFile_UpdateDestinationVars.SetTempDelimited(ffSchema);
                                    FlatFile_UpdateDestinationVars.FirstSetParam(ffSchema);
                                }
                                FlatFile_UpdateDestinationVars.SetParamUpdateDestinationVars(ffSchema, DestinationField, tempDelimited);
                            }

                            // The three type checks are independent, so a schema of any other type
                            // gets only the Update line and the blank remark for each field.
                            if (schema._schemaType == SchemaTypes.Variable)
                            {
                                var variabelSchema = (Variable)schema;
                                Variabels_UpdateDestinationVars.UpdateDestinationVar(variabelSchema, DestinationField);
                            }

                            if (schema._schemaType == SchemaTypes.CallFlow)
                            {
                                var callFlowSchema = (CallFlow)schema;
                                CallFlow_UpdateDestinationVars.UpdateDestinationCallFlow(callFlowSchema, DestinationField);
                            }

                            // A blank remark separates each updated field's lines from the next
                            // field's.
                            CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                            CreateProg.LogicLineRemarkStructSet.TextVal = "";
                            CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                            CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);
                        }
                    }
                }
                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "   ***End Update Destination Vars   ***";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);

                CreateProg.LogicLineRemarkStructSet = new LogicLineRemarkStruct();
                CreateProg.LogicLineRemarkStructSet.TextVal = "";
                CreateProg.LogicLineRemark = new LogicLineRemarkLogic(CreateProg.LogicLineRemarkStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineRemark);


            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:GeneralUpdateDestinationVars: " + ex.Message;
            }

        }

        /// <summary>
        /// Converts the field's mapping expression to its runtime form with General.DataProvider
        /// and assigns it to the destination field with an Update line. Alpha results are wrapped
        /// in rTrim, so trailing spaces are dropped before assignment. The expression is registered
        /// under the destination's one-letter type code, e.g. "D" for a Date field.
        /// </summary>
        private static void ExpUpdateDestinationVars(SimpleField DestinationField)
        {
            try
            {
                string expStr = "";
                DestinationField.expressionObj.setRuntimeExpression(General.DataProvider);
                expStr = DestinationField.expressionObj.RuntimeExpression;

                if (DestinationField.MagicFieldType == MagicType.Alpha)
                {
                    expStr = "rTrim(" + expStr + ")";
                }

                AddExp.InsertExp(expStr, DestinationField.MagicFieldType.ToString().Substring(0, 1), false);
                CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                CreateProg.LogicLineUpdtStructSet.VariableVal = DestinationField.GenerateInfo.UniPaasFieldId;
                CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                // The new line is kept in a local, so this path leaves CreateProg.LogicLineUpdt
                // unchanged, unlike the connection path.
                var newVar = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(newVar);
            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:ExpUpdateDestinationVars: " + ex.Message;
            }

        }

        /// <summary>
        /// Assigns the destination from the source of its first connection, adding a conversion
        /// call when one side is text and the other is not. Only connection [0] is used; further
        /// connections to the same destination are ignored. The starting expression is the source
        /// field's generated id.
        /// </summary>
        private static void ConUpdateDestinationVars(SimpleField DestinationField)
        {
            try
            {
                string expStr = "";
                var SourceField = (SimpleField)mapper.Connections.GetConnections(DestinationField)[0].SourceField;
                expStr = mapper.Connections.GetConnections(DestinationField)[0].SourceField.GenerateInfo.UniPaasFieldId;
                // Text source (Alpha or BLOB): convert to the destination's type using the
                // destination picture or a default. E.g. source S1 into a Numeric destination with
                // an empty picture gives Val(S1,'12.4'), and with picture 8.2 gives Val(S1,'8.2').
                // A BLOB destination matches no case and keeps the plain id.
                if ((SourceField.MagicFieldType == MagicType.Alpha) ||
                    (SourceField.MagicFieldType == MagicType.BLOB))
                {
                    switch (DestinationField.MagicFieldType)
                    {
                        case MagicType.Alpha:
                            if (DestinationField.MagicPicture != "")
                            {
                                expStr = "Astr(" + expStr + ",'" + DestinationField.MagicPicture + "')";
                            }
                            else
                            {
                                expStr = "Astr(" + expStr + ",'1000')";
                            }
                            break;
                        case MagicType.Numeric:
                            if (DestinationField.MagicPicture != "")
                            {
                                expStr = "Val(" + expStr + ",'" + DestinationField.MagicPicture + "')";
                            }
                            else
                            {
                                expStr = "Val(" + expStr + ",'12.4')";
                            }
                            break;
                        case MagicType.Date:
                            if (DestinationField.MagicPicture != "")
                            {
                                expStr = "dVal(" + expStr + ",'" + DestinationField.MagicPicture + "')";
                            }
                            else
                            {
                                expStr = "dVal(" + expStr + ",'DD/MM/YYYY')";
                            }
                            break;
                        case MagicType.Time:
                            if (DestinationField.MagicPicture != "")
                            {
                                expStr = "tVal(" + expStr + ",'" + DestinationField.MagicPicture + "')";
                            }
                            else
                            {
                                expStr = "tVal(" + expStr + ",'HH:MM:SS')";
                            }
                            break;
                        case MagicType.Logical:
                            // Logical is true only when the trimmed, upper-cased text is 'TRUE' or
                            // '1'.
                            expStr = "In(Upper(Trim(" + expStr + ")),'TRUE','1')";
                            break;

                    }
                }

                // Text destination: format a Numeric, Date or Time source as text with the source
                // picture or a default, e.g. a Date source S1 with no picture gives
                // dStr(S1,'DD/MM/YYYY'). Alpha, BLOB and Logical sources match no case, so an
                // Alpha-to-Alpha pair keeps the Astr call from above and the two blocks never both
                // wrap one expression.
                if (((DestinationField.MagicFieldType == MagicType.Alpha) || (DestinationField.MagicFieldType == MagicType.BLOB)))
                {
                    switch (SourceField.MagicFieldType)
                    {
                        case MagicType.Numeric:
                            if (SourceField.MagicPicture != "")
                            {
                                expStr = "Str(" + expStr + ",'" + SourceField.MagicPicture + "')";
                            }
                            else
                            {
                                expStr = "Str(" + expStr + ",'12.4')";
                            }
                            break;
                        case MagicType.Date:
                            if (SourceField.MagicPicture != "")
                            {
                                expStr = "dStr(" + expStr + ",'" + SourceField.MagicPicture + "')";
                            }
                            else
                            {
                                expStr = "dStr(" + expStr + ",'DD/MM/YYYY')";
                            }
                            break;
                        case MagicType.Time:
                            if (SourceField.MagicPicture != "")
                            {
                                expStr = "tStr(" + expStr + ",'" + SourceField.MagicPicture + "')";
                            }
                            else
                            {
                                expStr = "tStr(" + expStr + ",'HH:MM:SS')";
                            }
                            break;
                    }

                }

                // Pairs where neither side is Alpha or BLOB, such as Numeric to Date, arrive here
                // as the bare source id.
                AddExp.InsertExp(expStr, DestinationField.MagicFieldType.ToString().Substring(0, 1), false);
                CreateProg.LogicLineUpdtStructSet = new LogicLineUpdtStruct();
                CreateProg.LogicLineUpdtStructSet.VariableVal = DestinationField.GenerateInfo.UniPaasFieldId;
                CreateProg.LogicLineUpdtStructSet.WithValueVal = CreateProg.LastExp;
                CreateProg.LogicLineUpdtStructSet.ConditionVal = "Y";
                CreateProg.LogicLineUpdtStructSet.CndisYes = true;
                CreateProg.LogicLineUpdt = new LogicLineUpdtLogic(CreateProg.LogicLineUpdtStructSet);
                CreateProg.LogicUnitRS.AddLogicLinesLogicLine(CreateProg.LogicLineUpdt);

            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:ConUpdateDestinationVars: " + ex.Message;
            }
        }

        private static string GetFullFieldExp(string fieldExp)
        {
            try
            {

                return "xxx";

            }
            catch (System.Exception ex)
            {
                General.lastError = "Error in UpdateDestinationVars_:GetFullFieldExp: " + ex.Message;
                return "";
            }
        }
        //Routine Update of Filds in destination schema end.
    }
}
