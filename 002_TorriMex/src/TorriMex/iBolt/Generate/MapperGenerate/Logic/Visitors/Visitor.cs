/*
 * Defines the abstract base for generation passes over schemas. A subclass must implement one
 * Build overload for each of eight schema kinds: flat file, XSD, database, ODS, template, UDS,
 * variable and call flow. C# picks the overload from the argument's compile-time type, so a
 * reference typed only as Schema reaches none of these without a cast.
 */
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.Generate.MapperGenerate.Logic.Services;
using ibDataMapperGenerate.Classes.CreateUniPaas;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;


namespace TorriMex.iBolt.Generate.MapperGenerate.Logic.Visitors
{
    public abstract class Visitor
    {
        public abstract void Build(FlatFile schema);
        public abstract void Build(XSD schema);
        public abstract void Build(DataBase SchemaTypes);
        public abstract void Build(ODS SchemaTypes);
        public abstract void Build(Template SchemaTypes);
        public abstract void Build(UDS SchemaTypes);
        public abstract void Build(Variable SchemaTypes);
        public abstract void Build(CallFlow SchemaTypes);
    }
}
