/*
 * Declares an empty class; it has no members and adds no lines.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.SourceBuilder
{
    class XSD_SourceBuilder
    {
    }
}
