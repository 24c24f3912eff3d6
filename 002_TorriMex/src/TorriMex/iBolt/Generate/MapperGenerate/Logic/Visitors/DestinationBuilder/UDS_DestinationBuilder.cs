/*
 * Declares the empty UDS_DestinationBuilder class in the destination builder namespace.
 */
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS;


namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    class UDS_DestinationBuilder
    {
    }
}
