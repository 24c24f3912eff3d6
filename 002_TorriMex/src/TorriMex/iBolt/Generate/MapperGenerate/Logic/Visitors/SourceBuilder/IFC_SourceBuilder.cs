/*
 * Declares IFC_SourceBuilder, an internal class whose only member is an empty public constructor.
 */
using TorriMex.iBolt.MapperNS.Schemas;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using ibDataMapperGenerate.Classes;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;


namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors.SourceBuilder
{
    class IFC_SourceBuilder
    {
        public IFC_SourceBuilder()
        {
        }
    }
}
