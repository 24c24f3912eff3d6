/*
 * Exercises the mapper end to end. Each generation test builds a source and a destination schema,
 * adds them to a mapper, connects their fields and saves it. It then runs MapperGenerateManager
 * for step 7 of flow 2 of business process 1 and checks fragments of the export text and the
 * studio log. Project writes a small repository tree to disk and opens it into a
 * CommonDataProvider, so that variable, call-flow, ODS and UDS schemas can resolve their GUIDs.
 * Other tests build schemas without generating and check field lists, save and load, UDS lookups
 * and the connection rules. Non-public static settings of iBConstants are set by reflection before
 * the code that reads them runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.NodeTypes.Mapper;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections;
using Xunit;

namespace Mapper.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own dir and its own copy of
    /// the installation that Generate creates.
    /// </summary>
    public class MapperTests
    {
        /// <summary>
        /// These ids tie the schemas to the files Project writes. VarGuid is F.OrderID, VarGuid
        /// with '1' replaced by '3' is F.Order, and with '1' replaced by '2' it is F.Qty. UdsGuid
        /// is the model U.Orders, and UdsGuid with every '5' replaced by '6' is its field Code.
        /// OdsGuid is the data set Stock.
        /// </summary>
        private const string VarGuid = "7f0c2a61-3b5e-4c1d-9a40-1c2f3e4d5a01", UdsGuid = "5a5a5a5a-0000-0000-0000-000000000001", OdsGuid = "0d500000-0000-0000-0000-000000000001";
        /// <summary>
        /// The GUID is written in its 32-digit "N" form, so the folder name holds no hyphens; the
        /// folder is created only when a test first writes to it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mappertest_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Builds a positional schema whose data expression is F.Data, with one Alpha line of
        /// picture and length 10 for each name.
        /// </summary>
        private static FlatFile FlatFileSchema(params string[] names)
        {
            FlatFile flatFile = new FlatFile();
            flatFile.FlatFileData.Delimited_Posi = Delimited_Positional.Positional;
            flatFile.FlatFileData.DataExp.ExpressionVal = "F.Data";
            // The lines lie end to end from position 1: for "Id", "Name" they start at 1 and 11,
            // and a third name would start at 21.
            int from = 1;
            foreach (string name in names)
            {
                flatFile.FlatFileData.FflatFileLineList.Add(new FlatFileLine { LineName = name, Type = MagicType.Alpha, Picture = "10", From = from, Length = 10 });
                from += 10;
            }
            return flatFile;
        }

        /// <summary>
        /// Saves a mapper of the two schemas, the connect action linking their fields, then runs
        /// the generation of step 7 of flow 2 of business process 1; returns the export text.
        /// </summary>
        private string Generate(Schema source, Schema destination, Action<Field, Field> connect, out string studioLog, CommonDataProvider data = null)
        {
            string project = Path.Combine(dir, "proj");
            // The path ends with the separator because the later paths are built by plain
            // concatenation, as in installation + "temp".
            string installation = Path.Combine(dir, "inst") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(project);
            Directory.CreateDirectory(installation + "temp");
            // MapperGenerateManager calls uniStudio.exe from the installation, so the copy next to
            // the test assembly is put there. File.Copy throws if the target exists, so Generate
            // can run only once per test instance, which each test keeps to.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "uniStudio.exe"), Path.Combine(installation, "uniStudio.exe"));
            string flowFile = project + "\\Flow2.flw";

            // Step id 7 and flow id 2, with the business process id 1 given to Build, name the
            // export 1_2_7.Exp that is read at the end.
            iBStepData step = new iBStepData();
            step.Properties.ID = 7;
            step.Properties.Name = "Map";
            FlowData flow = new FlowData();
            flow.Properties.ID = 2;
            flow.Properties.Name = "Orders";
            // Tests that need project variables, flows or repositories pass Project(); the others
            // get an empty CommonDataProvider.
            data = data ?? new CommonDataProvider();
            iBMapperData mapperData = new iBMapperData(step, data, flowFile, 1);

            TorriMex.iBolt.MapperNS.Mapper mapper = new TorriMex.iBolt.MapperNS.Mapper(project + "\\mapper_7.xml", mapperData);
            // Each schema is placed on its side and added to the mapper before its fields are
            // built. The connect actions reach that mapper through a field's
            // SchemaParent.MapperParent.
            source.SchemaLocation = SchemaLocation.Source;
            destination.SchemaLocation = SchemaLocation.Destination;
            mapper.AddSchema(source);
            source.BuildFields();
            mapper.AddSchema(destination);
            destination.BuildFields();
            // connect gets only the two root fields, so each test decides in its action which
            // records and fields are linked.
            connect(source.RootField, destination.RootField);
            // The mapper file mapper_7.xml is written to the project folder before the build
            // starts.
            mapper.Save();

            // The project folder is passed for both of the manager's folder arguments that follow
            // the installation.
            MapperGenerateManager manager = new MapperGenerateManager(installation, project, project);
            manager.Build(step, flow, data, flowFile, project + "\\out", new iBBP { ID = 1 });
            manager.FinishBuilds();
            // The generator keeps its last error in a static field. When that field is not empty,
            // Assert.True shows its text as the failure message.
            string error = TorriMex.iBolt.Generate.MapperGenerate.Logic.General.lastError;
            Assert.True(error == "", error);
            studioLog = File.ReadAllText(installation + "temp\\log");
            // The export lies under mappergenerate\exp and is named by business process, flow and
            // step id: 1_2_7.Exp.
            return File.ReadAllText(project + "\\mappergenerate\\exp\\1_2_7.Exp");
        }

        /// <summary>
        /// Declares the xsi prefix used by the xsi:type attributes of the repository items.
        /// </summary>
        private const string Xsi = " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"";

        /// <summary>
        /// Returns one repository variable with ID and Order 1 and picture 10. Project edits the
        /// returned string to turn it into a structure variable.
        /// </summary>
        private static string Var(string guid, string name, string type)
        {
            return "<Variable xsi:type=\"VariableRepositoryItem\"><GUID>" + guid + "</GUID><ID>1</ID><Order>1</Order><Name>" + name
                + "</Name><Type><Type>" + type + "</Type><Picture>10</Picture></Type></Variable>";
        }

        /// <summary>
        /// A project on disk (flow 2 Orders with F.OrderID, flow 3 Ship with F.Qty, a UDS model and
        /// an ODS) opened as the build tasks open it; the data of flow 2.
        /// </summary>
        private CommonDataProvider Project()
        {
            string repo = Path.Combine(dir, "repo");
            // F.Order is made a UDS variable: its Picture is emptied and a UDSType_GUID naming the
            // U.Orders model is inserted before its closing tag. The keys use forward slashes and
            // are joined to repo by Path.Combine.
            var files = new System.Collections.Generic.Dictionary<string, string>
            {
                { "Repositories/UDS.ibr", "<UDSRepository" + Xsi + "><UDS xsi:type=\"UDSRepositoryItem\"><GUID>" + UdsGuid + "</GUID><ID>1</ID><Name>U.Orders</Name>"
                    + "<Fields><Field><GUID>" + UdsGuid.Replace('5', '6') + "</GUID><ID>1</ID><Name>Code</Name><Type><Type>Alpha</Type><Picture>10</Picture></Type></Field></Fields></UDS></UDSRepository>" },
                { "Repositories/ODS.ibr", "<ODSRepository" + Xsi + "><ODS xsi:type=\"ODSRepositoryItem\"><GUID>" + OdsGuid + "</GUID><ID>1</ID><Name>Stock</Name><GlobalLocal>1</GlobalLocal></ODS></ODSRepository>" },
                { "BP_Sales/Sales.bp", "<BP><ID>1</ID><Name>Sales</Name></BP>" },
                { "BP_Sales/BPVariables.bpr", "<BpVariableRepository />" },
                { "BP_Sales/FlowOrders/Flow.flw", "<Flow><Properties><ID>2</ID><Name>Orders</Name></Properties></Flow>" },
                { "BP_Sales/FlowOrders/Variables.flr", "<FlowVariables" + Xsi + ">" + Var(VarGuid, "F.OrderID", "Alpha")
                    + Var(VarGuid.Replace('1', '3'), "F.Order", "UDS").Replace("<Picture>10</Picture>", "<Picture />").Replace("</Variable>", "<UDSType_GUID>" + UdsGuid + "</UDSType_GUID></Variable>") + "</FlowVariables>" },
                { "BP_Sales/FlowShip/Flow.flw", "<Flow><Properties><ID>3</ID><Name>Ship</Name></Properties></Flow>" },
                { "BP_Sales/FlowShip/Variables.flr", "<FlowVariables" + Xsi + ">" + Var(VarGuid.Replace('1', '2'), "F.Qty", "Numeric") + "</FlowVariables>" },
            };
            // Each file's folder is created first because the keys hold nested folders such as
            // BP_Sales/FlowOrders.
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(repo, file.Key)));
                File.WriteAllText(Path.Combine(repo, file.Key), file.Value);
            }
            // RepositoryFolder is a non-public static, set to match the Repositories folder the
            // .ibr files were written to.
            typeof(iBConstants).GetProperty("RepositoryFolder", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, "Repositories");
            iBProjectNode node = new iBProjectNode();
            iBFlowBaseItem[] flows;
            node.ProjectRepository = RepositoryManagerFactory.Create(repo, out flows);
            // FlowShip is added first, so FlowOrders becomes the second child. The return reads it
            // through FirstChild.NextSibling, which makes flow 2 Orders the flow of the returned
            // data.
            foreach (string flow in new[] { "FlowShip", "FlowOrders" })
                node.AddChild(new iBFlowNode { FlowDataObj = TorriMex.iBolt.Utility.iBUtility.FromXml<FlowData>(Path.Combine(repo, "BP_Sales", flow, "Flow.flw"), true) });
            return new CommonDataProvider(node, ((iBFlowNode)node.FirstChild.NextSibling).FlowDataObj, null);
        }

        /// <summary>
        /// Connects the roots, then each destination son to the source son at the same index. The
        /// source needs at least as many sons as the destination; the callers pass schemas with
        /// equal line counts.
        /// </summary>
        private static void ConnectSons(Field source, Field destination)
        {
            source.SchemaParent.MapperParent.Connect(source, destination);
            for (int i = 0; i < destination.arrayFieldsSons.Count; i++)
                source.SchemaParent.MapperParent.Connect(source.arrayFieldsSons[i], destination.arrayFieldsSons[i]);
        }

        [Fact]
        public void FlatFileToFlatFile_ExportReadsAndWritesTheLines()
        {
            string log;
            FlatFile destination = FlatFileSchema("Code", "Title");
            destination.DataDestination = DataDestination.File;
            CommonDataProvider data = Project();
            // iBoltRootPath is pointed at the test's base directory before generating. The
            // destination path F.OrderID is resolved through the project data that is given both
            // to its DataExp event and to Generate.
            typeof(iBConstants).GetProperty("iBoltRootPath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, AppDomain.CurrentDomain.BaseDirectory);
            destination.FlatFileData.DataExp.getDataProvider += () => data;
            destination.DataDestinationExp = "F.OrderID";
            string export = Generate(FlatFileSchema("Id", "Name"), destination, ConnectSons, out log, data);
            // Columns of each side appear in the export with an S_ or D_ prefix and a number
            // before the field name.
            Assert.Contains("S_1_Id", export);
            Assert.Contains("D_2_Title", export);
            Assert.Contains("1_2_7.Exp,OK", log);
            // The written file's device: its path expression (the flow variable's full path) and the format.
            Assert.Matches("I/O-FlatFile_Write\"/>\\s*<IOExpression val=\"5\"/>(\\s*<\\w+ val=\"\\w+\"/>)*\\s*<Format val=\"L\"/>", export);
            // \d{24} stands for the twelve-digit business process and flow ids that prefix a flow
            // variable's parameter, 000000000001000000000002 for flow 2, as the next test shows.
            Assert.Matches("<Expression val=\"5\">\\s*<ExpSyntax val=\"TranslateNR\\(getFullPath\\(GetParam \\('\\d{24}F.OrderID'\\)\\)\\)\"/>", export);
        }
        /// <summary>Connects the two roots and the named fields.</summary>
        private static Action<Field, Field> Connect(string sourceField, string destinationField)
        {
            // Each field is found by name with First, which throws InvalidOperationException when
            // the name is absent. A misspelt field therefore fails the test before any generation.
            return (source, destination) =>
            {
                TorriMex.iBolt.MapperNS.Mapper mapper = source.SchemaParent.MapperParent;
                mapper.Connect(source, destination);
                mapper.Connect(source.arrayFieldsSons.First(f => f.FieldName == sourceField), destination.arrayFieldsSons.First(f => f.FieldName == destinationField));
            };
        }

        [Fact]
        public void FlatFileToVariables_ExportSetsTheFlowVariable()
        {
            // Variables are picked by GUID and resolved against the flow variables of Project(),
            // here F.OrderID and F.Order.
            Variable variables = new Variable();
            variables.variableData.VariablesList.Add(new VariableItem(VarGuid));
            // A structure variable, whose type has no picture, is a field of the task as well.
            variables.variableData.VariablesList.Add(new VariableItem(VarGuid.Replace('1', '3')));
            string log;
            string export = Generate(FlatFileSchema("Id"), variables, Connect("Id", "F.OrderID"), out log, Project());
            // Flow variables are parameters named by BP 1 and flow 2.
            Assert.Contains("SetParam('000000000001000000000002F.OrderID',IF(trim(C)", export);
            // Only F.OrderID is connected, yet F.Order still appears as a destination column.
            Assert.Contains("<Column id=\"3\" name=\"D_2_F.Order\">", export);
        }

        [Fact]
        public void FlatFileToCallFlow_ExportPassesTheCalledFlowsVariables()
        {
            CallFlow call = new CallFlow();
            // FlowID 3 is the Ship flow of Project(), whose variable F.Qty is the target. Its
            // parameter prefix therefore ends in 3 instead of the 2 of the mapper's own flow.
            call.callFlowData.FlowID = 3;
            string log;
            string export = Generate(FlatFileSchema("Id"), call, Connect("Id", "F.Qty"), out log, Project());
            Assert.Contains("SetParam('000000000001000000000003F.Qty',C)", export);
            Assert.Contains("'MainMap_InitiVars'", export);
        }

        [Fact]
        public void FlatFileToODS_ExportWritesTheDataSet()
        {
            ODS ods = new ODS();
            // OdsGuid selects Stock from the ODS repository. The schema's fields include one named
            // Alpha, which the connection targets.
            ods.odsData.OdsGUID = OdsGuid;
            string log;
            string export = Generate(FlatFileSchema("Id"), ods, Connect("Id", "Alpha"), out log, Project());
            // The data set by its name without scope, its fields' types in order.
            Assert.Contains("<ExpSyntax val=\"'Stock'\"/>", export);
            Assert.Contains("'ANLDTB'", export);
        }

        [Fact]
        public void FlatFileToUDS_ExportFillsTheModelFields()
        {
            UDS uds = new UDS();
            // Here the model and index field are set by GUID directly on udsData;
            // UDS_TakesItsModelByNameThenItsIndex sets them by name through the properties
            // instead.
            uds.udsData.UdsModelGUID = UdsGuid;
            uds.udsData.IndexfieldGUID = UdsGuid.Replace('5', '6');
            string log;
            string export = Generate(FlatFileSchema("Id"), uds, Connect("Id", "Code"), out log, Project());
            // Reopened, the schema shows its key field and offers the flow's variables of its model.
            Assert.Equal("Code", uds.IndexFieldGUID);
            // GetUDSVariableList is non-public and is invoked by reflection on a new combo box.
            // Only F.Order has U.Orders as its type; F.OrderID is Alpha.
            Assert.Equal(new[] { "F.Order" }, typeof(UDS.UDSComboBox).GetMethod("GetUDSVariableList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new UDS.UDSComboBox(), new object[] { uds }));
            // The model's field, as a unicode column of the task, set from the flat-file field (B).
            Assert.Matches("name=\"D_2_Code\">\\s*<PropertyList model=\"FIELD\">\\s*<Model attr_obj=\"FIELD_UNICODE\"/>", export);
            Assert.Contains("Astr(B,'10')", export);
        }

        [Fact]
        public void XsdToFlatFile_ExportWritesTheElementValues()
        {
            string xsd = Path.Combine(dir, "order.xsd");
            // dir is created here because Generate, which would create it, has not run yet.
            Directory.CreateDirectory(dir);
            File.WriteAllText(xsd, "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"Order\"><xs:complexType><xs:sequence>"
                + "<xs:element name=\"Id\" type=\"xs:string\"/><xs:element name=\"Line\" maxOccurs=\"unbounded\" type=\"xs:string\"/></xs:sequence></xs:complexType></xs:element></xs:schema>");
            XSD source = new XSD();
            source.xsdData.XsdFileName = xsd;
            // RootSelected picks Order, whose Id child is the element the connection uses.
            source.xsdData.RootSelected = "Order";
            string log;
            // No project data is passed, so Generate uses an empty CommonDataProvider.
            string export = Generate(source, FlatFileSchema("Code"), Connect("Id", "Code"), out log);
            // The parsed element is a column of the task, checked for data before the read.
            Assert.Contains("name=\"S_1_Id\"", export);
            Assert.Contains("Source data does not exist.", export);
            Assert.Contains("Astr(B,'10')", export);
        }

        [Fact]
        public void TemplateToFlatFile_ExportWritesTheTagValues()
        {
            string tpl = Path.Combine(dir, "order.tpl");
            Directory.CreateDirectory(dir);
            // Customer is the tag outside the MGREPEAT pair, and it is the one that gets
            // connected.
            File.WriteAllText(tpl, "<html><!$MG_Customer><!$MGREPEAT><!$MG_Line><!$MGENDREPEAT></html>");
            Template source = new Template();
            source.TemplateFile = tpl;
            string log;
            // Skip Source Record guards the call on no error; the guard ends with the task.
            string export = Generate(source, FlatFileSchema("Code"), (s, d) =>
            {
                // The error behavior is set on the mapper's Details inside the connect action, so
                // it is set before the mapper is saved.
                s.SchemaParent.MapperParent.Details.ErrorBehavior = ErrorBehavior.SkipSourceRecord;
                Connect("Customer", "Code")(s, d);
            }, out log);
            Assert.Contains("name=\"S_1_Customer\"", export);
            Assert.Contains("Astr(B,'10')", export);
            Assert.Contains("getparam('Error')=0", export);
            // callTaskCnd is a static of the generator, read after the build; it must be left
            // empty.
            Assert.Equal("", TorriMex.iBolt.Generate.MapperGenerate.Logic.CreateFirstTask.callTaskCnd);
        }

        /// <summary>
        /// Reads the columns of table orders of database mapper (made by .ci/run) through the
        /// ODBC resource (type 20), whose DSN is PostgreSQL on this machine.
        /// </summary>
        [Fact]
        public void DataBaseToFlatFile_ExportReadsTheTableColumns()
        {
            CommonDataProvider data = Project();
            data.ProjectNode.ProjectPath = dir;
            string ini = Path.Combine(dir, "odbc.ini");
            // ODBCINI points the ODBC driver manager at this file, which defines the DSN mapper
            // for the local PostgreSQL database.
            File.WriteAllText(ini, "[mapper]\nDriver=PostgreSQL Unicode\nServername=localhost\nPort=5432\nDatabase=mapper\n");
            Environment.SetEnvironmentVariable("ODBCINI", ini);
            // The statement's runtime form comes from the parser of the installation's functions.
            typeof(iBConstants).GetProperty("iBoltRootPath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, AppDomain.CurrentDomain.BaseDirectory);
            string property = "<Resource_Properties><ExpressionValue>{0}</ExpressionValue></Resource_Properties>";
            // Resource 10000 is named Sales, the name DBResource uses below. Its eight properties
            // are written in order: 20 first, mapper at the 4th, 7th and 8th places, and the rest
            // empty.
            File.WriteAllText(data.ProjectNode.ResourceFilePath, "<Resource_Settings><Resource_Element><Main_Resource_ID>10000</Main_Resource_ID><Main_Resource_Defintion><Resource_Type_Name>Sales</Resource_Type_Name>"
                + string.Concat(new[] { "20", "", "", "mapper", "", "", "mapper", "mapper" }.Select(v => string.Format(property, v))) + "</Main_Resource_Defintion></Resource_Element></Resource_Settings>");
            DataBase source = new DataBase();
            source.DBResource = "Sales";
            source.Statement = "SELECT id, customer FROM orders WHERE id > 5";
            source.Disconnect = true;
            string log;
            string export = Generate(source, FlatFileSchema("Code"), Connect("customer", "Code"), out log, data);
            Assert.Contains("name=\"S_1_customer\"", export);
            // Both columns are read into the task, the statement split at its fields.
            Assert.Contains("<Argument Variable=\"C\"/>", export);
            Assert.Contains("Translatenr(' customer FROM orders')", export);
            // Disconnect adds the source's database entry to IB_DBDSCNCT after the call.
            Assert.Contains("IB_DBDSCNCT')&amp;'@'&amp;'SourceDB_1_2_7_1 ')", export);
            // A destination's INSERT names each field after its column, in order.
            DataBase destination = new DataBase { DBResource = "Sales", Statement = "INSERT INTO orders (id,customer)", SchemaLocation = SchemaLocation.Destination };
            // The destination joins the mapper that Generate created for the source, reached
            // through source.MapperParent.
            source.MapperParent.AddSchema(destination);
            destination.BuildFields();
            Assert.Equal(new[] { "id", "customer" }, destination.RootField.arrayFieldsSons.Select(f => f.FieldName));
        }

        /// <summary>An ELSE after a closed inner IF belongs to the outer IF.</summary>
        [Fact]
        public void Template_PairsEachElseWithItsOpenIf()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "if.tpl"), "<!$MGIF_Paid><!$MGIF_Late><!$MGENDIF><!$MGELSE><!$MGENDIF>");
            Template template = new Template { TemplateFile = Path.Combine(dir, "if.tpl") };
            template.BuildFields();
            // The ENDIF tags make no fields, so the five tags give three fields.
            Assert.Equal(new[] { "Paid", "Late", "Else(Paid)" }, template.RootField.arrayFieldsSons.Select(f => f.FieldName));
        }

        /// <summary>A saved variable that the flow no longer has is left out.</summary>
        [Fact]
        public void Variables_LeaveOutAVariableTheFlowNoLongerHas()
        {
            TorriMex.iBolt.MapperNS.Mapper mapper = new TorriMex.iBolt.MapperNS.Mapper(Path.Combine(dir, "m.xml"), new iBMapperData(new iBStepData(), Project(), Path.Combine(dir, "f.flw"), 1));
            Variable variables = new Variable();
            // Guid.Empty matches no variable of flow 2, so of the two items only F.OrderID
            // remains. Single also fails if anything else is left.
            variables.variableData.VariablesList.Add(new VariableItem(Guid.Empty.ToString()));
            variables.variableData.VariablesList.Add(new VariableItem(VarGuid));
            mapper.AddSchema(variables);
            variables.BuildFields();
            Assert.Equal("F.OrderID", variables.RootField.arrayFieldsSons.Single().FieldName);
        }

        /// <summary>
        /// Saved and loaded again, an XSD destination keeps IsAppend and the link from an ODS
        /// source's Numeric field stays on Numeric rather than on Index (also numeric).
        /// </summary>
        [Fact]
        public void SaveAndLoad_KeepXsdAppendAndOdsLinks()
        {
            string file = Path.Combine(dir, "m.xml");
            iBMapperData data = new iBMapperData(new iBStepData(), Project(), Path.Combine(dir, "f.flw"), 1);
            TorriMex.iBolt.MapperNS.Mapper mapper = new TorriMex.iBolt.MapperNS.Mapper(file, data);
            ODS ods = new ODS();
            ods.odsData.OdsGUID = OdsGuid;
            FlatFile flatFile = FlatFileSchema("Code");
            XSD xsd = new XSD();
            // The chained assignment puts both the flat file and the XSD among the destinations.
            // The ODS keeps its default place and is read back as SourceSchemas[0].
            flatFile.SchemaLocation = xsd.SchemaLocation = SchemaLocation.Destination;
            foreach (Schema schema in new Schema[] { ods, flatFile, xsd })
            {
                mapper.AddSchema(schema);
                schema.BuildFields();
            }
            Connect("Numeric", "Code")(ods.RootField, flatFile.RootField);
            mapper.Save();
            // IsAppend is changed after a save, and isDirty must report that change so that the
            // second Save stores it.
            xsd.IsAppend = true;
            Assert.True(mapper.isDirty);
            mapper.Save();

            TorriMex.iBolt.MapperNS.Mapper loaded = new TorriMex.iBolt.MapperNS.Mapper(file, data);
            loaded.Load();
            // The XSD is read back as the second destination, after the flat file, in the order
            // the schemas were added.
            Assert.True(((XSD)loaded.DestinationSchemas[1]).IsAppend);
            Field numeric = ((Schema)loaded.SourceSchemas[0]).RootField.arrayFieldsSons.First(f => f.FieldName == "Numeric");
            // Same requires the loaded connection's source to be the very Numeric field object of
            // the reloaded ODS schema.
            Assert.Same(numeric, loaded.GetConnections(numeric).Single().SourceField);
        }

        /// <summary>The model chosen by name from the project's UDS repository, then its index field.</summary>
        [Fact]
        public void UDS_TakesItsModelByNameThenItsIndex()
        {
            TorriMex.iBolt.MapperNS.Mapper mapper = new TorriMex.iBolt.MapperNS.Mapper(Path.Combine(dir, "m.xml"), new iBMapperData(new iBStepData(), Project(), Path.Combine(dir, "f.flw"), 1));
            UDS uds = new UDS { SchemaLocation = SchemaLocation.Destination };
            mapper.AddSchema(uds);
            uds.BuildFields();
            // Setting UdsModelGUID to a model name stores that model's GUID, and the fields then
            // list its single field Code. IndexFieldGUID likewise takes a field name and stores
            // the field's GUID.
            uds.UdsModelGUID = "U.Orders";
            Assert.Equal(UdsGuid, uds.udsData.UdsModelGUID);
            Assert.Equal("Code", uds.RootField.arrayFieldsSons.Single().FieldName);
            uds.IndexFieldGUID = "Code";
            Assert.Equal(UdsGuid.Replace('5', '6'), uds.udsData.IndexfieldGUID);
        }

        [Fact]
        public void ConnectionRules_RefuseWhatCannotBeMapped()
        {
            // No mapper data is given; the connection rules below use only the schemas and the
            // mapper's connections.
            TorriMex.iBolt.MapperNS.Mapper mapper = new TorriMex.iBolt.MapperNS.Mapper(Path.Combine(dir, "m.xml"), null);
            FlatFile source = FlatFileSchema("Id"), destination = FlatFileSchema("Code");
            destination.SchemaLocation = SchemaLocation.Destination;
            mapper.AddSchema(source);
            mapper.AddSchema(destination);
            source.BuildFields();
            destination.BuildFields();
            Field sourceRoot = source.RootField, sourceId = sourceRoot.arrayFieldsSons[0];
            Field destinationRoot = destination.RootField, destinationCode = destinationRoot.arrayFieldsSons[0];
            Connection autoMap;

            // A record cannot be linked to a simple field, and a simple field cannot be linked to
            // a record.
            Assert.Equal(ConnectionErrors.Complex_To_Simple, ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(sourceRoot, destinationCode), out autoMap));
            Assert.Equal(ConnectionErrors.Simple_To_Complex, ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(sourceId, destinationRoot), out autoMap));
            // A field under unconnected records first needs its records connected.
            Assert.Equal(ConnectionErrors.AutoMap, ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(sourceId, destinationCode), out autoMap));
            // autoMap returns the record connection that has to come first, here the one between
            // the two roots.
            Assert.Same(sourceRoot, autoMap.SourceField);
            Assert.Same(destinationRoot, autoMap.DestinationField);

            mapper.Connect(sourceRoot, destinationRoot);
            // Once the roots are connected, the field link is accepted, and a second link to the
            // destination record is refused.
            Assert.Equal(ConnectionErrors.OK, ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(sourceId, destinationCode), out autoMap));
            Assert.Equal(ConnectionErrors.Destination_Complex_Exist, ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(sourceRoot, destinationRoot), out autoMap));
            mapper.Connect(sourceId, destinationCode);
            // The root connection cannot be deleted while the field connection under it still
            // exists.
            Assert.False(ConnectionsValidator.CanDeleteConnetion(mapper.Connections, mapper.GetConnections(destinationRoot)[0]));

            ((ComplexField)sourceRoot).maxInstance = 1;
            Assert.Equal(ConnectionErrors.Source_Complex_Single, ConnectionsValidator.CanDrag(sourceRoot));
        }

        /// <summary>A positional form holds each field once; the 26th variable is named Z.</summary>
        [Fact]
        public void PositionalForms_HoldEachFieldOnceAndNameTheTwentySixthZ()
        {
            string[] names = Enumerable.Range(1, 12).Select(i => "F" + i).ToArray();
            string log;
            // Twelve fields are mapped one to one on each side through ConnectSons.
            string export = Generate(FlatFileSchema(names), FlatFileSchema(names), ConnectSons, out log);
            string[] columns = System.Text.RegularExpressions.Regex.Matches(export, "<Data Column=\"(\\w+)\"/>").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToArray();
            // Distinct keeps the first occurrences in their order, so the two sequences are equal
            // only when no column name repeats.
            Assert.Equal(columns.Distinct(), columns);
            Assert.Contains("<Data Column=\"Z\"/>", export);
            Assert.DoesNotContain("@", export);
        }

        /// <summary>Alpha text mapped to a Logical field is compared upper-cased with 'TRUE'.</summary>
        [Fact]
        public void AlphaToLogical_ComparesWithUpperCaseTrue()
        {
            FlatFile destination = FlatFileSchema("Flag");
            // The line's type is changed to Logical on the schema data before Generate builds the
            // fields.
            destination.FlatFileData.FflatFileLineList[0].Type = MagicType.Logical;
            string log;
            string export = Generate(FlatFileSchema("Id"), destination, Connect("Id", "Flag"), out log);
            Assert.Contains("In(Upper(Trim(C)),'TRUE','1')", export);
        }
    }
}
