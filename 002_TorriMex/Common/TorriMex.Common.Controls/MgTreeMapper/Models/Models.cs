using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TorriMex.Common.Controls.MgTreeMapper.Models
{
    /// <summary>
    /// The two trees of the mapper. SourceTree names the source tree too.
    /// </summary>
    public enum MgMapperTreeLocation
    {
        source,
        traget,
        SourceTree = source
    }

    /// <summary>
    /// None allows an action, Error refuses it, Answer asks the user first.
    /// </summary>
    public enum MgMapperActionResultType
    {
        None,
        Error,
        Answer
    }

    public enum MgMapperConnectionType
    {
        Default
    }

    /// <summary>
    /// A schema or field shown in a mapper tree; Children are its sub-items (null when it has none).
    /// </summary>
    public interface IMgMapperItem
    {
        IEnumerable Children { get; }
    }

    /// <summary>
    /// A link from a source item to a destination item.
    /// </summary>
    public interface IMgMapperConnection
    {
        IMgMapperItem Source { get; }
        IMgMapperItem Destination { get; }
    }

    public interface IMgMapperActionResult
    {
        MgMapperActionResultType Result { get; }
        string Description { get; }
        int Error { get; }
        int Severity { get; }
    }

    /// <summary>
    /// What the tree mapper control shows and the actions it asks for; the manager decides
    /// whether each one is allowed.
    /// </summary>
    public interface IMgMapperManager
    {
        ObservableCollection<IMgMapperItem> SourceSchemaCollection { get; }
        ObservableCollection<IMgMapperItem> DestinationSchemaCollection { get; }
        ObservableCollection<IMgMapperConnection> Connections { get; }

        IMgMapperActionResult CanAddSchema(MgMapperTreeLocation tree, object element);
        void AddSchema(MgMapperTreeLocation tree, object element, int index);
        void DeleteSchema(MgMapperTreeLocation tree, IMgMapperItem element);

        List<IMgMapperConnection> GetConnections(IMgMapperItem mapperItem);
        IMgMapperActionResult CanDrag(IMgMapperItem source);
        IMgMapperActionResult CanConnect(IMgMapperItem source, IMgMapperItem destination);
        void Connect(IMgMapperItem source, IMgMapperItem destination);
        void ConnectAll(IMgMapperItem source, IMgMapperItem destination);
        IMgMapperActionResult CanDeleteConnection(IMgMapperConnection connection);
        void DeleteConnection(IMgMapperConnection connection);
        void DeleteConnections(List<IMgMapperConnection> connections);
    }
}
