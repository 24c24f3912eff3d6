/*
 * Declares an empty class with no fields or methods.
 */
namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.CreateStep.FirstTask
{
    class CreateFirstTask_XSD
    {
    }
}
