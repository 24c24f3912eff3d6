/*
 * Adapts a Mapper model to the IMgMapperManager interface that the tree-mapper control binds to:
 * MapperDataContext creates one MapperManagerViewModel, which forwards schema collections, schema
 * drops and connection edits to the wrapped mapper. Schema drops rely on shared static state,
 * where MapperDefines.schemaDragged holds the schema being dragged, CanAddSchema inspects it and
 * AddSchema copies and then clears it. Connection edits pass through ConnectionsValidator: the Can
 * methods turn its answers into MgMapperActionResult values of None, Answer or Error, and Connect
 * and DeleteConnection run the same checks again before changing the mapper.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using TorriMex.Common.Controls.MgTreeMapper.Models;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections;
using System.Collections.Generic;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;

namespace TorriMex.iBolt.NodeTypes.Mapper.Editor.ViewModel
{
    /// <summary>
    /// Binding root for the editor; its single manager is set in the constructor and never
    /// reassigned, so the mapperManager property never changes.
    /// </summary>
    public class MapperDataContext : INotifyPropertyChanged
    {
        private MapperManagerViewModel manager;

        public MapperDataContext(MapperNS.Mapper mapper)
        {
            manager = new MapperManagerViewModel(mapper);
        }

        public IMgMapperManager mapperManager
        {
            get
            {
                return manager;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public void InvokePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public sealed class MapperManagerViewModel : IMgMapperManager, INotifyPropertyChanged
    {
        private MapperNS.Mapper mapper;
        private log4net.ILog logger;

        public MapperManagerViewModel(MapperNS.Mapper mapper)
        {
            // The logger is named after the declaring type, MapperManagerViewModel.
            this.logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            this.mapper = mapper;
        }

        #region IMgMapperManager Members


        #region IMagicMapperActions Members

        /// <summary>
        /// The dropped schema is never added itself: FactoryCreateSchema makes a new instance,
        /// which gets the drop tree's location, goes into the mapper and then builds its fields.
        /// The element and index arguments are not used.
        /// </summary>
        public void AddSchema(Common.Controls.MgTreeMapper.Models.MgMapperTreeLocation tree, object element, int index)
        {
            if (MapperDefines.schemaDragged != null)
            {
                Schema schemaOriginal = MapperDefines.schemaDragged;
                Schema schemaNew = null;

                schemaNew = schemaOriginal.FactoryCreateSchema();
                schemaNew.SchemaLocation = MapperDefines.ConvertLocationBack(tree);

                if (schemaNew != null)
                {
                    mapper.AddSchema(schemaNew);
                    schemaNew.BuildFields();
                }
            }
            // Cleared whether or not a schema was added, so each drag can be dropped once; a later
            // call without a new drag adds nothing.
            MapperDefines.schemaDragged = null;

        }

        /// <summary>
        /// An Error result is returned when nothing is being dragged. The destination tree accepts
        /// any schema, while the source tree rejects Template and CallFlow schemas; a schema
        /// matching both tests gets the CallFlow message because that test runs second.
        /// </summary>
        public IMgMapperActionResult CanAddSchema(Common.Controls.MgTreeMapper.Models.MgMapperTreeLocation tree, object element)
        {
            if (MapperDefines.schemaDragged == null)
                return new MgMapperActionResult(MgMapperActionResultType.Error, "Template can't be in source side", 0, 0);
            Schema schemaOriginal = MapperDefines.schemaDragged;
            MgMapperActionResult result = new MgMapperActionResult(MgMapperActionResultType.None, "", 0, 0);
            if (tree == MgMapperTreeLocation.SourceTree)
            {
                if (schemaOriginal is Template)
                {
                    result = new MgMapperActionResult(MgMapperActionResultType.Error, "Template can't be in source side", 0, 0);
                }
                if (schemaOriginal is CallFlow)
                {
                    result = new MgMapperActionResult(MgMapperActionResultType.Error, "CallFlow can't be in source side", 0, 0);
                }
            }
            return result;
        }

        public void DeleteSchema(Common.Controls.MgTreeMapper.Models.MgMapperTreeLocation tree, Common.Controls.MgTreeMapper.Models.IMgMapperItem element)
        {
            // The tree argument is not consulted; the item is passed to the mapper as a Schema.
            mapper.RemoveSchema(element as Schema);
        }

        public ObservableCollection<IMgMapperItem> DestinationSchemaCollection
        {
            get { return mapper.DestinationSchemas; }
        }

        public ObservableCollection<IMgMapperItem> SourceSchemaCollection
        {
            get { return mapper.SourceSchemas; }
        }

        public ObservableCollection<IMgMapperConnection> Connections
        {
            get { return mapper.Connections; }
        }

        /// <summary>
        /// Connections are counted only for Field items; schemas and any other items report 0.
        /// </summary>
        public int GetConnectionCount(Common.Controls.MgTreeMapper.Models.IMgMapperItem mapperItem)
        {
            if (mapperItem is Field)
            {
                return mapper.GetConnectionSonsCount(mapperItem as Field);
            }
            else
            {
                return 0;
            }
        }

        public List<IMgMapperConnection> GetConnections(Common.Controls.MgTreeMapper.Models.IMgMapperItem mapperItem)
        {
            if (mapperItem is Field)
            {
                List<Connection> connectionList = new List<Connection>();
                // The field's connections are first copied into a List<Connection>, and ConvertAll
                // then converts each element, because a List<Connection> cannot be returned as a
                // List<IMgMapperConnection>.
                connectionList.AddRange(mapper.Connections.GetConnections(mapperItem as Field));
             
                return connectionList.ConvertAll<IMgMapperConnection>(item => item);
            }
            else
            {
                // Items that are not fields get a new empty list rather than null.
                return new List<IMgMapperConnection>();
            }
        }

        /// <summary>
        /// The destination must be a Field outside the source tree; the validator then decides,
        /// with None giving None, AutoMap giving Answer and any other error giving Error with an
        /// empty message. The connection the validator returns through its out parameter is
        /// discarded here.
        /// </summary>
        public IMgMapperActionResult CanConnect(Common.Controls.MgTreeMapper.Models.IMgMapperItem source, Common.Controls.MgTreeMapper.Models.IMgMapperItem destination)
        {
            Field destinationField = destination as Field;
            if (destinationField == null)
                return new MgMapperActionResult(MgMapperActionResultType.Error, "Destination type is not a field", 0, 0);
            // A field located in the source tree can never be a connection target.
            if (MapperDefines.ConvertLocation(destinationField.SchemaLocation) == MgMapperTreeLocation.SourceTree)
                return new MgMapperActionResult(MgMapperActionResultType.Error, string.Empty, 0, 0);

            Connection newConnection;
            ConnectionErrors error = Schemas.Fields.Connections.ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(source as Field, destination as Field), out newConnection);
            MgMapperActionResult newResult;
            if (error == ConnectionErrors.None)
            {
                newResult = new MgMapperActionResult(MgMapperActionResultType.None, "", 0, 0);
            }
            else
                if (error == ConnectionErrors.AutoMap)
                {
                    newResult = new MgMapperActionResult(MgMapperActionResultType.Answer, "", 0, 0);
                }
                else
                {
                    newResult = new MgMapperActionResult(MgMapperActionResultType.Error, "", 0, 0);
                }
            return newResult;
        }

        public IMgMapperActionResult CanDeleteConnection(IMgMapperConnection connection)
        {
            // The validator's yes or no is mapped to None or Error.
            bool res = Schemas.Fields.Connections.ConnectionsValidator.CanDeleteConnetion(mapper.Connections, connection as Connection);
            MgMapperActionResult newResult;
            if (res == true)
            {
                newResult = new MgMapperActionResult(MgMapperActionResultType.None, "", 0, 0);
            }
            else
            {
                newResult = new MgMapperActionResult(MgMapperActionResultType.Error, "", 0, 0);
            }
            return newResult;
        }

        public IMgMapperActionResult CanDrag(IMgMapperItem source)
        {
            // Dragging is allowed only when the validator answers None for the item taken as a
            // Field.
            ConnectionErrors controlResult = Schemas.Fields.Connections.ConnectionsValidator.CanDrag(source as Field);
            if (controlResult == ConnectionErrors.None)
            {
                return new MgMapperActionResult(MgMapperActionResultType.None, "", 0, 0);
            }
            else
            {
                return new MgMapperActionResult(MgMapperActionResultType.Error, "", 0, 0);
            }
        }

        public void Connect(IMgMapperItem source, IMgMapperItem destination)
        {
            Connection myConnection;
            // The validator runs again here, so the outcome does not depend on an earlier
            // CanConnect call.
            ConnectionErrors error = Schemas.Fields.Connections.ConnectionsValidator.CanAddConnection(mapper.Connections, new Connection(source as Field, destination as Field), out myConnection);
            // On AutoMap two connections are made: first the one the validator returned through
            // its out parameter, then the requested pair. For a drag from A to B where the
            // validator hands back C to D, the mapper connects C to D and then A to B.
            if (error == ConnectionErrors.AutoMap)
            {
                mapper.Connect(myConnection.SourceField, myConnection.DestinationField);
                mapper.Connect(source as Field, destination as Field);
            }
            else
                if (error == ConnectionErrors.None)
                {
                    mapper.Connect(source as Field, destination as Field);
                }
        }

        public void ConnectAll(IMgMapperItem source, IMgMapperItem destination)
        {
            // ConnectAll skips the validator and hands both items to the mapper as fields.
            mapper.ConnectAll(source as Field, destination as Field);
        }

        public void DeleteConnection(IMgMapperConnection connection)
        {
            bool isValidToDelete = Schemas.Fields.Connections.ConnectionsValidator.CanDeleteConnetion(mapper.Connections, connection as Connection);

            // A deletion that the validator refuses is silently ignored.
            if (isValidToDelete)
            {
                mapper.DeleteConnection(connection as Connection);
            }
        }

        public void DeleteConnections(List<IMgMapperConnection> connections)
        {
            foreach (IMgMapperConnection connection in connections)
            {
                // Every item passes through the checked single delete, so some connections in the
                // list may be removed while others stay.
                this.DeleteConnection(connection);
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        public void InvokePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #endregion
    }
}
