/*
 * Declares a class with no members; it sets no task properties.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes
{
    class CallFlow_TaskPropertyes
    {
    }
}
