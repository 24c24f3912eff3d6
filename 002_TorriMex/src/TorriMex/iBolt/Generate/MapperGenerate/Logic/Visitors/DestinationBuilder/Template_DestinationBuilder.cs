/*
 * Declares the empty Template_DestinationBuilder class in the destination builder namespace.
 */
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.DestinationBuilder
{
    class Template_DestinationBuilder
    {
    }
}
