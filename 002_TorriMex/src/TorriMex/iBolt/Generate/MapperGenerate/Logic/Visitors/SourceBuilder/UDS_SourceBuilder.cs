/*
 * Declares a class with no members; nothing here adds logic lines.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.SourceBuilder
{
    class UDS_SourceBuilder
    {
    }
}
