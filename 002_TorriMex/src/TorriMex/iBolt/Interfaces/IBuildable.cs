using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Interfaces
{
    /// <summary>
    /// Data that prepares its runtime form when the project is built (repositories, variables,
    /// step and flow properties, service configurations); false when the build failed.
    /// </summary>
    public interface IBuildable
    {
        bool Build(CommonDataProvider dataProvider);
    }
}
