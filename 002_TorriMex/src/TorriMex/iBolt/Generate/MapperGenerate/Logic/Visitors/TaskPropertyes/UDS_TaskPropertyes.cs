/*
 * Declares a class with no members; it sets nothing on TaskStructSet.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes
{
    class UDS_TaskPropertyes
    {
    }
}
