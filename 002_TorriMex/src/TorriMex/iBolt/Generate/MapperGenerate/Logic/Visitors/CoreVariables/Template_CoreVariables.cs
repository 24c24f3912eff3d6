/*
 * Declares an internal class with no members or behavior.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.CoreVariables
{
    class Template_CoreVariables
    {
    }
}
