/*
 * Declares the empty Variables_DestinationBuilder class in the destination builder namespace.
 */
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    class Variables_DestinationBuilder
    {
    }
}
