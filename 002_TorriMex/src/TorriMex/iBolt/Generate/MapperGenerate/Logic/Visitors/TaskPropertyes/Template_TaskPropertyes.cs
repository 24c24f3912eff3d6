/*
 * Declares an empty class with no members or task properties.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes
{
    class Template_TaskPropertyes
    {
    }
}
