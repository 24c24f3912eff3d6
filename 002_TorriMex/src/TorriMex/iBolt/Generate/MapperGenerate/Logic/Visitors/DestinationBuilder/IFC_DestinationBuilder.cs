using ibDataMapperGenerate.Classes;
using TorriMex.iBolt.CommonNS;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.IfcNS;
using TorriMex.iBolt.MapperNS.Schemas.XMLNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;



namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    class IFC_DestinationBuilder
    {
    }
}
