using TorriMex.iBolt.DataProviders;

namespace TorriMex.iBolt.Interfaces
{
    /// <summary>
    /// A project node of a repository file: it hands out a provider over the repository's data,
    /// which makes the repository's editor control.
    /// </summary>
    public interface IRepositoryType
    {
        ListDataProvider ListDataProvider { get; }
    }
}
