/*
 * Declares a class with no members; nothing here touches task properties.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.TaskPropertyes
{
    class IFC_TaskPropertyes
    {
    }
}
