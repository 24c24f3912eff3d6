/*
 * Declares a class with no members for template schemas; their Build overload goes straight to the
 * shared field loop in UpdateDestinationVars_.
 */
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.UpdateDestinationVars;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.UpdateDestinationVars
{
    class Template_UpdateDestinationVars
    {
    }
}
