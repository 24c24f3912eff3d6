/*
 * Declares the IFC_DestinationBuilder class in the destination builder namespace; it has no
 * members.
 */
using ibDataMapperGenerate.Classes;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;



namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    class IFC_DestinationBuilder
    {
    }
}
