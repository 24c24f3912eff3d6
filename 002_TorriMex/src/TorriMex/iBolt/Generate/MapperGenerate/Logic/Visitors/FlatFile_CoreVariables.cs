/*
 * Declares an internal class with no members. It does not derive from Visitor, so it takes no part
 * in the Build overloads, and it holds no state.
 */
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;

namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors
{
    /// <summary>
    /// Flat-file variables are generated by CoreVariables_.Build(FlatFile), not by this class.
    /// </summary>
    class FlatFile_CoreVariables
    {
    }
}
