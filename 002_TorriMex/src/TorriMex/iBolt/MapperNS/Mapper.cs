/*
 * Loads and saves one step's data mapping and keeps it consistent for the editor. Load
 * deserializes MapperDetails, attaches each schema to the observable SourceSchemas or
 * DestinationSchemas list, places the stored connections on the saved fields, then has each schema
 * rebuild its field tree and drops the connections of fields that found no place. Save works the
 * other way: each schema writes its tree into Fields, the connections are converted back into
 * Details, and Details is serialized. Details' lists and the observable lists must change
 * together, which AddSchema and RemoveSchema both do. Variable lookups go through a
 * VariableListDataProvider over a flow's variable repository.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TorriMex.Common.Controls.MgTreeMapper.Models;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.NodeTypes.Flow;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections;
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.MapperNS
{
    /// <summary>
    /// The data mapper of one step: its source and destination schemas and the connections
    /// between their fields, kept in the mapper file (mapper_&lt;stepID&gt;.xml, a MapperDetails).
    /// </summary>
    public class Mapper
    {
        #region Properties
        public string MapperFileName { get; private set; }
        public iBMapperData MapperData { get; private set; }
        public MapperDetails Details { get; private set; }
        public ObservableCollection<IMgMapperItem> SourceSchemas { get; private set; }
        public ObservableCollection<IMgMapperItem> DestinationSchemas { get; private set; }
        public Connections Connections { get; private set; }
        /// <summary>
        /// Set by AddSchema, RemoveSchema, Connect (and so ConnectAll) and DeleteConnection;
        /// cleared only by Load and Save.
        /// </summary>
        public bool isDirty { get; set; }

        public CommonDataProvider CommonData
        {
            get { return MapperData.CommonData; }
        }
        #endregion

        /// <summary>
        /// Touches no file; Details starts as an empty MapperDetails, so AddSchema can be used
        /// before or without Load.
        /// </summary>
        public Mapper(string mapperFileName, iBMapperData mapperData)
        {
            MapperFileName = mapperFileName;
            MapperData = mapperData;
            SourceSchemas = new ObservableCollection<IMgMapperItem>();
            DestinationSchemas = new ObservableCollection<IMgMapperItem>();
            Connections = new Connections();
            Details = new MapperDetails();
        }

        #region Load and save
        /// <summary>
        /// Loads the mapper for generation (no editor).
        /// </summary>
        public void StartWithoutGUI()
        {
            Load();
        }

        /// <summary>
        /// Reads the mapper file (a missing file gives an empty mapper), rebuilds each schema's
        /// fields and restores the connections; connections whose fields no longer exist are
        /// dropped.
        /// </summary>
        public void Load()
        {
            // When the file is missing, Details keeps whatever it held: the empty one from the
            // constructor, or the previous one if Load runs again.
            if (File.Exists(MapperFileName))
            {
                using (StreamReader reader = new StreamReader(MapperFileName))
                    Details = (MapperDetails)new XmlSerializer(typeof(MapperDetails)).Deserialize(reader);
            }
            // Either list may be null here; AllSchemas concatenates both, so they are filled in
            // before anything enumerates them.
            if (Details.SourceSchemas == null)
                Details.SourceSchemas = new List<Schema>();
            if (Details.DestinationSchemas == null)
                Details.DestinationSchemas = new List<Schema>();
            // Clearing first lets Load run more than once without duplicating schemas in the
            // editor lists or connections.
            SourceSchemas.Clear();
            DestinationSchemas.Clear();
            Connections.Clear();
            foreach (Schema schema in Details.SourceSchemas)
                Attach(schema, SchemaLocation.Source);
            foreach (Schema schema in Details.DestinationSchemas)
                Attach(schema, SchemaLocation.Destination);

            // The connections are made on the saved fields first; the rebuilt trees take them over.
            List<ConnectionData> lostConnections;
            Connections.AddRange(ConnectionDataConverter.Convert(Details.Connections, this, out lostConnections).ToArray());
            foreach (Schema schema in AllSchemas())
            {
                // The order matters: BuildFields runs after the connections sit on the saved
                // fields, and DropLostFields must follow BuildFields because it treats whatever is
                // still in Fields as lost. Rebuilding is not a user change, so isDirty is reset.
                schema.BuildFields();
                DropLostFields(schema);
                schema.isDirty = false;
            }
            isDirty = false;
        }

        public void Save()
        {
            // Fields is emptied first so SaveFields writes only the current tree into it, with no
            // leftovers from earlier.
            foreach (Schema schema in AllSchemas())
            {
                schema.Fields.Clear();
                schema.SaveFields();
            }
            // Details is what gets serialized, so the live connections must be converted back into
            // it before writing.
            Details.Connections = ConnectionDataConverter.ConvertBack(Connections.AllConnections);
            // StreamWriter on a path overwrites any existing file.
            using (StreamWriter writer = new StreamWriter(MapperFileName))
                new XmlSerializer(typeof(MapperDetails)).Serialize(writer, Details);
            foreach (Schema schema in AllSchemas())
            {
                // Clearing afterwards leaves Fields empty, the same state Load ends in.
                schema.Fields.Clear();
                schema.isDirty = false;
            }
            isDirty = false;
        }

        /// <summary>
        /// Saved fields that found no field in the rebuilt tree lose their connections.
        /// </summary>
        public void DropLostFields(Schema schema)
        {
            foreach (Field lost in schema.Fields)
            {
                lost.SchemaParent = schema;
                if (Connections.HasConnections(lost))
                    Connections.RemoveField(lost);
            }
            // Leaves Fields empty; Save fills it anew from the tree.
            schema.Fields.Clear();
        }

        private void Attach(Schema schema, SchemaLocation location)
        {
            // Attach only sets the back-references and adds to the editor list; the caller is
            // responsible for Details: Load's schemas are already there, and AddSchema adds them
            // itself.
            schema.MapperParent = this;
            schema.SchemaLocation = location;
            if (location == SchemaLocation.Source)
                SourceSchemas.Add(schema);
            else
                DestinationSchemas.Add(schema);
        }

        private IEnumerable<Schema> AllSchemas()
        {
            // Source schemas first, then destination; both lists must be non-null when enumerated.
            return Details.SourceSchemas.Concat(Details.DestinationSchemas);
        }
        #endregion

        #region Schemas
        /// <summary>
        /// Adds the schema on its SchemaLocation side with the next free schema ID.
        /// </summary>
        public void AddSchema(Schema schema)
        {
            if (Details.SourceSchemas == null)
                Details.SourceSchemas = new List<Schema>();
            if (Details.DestinationSchemas == null)
                Details.DestinationSchemas = new List<Schema>();
            // The new ID is one above the highest on either side: with IDs 1 and 3 the next is 4;
            // with no schemas DefaultIfEmpty gives 0, so the first is 1. Removing the highest
            // schema lets its ID be handed out again.
            schema.SchemaID = AllSchemas().Select(s => s.SchemaID).DefaultIfEmpty(0).Max() + 1;
            if (schema.SchemaLocation == SchemaLocation.Source)
                Details.SourceSchemas.Add(schema);
            else
                Details.DestinationSchemas.Add(schema);
            Attach(schema, schema.SchemaLocation);
            isDirty = true;
        }

        /// <summary>
        /// Removes the schema and every connection of its fields.
        /// </summary>
        public void RemoveSchema(Schema schema)
        {
            if (schema == null)
                return;
            // Connections are removed while the schema's fields are still reachable, before the
            // schema leaves any list.
            Connections.RemoveAllConnections(schema.GetAllFields().ToArray());
            // A schema is on one side only; Remove on the other list simply finds nothing.
            Details.SourceSchemas.Remove(schema);
            Details.DestinationSchemas.Remove(schema);
            SourceSchemas.Remove(schema);
            DestinationSchemas.Remove(schema);
            isDirty = true;
        }
        #endregion

        #region Connections
        public void Connect(Field sourceField, Field destinationField)
        {
            Connections.Add(new Connection(sourceField, destinationField));
            isDirty = true;
        }

        /// <summary>
        /// Connects the two fields, then, recursively, the sons of the same name that the
        /// connection rules allow.
        /// </summary>
        public void ConnectAll(Field sourceField, Field destinationField)
        {
            Connection connection = new Connection(sourceField, destinationField);
            Connection autoMap;
            // The pair is connected only if it is not already connected and the validator returns
            // OK.
            if (!Connections.Exists(connection) &&
                ConnectionsValidator.CanAddConnection(Connections, connection, out autoMap) == ConnectionErrors.OK)
                Connect(sourceField, destinationField);
            // The recursion goes on even if the parent pair was rejected. Each destination son is
            // paired with the first source son of the same FieldName; a destination son with no
            // such source son is skipped. For example, destination sons A and B under source sons
            // A and C connect only A to A, then recurse into them.
            foreach (Field destinationSon in destinationField.arrayFieldsSons)
            {
                Field sourceSon = sourceField.arrayFieldsSons.FirstOrDefault(f => f.FieldName == destinationSon.FieldName);
                if (sourceSon != null)
                    ConnectAll(sourceSon, destinationSon);
            }
        }

        public void DeleteConnection(Connection connection)
        {
            Connections.Remove(connection);
            isDirty = true;
        }

        public Connection[] GetConnections(Field field)
        {
            return Connections.GetConnections(field);
        }

        /// <summary>
        /// Connections of the field and of all the fields under it.
        /// </summary>
        public int GetConnectionSonsCount(Field field)
        {
            // For example, a field with one connection whose two sons have two and zero gives 1 +
            // 2 + 0 = 3.
            int count = Connections.GetConnections(field).Length;
            foreach (Field son in field.arrayFieldsSons)
                count += GetConnectionSonsCount(son);
            return count;
        }
        #endregion

        #region Variables
        /// <summary>
        /// The variables of the flow of the given ID (the mapper's own flow or another flow of
        /// the project).
        /// </summary>
        public List<VariableRepositoryItem> GetAllVariablesList(int flowID)
        {
            CommonDataProvider provider = CommonData;
            // Only another flow's ID triggers a search of the project's flow nodes; an unknown ID
            // gives an empty list. Without a ProjectNode the mapper's own provider is used
            // whatever the ID.
            if (flowID != MapperData.FlowID && CommonData.ProjectNode != null)
            {
                List<iBFlowNode> flowNodes = new List<iBFlowNode>();
                CommonData.ProjectNode.FindNodesOfType<iBFlowNode>(flowNodes);
                iBFlowNode flowNode = flowNodes.FirstOrDefault(node => node.FlowProperties.ID == flowID);
                if (flowNode == null)
                    return new List<VariableRepositoryItem>();
                provider = new CommonDataProvider(CommonData.ProjectNode, flowNode.FlowDataObj, null);
            }
            VariableListDataProvider variables = new VariableListDataProvider(provider);
            // Setting FlowVariables limits the listing to that flow's variable repository, without
            // the global and context variables, and the provider leaves out deleted variables.
            variables.RepositoryType = RepositoryType.FlowVariables;
            return variables.GetList().OfType<VariableRepositoryItem>().ToList();
        }

        public VariableRepositoryItem GetVariableByName(string name)
        {
            // Exact, case-sensitive match on Name within the mapper's own flow; null when none
            // matches.
            return GetAllVariablesList(MapperData.FlowID).FirstOrDefault(v => v.Name == name);
        }
        #endregion
    }
}
