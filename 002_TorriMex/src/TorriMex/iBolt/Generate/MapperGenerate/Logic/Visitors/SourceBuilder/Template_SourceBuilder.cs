/*
 * Declares an empty class with no members; it generates nothing.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.SourceBuilder
{
    class Template_SourceBuilder
    {
    }
}
