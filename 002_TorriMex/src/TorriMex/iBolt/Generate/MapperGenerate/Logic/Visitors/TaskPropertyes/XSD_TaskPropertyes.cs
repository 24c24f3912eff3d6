/*
 * Declares an empty class; it holds no members and sets nothing.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes
{
    class XSD_TaskPropertyes
    {
    }
}
