/*
 * Declares a class with no members in the namespace of the per-schema destination helpers; nothing
 * schema-specific is emitted through it.
 */
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.UpdateDestinationVars;
using TorriMex.iBolt.MapperNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.UpdateDestinationVars
{
    class IFC_UpdateDestinationVars
    {
    }
}
