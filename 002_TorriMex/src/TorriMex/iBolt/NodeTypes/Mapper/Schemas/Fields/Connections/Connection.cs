using System;
using TorriMex.Common.Controls.MgTreeMapper.Models;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections
{
    /// <summary>
    /// Result of the connection rules. None is another name of OK; AutoMap asks for a parent
    /// connection first.
    /// </summary>
    public enum ConnectionErrors
    {
        OK,
        None = OK,
        AutoMap,
        Source_Complex_Single,
        illigal_Parent,
        Complex_To_Simple,
        Simple_To_Complex,
        Destination_Complex_Exist
    }

    /// <summary>
    /// A link from a source field to a destination field. Two connections are equal when they
    /// link the same fields.
    /// </summary>
    public class Connection : IMgMapperConnection
    {
        public Field SourceField { get; private set; }
        public Field DestinationField { get; private set; }

        /// <summary>
        /// The connection as saved: schema IDs and field identifiers.
        /// </summary>
        public ConnectionData connectionData
        {
            get
            {
                return new ConnectionData
                {
                    SourceSchemaID = SourceField.SchemaID,
                    SourceIdentifier = SourceField.Identifier,
                    DestinationSchemaID = DestinationField.SchemaID,
                    DestinationIdentifier = DestinationField.Identifier
                };
            }
        }

        public IMgMapperItem Source { get { return SourceField; } }
        public IMgMapperItem Destination { get { return DestinationField; } }

        public Connection()
        {
        }

        public Connection(Field sourceField, Field destinationField)
        {
            SourceField = sourceField;
            DestinationField = destinationField;
        }

        public Connection(Connection connection)
            : this(connection.SourceField, connection.DestinationField)
        {
        }

        /// <summary>
        /// Puts newField in place of existingField at whichever end holds it.
        /// </summary>
        public void ReplaceField(Field existingField, Field newField)
        {
            if (SourceField == existingField)
                SourceField = newField;
            if (DestinationField == existingField)
                DestinationField = newField;
        }

        public static bool operator ==(Connection a, Connection b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return a.SourceField == b.SourceField && a.DestinationField == b.DestinationField;
        }

        public static bool operator !=(Connection a, Connection b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as Connection;
        }

        public override int GetHashCode()
        {
            return (SourceField == null ? 0 : SourceField.GetHashCode()) ^ (DestinationField == null ? 0 : DestinationField.GetHashCode());
        }

        public override string ToString()
        {
            return String.Format("{0} -> {1}", SourceField, DestinationField);
        }
    }
}
