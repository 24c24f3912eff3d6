using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Collections.Specialized;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS;
using TorriMex.Common.Controls.MgTreeMapper.Models;
using TorriMex.iBolt.MapperNS.Schemas;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections {
	public static class ConnectionDataConverter {
		/// <summary>
		/// Links whose schema or field can no longer be found are handed back in
		/// errorsConnectionCollection instead of failing the whole load; a null input gives two
		/// empty lists.
		/// </summary>
		public static List<Connection> Convert(List<ConnectionData> connections, MapperNS.Mapper mapper, out List<ConnectionData> errorsConnectionCollection) {
			errorsConnectionCollection = new List<ConnectionData>();

			List<Connection> connectionCollection = new List<Connection>();
			if (connections == null) {
				return connectionCollection;
			}

			foreach (ConnectionData connectionData in connections) {
				Connection connection = Convert(connectionData, mapper);
				if (connection != null) {
					connectionCollection.Add(connection);
				}
				else {
					errorsConnectionCollection.Add(connectionData);
				}
			}

			return connectionCollection;
		}
		/// <summary>
		/// convert the Connection objects to ConnectionData object 
		/// </summary>
		/// <param name="connections"></param>
		/// <returns></returns>
		public static List<ConnectionData> ConvertBack(Connection[] connections) {
			// Throws on a null array; each link is reduced to schema IDs and field identifiers so
			// it can be stored and matched again after reload.
			List<ConnectionData> connectionDataCollection = new List<ConnectionData>(connections.Length);
			foreach (Connection connection in connections) {
				ConnectionData connectionData = new ConnectionData();
				connectionData.DestinationIdentifier = connection.DestinationField.Identifier;
				connectionData.DestinationSchemaID = connection.DestinationField.SchemaID;
				connectionData.SourceIdentifier = connection.SourceField.Identifier;
				connectionData.SourceSchemaID = connection.SourceField.SchemaID;
				connectionDataCollection.Add(connectionData);
			}
			return connectionDataCollection;
		}

		/// <summary>
		/// Returns null as soon as either schema or either field cannot be resolved, so the caller
		/// counts the link as an error.
		/// </summary>
		private static Connection Convert(ConnectionData connectionData, MapperNS.Mapper mapper) {
			//
			// try to get schema by ID
			//
			Schema sourceSchema = mapper.Details.GetSchema(connectionData.SourceSchemaID);
			if (sourceSchema == null) {
				return null;
			}

			//
			// try to get source field by identifier
			//
			Field sourceField = sourceSchema.GetField(connectionData.SourceIdentifier);
			if (sourceField == null) {
				return null;

			}

			//
			// try to get schema by ID
			//
			Schema destSchema = mapper.Details.GetSchema(connectionData.DestinationSchemaID);
			if (destSchema == null) {
				return null;
			}

			//
			// try to get source field by identifier
			//
			Field destField = destSchema.GetField(connectionData.DestinationIdentifier);
			if (destField == null) {
				return null;
			}



			Connection connection = new Connection(sourceField, destField);
			return connection;
		}
	}

	/// <summary>
	/// Represent a collection of connections between fields
	/// </summary>
	public class Connections : ObservableCollection<IMgMapperConnection> {
		/// <summary>
		/// Get all connections
		/// </summary>
		/// Note: do not use if SrcConnections and DestConnections are modified directly
		public Connection[] AllConnections {
			// Read from the source index, not the observable list, so it only matches when the
			// indexes have not been changed on their own.
			get {
				return srcConnections.AllConnections;
			}
		}

		private ConnectionCollection srcConnections = new ConnectionCollection();
		private ConnectionCollection destConnections = new ConnectionCollection();
		private bool suppressNotification = false;


		public Connections() {
			// Calls the hiding Clear so both field indexes start empty as well.
			this.Clear();
		}
		public Connections(Connections connections)
			: this() {
			// Copies references to the same Connection objects into new indexes; the links
			// themselves are shared with the original.
			this.AddRange(connections.AllConnections);
		}

		public void Add(Connection connection) {
			//
			// First, update the connections
			//
			this.srcConnections.AddConnection(connection.SourceField, connection);
			// Both indexes are updated before the base list; a duplicate throws from the source
			// index first, leaving nothing added.
			this.destConnections.AddConnection(connection.DestinationField, connection);

			//
			// Add to the collection
			//
			base.Add(connection);
		}

		/// <summary>
		/// Add Range of connections to the collection
		///  Raised CollectionChanged event only once
		/// </summary>
		/// <param name="connections"></param>
		public void AddRange(Connection[] connections) {
			if (connections == null) {
				throw new ArgumentNullException("AddRange: connections ref was not set to an instance of an object");
			}

			// Per-item events are held back and a single Reset is raised at the end; if Add throws
			// part way, notification stays suppressed.
			this.suppressNotification = true;
			foreach (Connection connection in connections) {
				this.Add(connection);
			}
			this.suppressNotification = false;

			//
			// Notify
			//
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Get all connections that related to the specified field
		/// The source and destiniation collection are determined by the field location member
		/// </summary>
		/// <param name="field"> source field object reference</param>
		/// <returns>all connections that are connected to this field</returns>
		public Connection[] GetConnections(Field field) {
			if (field == null) {
				throw new ArgumentNullException("field reference not set to an instance of an object");
			}

			// The field's SchemaLocation picks the index; anything other than SOURCE is looked up
			// in the destination index.
			return this.GetRelativeConnectionCollection(field.SchemaLocation).GetConnections(field);
		}

		/// <summary>
		/// Get all connections by schema location 
		/// </summary>
		/// <param name="location">schema location</param>
		/// <returns>all connections according to the schema location source collection or destination collection</returns>
		public Connection[] GetConnections(SchemaLocation location) {
			return this.GetRelativeConnectionCollection(location).AllConnections;
		}

		/// <summary>
		/// Remove a connection
		/// </summary>
		/// <param name="connection">connection to remove</param>
		/// <returns>true, if connection removed successfully otherwise false</returns>
		public bool Remove(Connection connection) {
			// All three removals are attempted even when one fails; true only if the link was in
			// both indexes and the list.
			bool bRemoveSrcConnection = this.srcConnections.RemoveConnection(connection.SourceField, connection);
			bool bRemoveDestConnection = this.destConnections.RemoveConnection(connection.DestinationField, connection);
			bool bRemovefromObservable = base.Remove(connection);

			return (bRemoveSrcConnection && bRemoveDestConnection && bRemovefromObservable);
		}

		/// <summary>
		/// remove a field from mapper (source/target)
		/// </summary>
		/// <param name="field">the field to remove</param> 
		public void RemoveField(Field field) {
			//
			// Get all the connections of the field
			//
			Connection[] connections = this.GetConnections(field);

			//
			// remove the connections
			//
			this.suppressNotification = true;
			// Removing through Remove keeps both indexes and the list in step before the field key
			// itself is dropped.
			foreach (Connection connection in connections) {
				this.Remove(connection);
			}
			// Re-enables notification before the Reset below so that event is raised; when called
			// from RemoveAllConnections this also re-enables it early.
			this.suppressNotification = false;

			//
			// remove the field from the collection
			//
			{
				ConnectionCollection destOrSrcConnections = this.GetRelativeConnectionCollection(field.SchemaLocation);
				// Drops the field's own key from its side's index after its links are gone.
				destOrSrcConnections.Remove(field);
				//
				// Notify that there is change in the collection
				//
				this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}

		

		}
		/// <summary>
		/// Remove all related connections
		/// </summary>
		/// <param name="fields">fields to remove</param>
		public void RemoveAllConnections(Field[] fields) {
			if (fields == null) {
				throw new ArgumentNullException("Fields reference not set to an instance of an object");
			}

			this.suppressNotification = true;
			foreach (Field field in fields) {
				this.RemoveField(field);
			}
			this.suppressNotification = false;

			//
			// Notify
			//
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Replace field 
		/// </summary>
		/// <param name="existingField">field to replace</param>
		/// <param name="newField">replaced field</param>
		/// <returns> replaced connections </returns>
		public Connection[] ReplaceField(Field existingField, Field newField) {
			// Only the index on the field's own side is rekeyed; the opposite index and the
			// observable list keep the same Connection objects, updated in place.
			ConnectionCollection destOrSrcConnections = this.GetRelativeConnectionCollection(existingField.SchemaLocation);
			return destOrSrcConnections.ReplaceField(existingField, newField);
			
		}

		/// <summary>
		/// Check if field has connections
		/// </summary>
		/// <param name="field">the field to check</param>
		/// <returns>true if there is connection related to the field</returns>
		public bool HasConnections(Field field) {
			ConnectionCollection destOrSrcConnections = this.GetRelativeConnectionCollection(field.SchemaLocation);
			return destOrSrcConnections.HasConnection(field);
		}

		/// <summary>
		/// Check if given connection exists
		/// </summary>
		/// <param name="connection">connection object to check</param>
		/// <returns>True if the connection is found in connections collection, otherwise false</returns>
		public bool Exists(Connection connection) {
			//
			// Note: can't compare by reference, because mapping deserialization would create diff. Origin connection upon sav/restore
			//
			return this.srcConnections.ExistsConnection(connection.SourceField, connection);
		}

		/// <summary>
		/// Clear connections
		/// </summary>
		public new void Clear() {
			this.srcConnections.Clear();
			this.destConnections.Clear();
			// Both indexes are cleared together with the list so none keeps stale links.
			base.Clear();
		}

		/// <summary>
		/// Check if should trigger collection changed event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
			// While a batch operation runs, change events are dropped and the caller raises one
			// Reset afterwards.
			if (!this.suppressNotification) {
				base.OnCollectionChanged(e);
			}
		}
		private ConnectionCollection GetRelativeConnectionCollection(SchemaLocation location) {
			// Any location other than SOURCE maps to the destination index.
			return (location == SchemaLocation.SOURCE) ? this.srcConnections : this.destConnections;
		}



		[DebuggerDisplay("Connections={Count} Fields={connections.Keys.Count}")]
		private class ConnectionCollection {
			/// <summary>
			/// Get all connections that exists in the collection.
			/// </summary>
			/// <remarks>
			/// This property preforms search for all connections each call
			/// </remarks>
			public Connection[] AllConnections {
				get {
					//
					// Single liner C# lamda expression :)
					//
					return connections.Values.SelectMany(x => x).ToArray();
				}
			}

			/// <summary>
			/// Return the count of all connections. 
			/// </summary>
			/// <remarks>
			/// This property preforms search for all connections each call
			/// </remarks>
			public int Count {
				get {
					return this.AllConnections.Length;
				}
			}
			/// <summary>
			/// Check if a give field has connections
			/// </summary>
			/// <param name="field">the field to check</param>
			/// <returns>True if field has connections otherwise false</returns>
			public bool HasConnection(Field field) {
				if (!this.Exists(field)) {
					return false;
				} else if (this.connections[field] == null || this.connections[field].Count <= 0) {
					return false;
				}
				return true;
			}
			/// <summary>
			/// check if a given field exists in the collection
			/// </summary>
			/// <param name="field">the field to check</param>
			/// <returns>true if it found in the collection otherwise false</returns>
			public bool Exists(Field field) {
				if (field == null) {
					throw new ArgumentNullException("field object reference is not set to an instance of an object");
				}
				return this.connections.ContainsKey(field);
			}
			/// <summary>
			/// check if a connection exist to the field
			/// </summary>
			/// <param name="field">the field to check</param>
			/// <param name="connection">the connection to check</param>
			/// <returns>true if exists else false </returns>
			public bool ExistsConnection(Field fieldRelated, Connection connection) {
				if (!this.HasConnection(fieldRelated)) {
					return false;
				}

				// Uses == on Connection, which matches by equality if the type defines it, else by
				// reference.
				Connection foundConnection = this.connections[fieldRelated].Find(x => x == connection);
				return foundConnection != null;
			}

			/// <summary>
			/// Get all connections that related to the specified field
			/// </summary>
			/// <param name="field">field reference</param>
			/// <returns>returns all connections of the given field</returns>
			public Connection[] GetConnections(Field field) {
				if (!this.HasConnection(field)) {
					return new List<Connection>().ToArray();
				}

				return this.connections[field].ToArray();
			}

			/// <summary>
			/// Add new connection
			/// </summary>
			/// <param name="fieldRelated">The field that the connection is related to</param>
			/// <param name="connection">The connection to add</param>
			public void AddConnection(Field fieldRelated, Connection connection) {
				//
				// create empty entries if neccessary
				//
				if (!this.HasConnection(fieldRelated)) {
					// A key may already exist with an empty list after its links were removed, so
					// it is only added when missing.
					if (!this.connections.ContainsKey(fieldRelated)) {
						this.connections.Add(fieldRelated, new List<Connection>());
					}
				}

				//
				// Validates that the connection is not already exists
				//
				if (this.ExistsConnection(fieldRelated, connection)) {
					// Duplicate links on the same field are rejected with an exception rather than
					// ignored.
					throw new ArgumentException(String.Format("Connection already exists. [{0}]", connection));
				}
				this.connections[fieldRelated].Add(connection);

			}

			/// <summary>
			/// Remove a field from the collection
			/// </summary>
			/// <param name="field">field to remove</param>
			/// <returns>true if removed else false</returns>
			public bool Remove(Field field) {
				// Returns false if the field was never a key; no exception.
				this.ClearAllConnections(field);
				return this.connections.Remove(field);
			}
			/// <summary>
			/// Remove all connections related to a specified field
			/// field will be not be removed!!
			/// </summary>
			/// <param name="field">the field to remove</param>
			public void ClearAllConnections(Field fieldRelated) {
				if (!this.HasConnection(fieldRelated)) {
					return; //No errors
				}

				//
				// clear all connections
				//
				this.connections[fieldRelated].Clear();
			}

			/// <summary>
			/// Remove a connection from related field
			/// </summary>
			/// <param name="fromField">the field which related to the connection</param>
			/// <param name="connection">the connection to remove</param>
			/// <returns>return the status if the connection was removed successfully</returns>
			public bool RemoveConnection(Field fromField, Connection connection) {

				if (!this.HasConnection(fromField)) {
					return false;
				}

				return this.connections[fromField].Remove(connection);
			}

			/// <summary>
			/// Replace field in connections
			/// </summary>
			/// <param name="existingField">The Field to replace</param>
			/// <param name="newField">the replacement field</param>
			/// <returns>the replaced connections</returns>
			public Connection[] ReplaceField(Field existingField, Field newField) {
				if (existingField == null || newField == null) {
					throw new ArgumentNullException("Existing field or new field was not set to an instance of an object");
				} else if (!this.connections.ContainsKey(existingField)) {
					throw new ArgumentException("Existing field not found. Field:" + existingField);
				} else if (this.connections.ContainsKey(newField) && !this.connections.Comparer.Equals(existingField, newField)) {
					throw new ArgumentException("New field already exists. Field:" + newField);
				}

				List<Connection> replacedConnections;

				List<Connection> fieldConnections = this.connections[existingField];
				replacedConnections = new List<Connection>(fieldConnections.Count);
				// Snapshots copies of the links before they are changed, so the caller gets them
				// as they were before the replacement.
				fieldConnections.ForEach(item => replacedConnections.Add(new Connection(item)));

				//
				// Remove old field
				//
				this.connections.Remove(existingField);

				//
				// Update connections
				//
				foreach (Connection connection in fieldConnections) {
					// The same list instance is moved under the new key, so links referenced
					// elsewhere see the new field too.
					connection.ReplaceField(existingField, newField);
				}

				//
				// Add new field
				//
				this.connections.Add(newField, fieldConnections);

				return replacedConnections.ToArray();
			}

			/// <summary>
			/// Clear all connections
			/// </summary>
			public void Clear() {
				this.connections.Clear();
			}




			/// <summary>
			/// Maintain the collection of connection that related to source\destination fields
			/// </summary>
			private Dictionary<Field, List<Connection>> connections = new Dictionary<Field, List<Connection>>();

		}
	}
}
