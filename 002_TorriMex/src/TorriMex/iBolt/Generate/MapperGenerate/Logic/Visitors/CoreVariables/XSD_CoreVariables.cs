/*
 * Declares an internal class that holds no fields, methods or state of its own.
 */
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.CoreVariables
{
    class XSD_CoreVariables
    {
    }
}
