using System;
using System.IO;
using System.Linq;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using TorriMex.iBolt.NodeTypes.Mapper;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections;
using Xunit;

namespace Mapper.Tests
{
    public class MapperTests
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mappertest_" + Guid.NewGuid().ToString("N"));

        private static FlatFile FlatFileSchema(params string[] names)
        {
            FlatFile flatFile = new FlatFile();
            flatFile.FlatFileData.Delimited_Posi = Delimited_Positional.Positional;
            flatFile.FlatFileData.DataExp.ExpressionVal = "F.Data";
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
        private string Generate(Schema source, Schema destination, Action<Field, Field> connect, out string studioLog)
        {
            string project = Path.Combine(dir, "proj");
            string installation = Path.Combine(dir, "inst") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(project);
            Directory.CreateDirectory(installation + "temp");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "uniStudio.exe"), Path.Combine(installation, "uniStudio.exe"));
            string flowFile = project + "\\Flow2.flw";

            iBStepData step = new iBStepData();
            step.Properties.ID = 7;
            step.Properties.Name = "Map";
            FlowData flow = new FlowData();
            flow.Properties.ID = 2;
            flow.Properties.Name = "Orders";
            CommonDataProvider data = new CommonDataProvider();
            iBMapperData mapperData = new iBMapperData(step, data, flowFile, 1);

            TorriMex.iBolt.MapperNS.Mapper mapper = new TorriMex.iBolt.MapperNS.Mapper(project + "\\mapper_7.xml", mapperData);
            source.SchemaLocation = SchemaLocation.Source;
            destination.SchemaLocation = SchemaLocation.Destination;
            mapper.AddSchema(source);
            source.BuildFields();
            mapper.AddSchema(destination);
            destination.BuildFields();
            connect(source.RootField, destination.RootField);
            mapper.Save();

            MapperGenerateManager manager = new MapperGenerateManager(installation, project, project);
            manager.Build(step, flow, data, flowFile, project + "\\out", new iBBP { ID = 1 });
            manager.FinishBuilds();
            string error = TorriMex.iBolt.Generate.MapperGenerate.Logic.General.lastError;
            Assert.True(error == "", error);
            studioLog = File.ReadAllText(installation + "temp\\log");
            return File.ReadAllText(project + "\\mappergenerate\\exp\\1_2_7.Exp");
        }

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
            string export = Generate(FlatFileSchema("Id", "Name"), FlatFileSchema("Code", "Title"), ConnectSons, out log);
            Assert.Contains("S_1_Id", export);
            Assert.Contains("D_2_Title", export);
            Assert.Contains("1_2_7.Exp,OK", log);
        }
        [Fact]
        public void ConnectionRules_RefuseWhatCannotBeMapped()
        {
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

            Assert.Equal(ConnectionErrors.Complex_To_Simple, ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(sourceRoot, destinationCode), out autoMap));
            Assert.Equal(ConnectionErrors.Simple_To_Complex, ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(sourceId, destinationRoot), out autoMap));
            // A field under unconnected records first needs its records connected.
            Assert.Equal(ConnectionErrors.AutoMap, ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(sourceId, destinationCode), out autoMap));
            Assert.Same(sourceRoot, autoMap.SourceField);
            Assert.Same(destinationRoot, autoMap.DestinationField);

            mapper.Connect(sourceRoot, destinationRoot);
            Assert.Equal(ConnectionErrors.OK, ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(sourceId, destinationCode), out autoMap));
            Assert.Equal(ConnectionErrors.Destination_Complex_Exist, ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(sourceRoot, destinationRoot), out autoMap));
            mapper.Connect(sourceId, destinationCode);
            Assert.False(ConnectionsValidator.CanDeleteConnetion(mapper.Connections, mapper.GetConnections(destinationRoot)[0]));

            ((ComplexField)sourceRoot).maxInstance = 1;
            Assert.Equal(ConnectionErrors.Source_Complex_Single, ConnectionsValidator.CanDrag(sourceRoot));
        }
    }
}
