/*
 * Builds a program through the ProgLogic, TaskLogic and related Logic/Struct builder pairs,
 * serializes it with Ser to a temporary file and checks the XML that comes back. Write is the
 * shared round trip: each test assembles a tree, calls Write once and then walks the returned root
 * by element and attribute names. The first test covers one of each kind of part (columns, IO, a
 * form, an expression, six logic lines, SQL and a data source), and the second checks which unset
 * values are left out of the file.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS;
using XmlSerializationHowTo;
using Xunit;

namespace Export.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Ser takes a path, so the program goes through a real temporary file; the finally deletes
        /// it whether Ser or the load throws, and the caller keeps only the parsed root.
        /// </summary>
        private static XElement Write(ProgLogic prog)
        {
            string file = Path.GetTempFileName();
            try
            {
                prog.Ser(file);
                return XDocument.Load(file).Root;
            }
            finally { File.Delete(file); }
        }

        private static TaskLogic NewTask()
        {
            // Every test's task starts from this header; its Description value is what the first
            // test reads back from Task/Header.
            return new TaskLogic(new TaskStruct { HeaderDescription = "map_3_12_5", HeaderPublicVal = "map_3_12_5", IsProgram = true, HeaderSqlVal = "N", InformationEndTaskConditionVal = "Y" });
        }

        [Fact]
        public void ProgramBuiltThroughTheBuildersIsWrittenToTheExportFile()
        {
            var prog = new ProgLogic();
            var task = NewTask();
            task.AddFld(new FldLogic(new FldStruct { Id = 1, Name = "xmlErr", PropertyListSizeVal = 100, PropertyListPictureValUniCode = "100", PropertyList_ModelAttrObj = MODEL_TYPEAttr_obj.FIELD_ALPHA }));
            task.AddFld(new FldLogic(new FldStruct { Id = 2, Name = "data", PropertyList_ModelAttrObj = MODEL_TYPEAttr_obj.FIELD_BLOB, PropertyListStoredAsVal = StorageType.BlobUnicode }));
            task.AddIo(new IoLogic(new IoStruct { IoType = IoTypes.IO, Id = 1, IoExpressionVal = 2, DescriptionVal = "in", AccessVal = AccessVal.R, FormatVal = "N" }));
            var form = new FormLogic(new FormStruct { FormEntryPropertyListModel = "FORM_TEXT", FormEntryClss = 1, FormEntryPropertyListWidthVal = "80", FormEntryPropertyListHeightVal = "1" });
            form.AddFormIfromFld(new FormIfromFldLogic(new FormIfromFldStruct { PropertyListModelVarColumn = 1, PropertyListLeftVal = "0", PropertyListWidthVal = "10" }));
            task.AddForm(form);
            task.AddExp(new ExpLogic(new ExpStruct { Val = 1, ExpSyntaxVal = "SetParam('xmlErr',' ')", ExpAttributeVal = "*" }));

            // The expression numbered 1 added above is what the Evaluate line, the call argument,
            // the Update line and the SQL in-argument refer to by number.
            var unit = new LogicUnitLogic(new LogicUnitStruct { LevelVal = LevelVal.T, TypeVal = "S", EventEventTypeVal = "S" });
            unit.AddLogicLinesLogicLine(new LogicLineEvalLogic(new LogicLineEvalStruct { ExpressionVal = 1, CndisYes = true, ConditionVal = "Y" }));
            unit.AddLogicLinesLogicLine(new LogicLineRemarkLogic(new LogicLineRemarkStruct { TextVal = "CallTask" }));
            var call = new LogicLineCallTaskLogic(new LogicLineCallTaskStruct { OperationTypeVal = "T", TaskIdObj = 2, ConditionExp = "1" });
            call.AddLogicLineCallTaskArg(new LogicLineCallTaskArgLogic(new LogicLineCallTaskArgStruct { IsNotSkip = true, VariableVal = "A", ExpressionVal = 1 }));
            unit.AddLogicLinesLogicLine(call);
            unit.AddLogicLinesLogicLine(new LogicLineUpdtLogic(new LogicLineUpdtStruct { VariableVal = "1", WithValueVal = 1, CndisYes = true, ConditionVal = "Y" }));
            unit.AddLogicLinesLogicLine(new LogicLineBlockLogic(new LogicLineBlockStruct { Type = BLOCKType.L, ConditionExp = "1" }));
            unit.AddLogicLinesLogicLine(new LogicLineEndBlkLogic());
            task.AddlogicUnit(unit);

            var sql = new SqlLogic(new SqlStruct { IsOutArg = true, Db = "1", SqlStmtUVal = "select a from t where b=:1" });
            sql.AddSqlInArg_Arg(new SqlInArgArgLogic(new SqlInArgArgStruct { ExpVal = 1 }));
            sql.AddSQLOutArgArg(new SqlOutArgArgLogic(new SqlOutArgArgStruct { Variable = "A" }));
            task.Sql = sql;
            prog.Task = task;
            var ds = new DataSourceLogic(new DataSourceStruct { DataSourceUniPaasName = "t", DataSourceUniPaasOwnerVal = "dbo" });
            ds.AddDataSourceColumn(new DataSourceColumnsLogic(new DataSource_Columns_Struct { FldIsNotBlob = true, ColumnTypeUniPaasId = 1, ColumnTypeUniPaasName = "a", ColumnTypeUniPaasPropertyListSizeVal = 10 }));
            prog.AddDataSource(ds);

            // The tree is serialized only once; every assert below reads from this one root.
            XElement app = Write(prog);

            Assert.Equal("Application", app.Name.LocalName);
            Assert.Null(app.Attribute(XNamespace.Xmlns + "xsi"));
            // Nothing built above sets Version or MAIN_PRG_VARS, so these values come from the
            // serializer itself.
            Assert.Equal("11009", (string)app.Element("Header").Element("Version").Attribute("val"));
            Assert.Equal("0", (string)app.Element("Header").Element("MAIN_PRG_VARS").Attribute("val"));
            // The data source added through AddDataSource lands under
            // DataSourceRepository/DataObjects/DataObject; "dbo" comes from
            // DataSourceUniPaasOwnerVal and "10" from ColumnTypeUniPaasPropertyListSizeVal.
            XElement dataObject = app.Element("DataSourceRepository").Element("DataObjects").Element("DataObject");
            Assert.Equal("dbo", (string)dataObject.Element("Owner").Attribute("val"));
            Assert.Equal("10", (string)dataObject.Element("Columns").Element("Column").Element("PropertyList").Element("Size").Attribute("val"));

            XElement t = app.Element("ProgramsRepository").Element("Programs").Element("Task");
            Assert.Equal("map_3_12_5", (string)t.Element("Header").Attribute("Description"));
            var columns = t.Element("Resource").Element("Columns").Elements("Column").ToList();
            // The columns come back in the order AddFld was called: xmlErr first, then data.
            Assert.Equal(new[] { "xmlErr", "data" }, columns.Select(c => (string)c.Attribute("name")));
            Assert.Equal("FIELD_BLOB", (string)columns[1].Element("PropertyList").Element("Model").Attribute("attr_obj"));
            // The blob field was stored as BlobUnicode, and its Content val is the number of
            // ContentVal.Unicode, compared as text.
            Assert.Equal(((int)ContentVal.Unicode).ToString(), (string)columns[1].Element("PropertyList").Element("Content").Attribute("val"));
            // IoExpressionVal 2 comes back as IOExpression val "2"; the form control's Var Column
            // is the 1 set through PropertyListModelVarColumn.
            Assert.Equal("2", (string)t.Element("Resource").Element("IO").Element("IOExpression").Attribute("val"));
            Assert.Equal("1", (string)t.Element("TaskForms").Element("FormEntry").Element("Control").Element("PropertyList").Element("Model").Element("Var").Attribute("Column"));
            Assert.Equal("SetParam('xmlErr',' ')", (string)t.Element("Expressions").Element("Expression").Element("ExpSyntax").Attribute("val"));

            XElement logicUnit = t.Element("TaskLogic").Element("LogicUnit");
            Assert.Equal("T", (string)logicUnit.Element("Level").Attribute("val"));
            // Each LogicLine element must wrap exactly one child named after the line kind; Single
            // throws if a wrapper holds none or several, so this also checks the shape.
            var lines = logicUnit.Element("LogicLines").Elements("LogicLine").Select(l => l.Elements().Single()).ToList();
            // The order follows the AddLogicLinesLogicLine calls, which is why the remark text is
            // read from lines[1] and the call argument from lines[2].
            Assert.Equal(new[] { "Evaluate", "Remark", "CallTask", "Update", "BLOCK", "END_BLK" }, lines.Select(l => l.Name.LocalName));
            Assert.Equal("1", (string)lines[0].Element("Expression").Attribute("val"));
            Assert.Equal("CallTask", (string)lines[1].Element("Text").Attribute("val"));
            Assert.Equal("A", (string)lines[2].Element("Arguments").Element("Argument").Element("Var").Attribute("val"));
            Assert.Equal("1", (string)lines[3].Element("WithValue").Attribute("val"));
            // The block's type is an attribute of the BLOCK element itself, not a child element
            // like the other values.
            Assert.Equal("L", (string)lines[4].Attribute("Type"));

            // task.Sql is written as SQL_FORM: the in-argument holds expression number 1 and the
            // out-argument names variable A.
            XElement sqlForm = t.Element("SQL_FORM");
            Assert.Equal("select a from t where b=:1", (string)sqlForm.Element("SQL_STMT_U").Attribute("val"));
            Assert.Equal("1", (string)sqlForm.Element("INARG").Element("Arguments").Element("Argument").Element("Exp").Attribute("val"));
            Assert.Equal("A", (string)sqlForm.Element("OUTARG").Element("Arguments").Element("Argument").Attribute("Variable"));
        }

        [Fact]
        public void ZeroValuesAreLeftOutButAnIfBlockKeepsItsType()
        {
            var prog = new ProgLogic();
            var task = NewTask();
            // This field sets no Id and no size, while its decimal count is given as the text "0".
            task.AddFld(new FldLogic(new FldStruct { Name = "n", PropertyList_ModelAttrObj = MODEL_TYPEAttr_obj.FIELD_NUMERIC, PropertyListDecVal = "0", PropertyListNegativeVal = "N" }));
            var unit = new LogicUnitLogic(new LogicUnitStruct { LevelVal = LevelVal.R, TypeVal = "M", RecordMain = true });
            unit.AddLogicLinesLogicLine(new LogicLineEvalLogic(new LogicLineEvalStruct { ConditionExp = "2" }));
            unit.AddLogicLinesLogicLine(new LogicLineBlockLogic(new LogicLineBlockStruct { Type = BLOCKType.I, ConditionExp = "2" }));
            task.AddlogicUnit(unit);
            prog.Task = task;

            XElement t = Write(prog).Element("ProgramsRepository").Element("Programs").Element("Task");

            XElement column = t.Element("Resource").Element("Columns").Element("Column");
            // Unset numbers drop the column's id and the val of Size, StoredAs and _Whole but keep
            // those elements; _Dec, set as the string "0", is still written.
            Assert.Null(column.Attribute("id"));
            Assert.Null(column.Element("PropertyList").Element("Size").Attribute("val"));
            Assert.Null(column.Element("PropertyList").Element("StoredAs").Attribute("val"));
            Assert.Null(column.Element("PropertyList").Element("_Whole").Attribute("val"));
            Assert.Equal("0", (string)column.Element("PropertyList").Element("_Dec").Attribute("val"));
            // NewTask sets no key column, so Information/Key/Column carries no val.
            Assert.Null(t.Element("Information").Element("Key").Element("Column").Attribute("val"));
            var lines = t.Element("TaskLogic").Element("LogicUnit").Element("LogicLines").Elements("LogicLine").Select(l => l.Elements().Single()).ToList();
            // The Evaluate line sets only ConditionExp, so its Expression has no val while the
            // condition is written as Exp "2".
            Assert.Null(lines[0].Element("Expression").Attribute("val"));
            Assert.Equal("2", (string)lines[0].Element("Condition").Attribute("Exp"));
            Assert.Equal("I", (string)lines[1].Attribute("Type"));
        }
    }
}
