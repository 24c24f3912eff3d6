

/*
 * Declares the empty XSD_DestinationBuilder class in the destination builder namespace.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    class XSD_DestinationBuilder
    {
    }
}
