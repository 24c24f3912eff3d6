using TorriMex.iBolt.MapperNS.Schemas.VariablesNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    class Variables_DestinationBuilder
    {
    }
}
