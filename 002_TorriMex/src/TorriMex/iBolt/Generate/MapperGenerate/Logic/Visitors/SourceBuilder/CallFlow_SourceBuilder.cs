/*
 * Declares the empty CallFlow_SourceBuilder class in the source builder namespace.
 */
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.SourceBuilder
{
    class CallFlow_SourceBuilder
    {
    }
}
