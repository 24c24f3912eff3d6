using TorriMex.iBolt.MapperNS.Schemas.UdsNS;


namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    class UDS_DestinationBuilder
    {
    }
}
