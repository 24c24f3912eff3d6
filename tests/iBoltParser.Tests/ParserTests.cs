/*
 * Tests a Parser that type-checks expressions and rewrites them in a text buffer. It also converts
 * names between the stored form, a tagged development form and runtime call syntax. Every parser
 * is built on a TextBufferHost whose properties point the function-description path at the test
 * output folder. Name lookups are answered by a sample ObjDataTable through the OnRequestObjData
 * event. Errors are read back from the MagicErrorTag spans among the tokens the parser marks for
 * coloring.
 */
using System;
using System.Linq;
using iBoltParser;
using iBoltParser.Host;
using Xunit;

public class ParserTests
{
    private static Parser NewParser(TextBufferHost buffer)
    {
        // The parser reads function descriptions from the path stored under this key, so the key
        // is set before the parser is constructed.
        buffer.Properties.AddProperty(Commons.FUNCDESCFILEPATHKEY, AppDomain.CurrentDomain.BaseDirectory);
        var parser = new Parser(buffer);
        parser.OnRequestObjData += ObjDataTable.Sample().Lookup;
        return parser;
    }

    private static string[] Errors(Parser parser)
    {
        // Only error tags are kept. Each message starts with a code such as "Error#13" followed by
        // a space, which Parse_ReportsErrorCode splits off.
        return parser.TokensToColor.Select(t => t.AsTagSpan().Tag).OfType<MagicErrorTag>().Select(t => t.message).ToArray();
    }

    [Theory]
    [InlineData("len('abc')*2", "N", "LEN('abc')*2")]
    [InlineData("if(1=1,'a','b')", "A", "IF(1=1,'a','b')")]
    [InlineData("case(1,1,'a','b')", "A", "CASE(1,1,'a','b')")]
    [InlineData("odsget('Orders',1,'A',1)", "A", "ODSGET('Orders',1,'A',1)")]
    [InlineData("true", "L", "'TRUE'LOG")]
    [InlineData("IF(F.Total>1,TRUE,FALSE)", "L", "IF(F.Total>1,'TRUE'LOG,'FALSE'LOG)")]
    [InlineData("'01/02/2020'DATE", "D", "'01/02/2020'DATE")]
    [InlineData("F.Total*2", "N", "F.Total*2")]
    [InlineData("C.Customer", "A", "C.Customer")]
    public void Parse_TypesExpressionAndRewritesBuffer(string expression, string type, string buffered)
    {
        var buffer = new TextBufferHost(expression);
        var parser = NewParser(buffer);

        parser.Parse(expression, type);

        Assert.Empty(Errors(parser));
        // Parse stores the deduced type in the buffer properties and replaces the buffer text with
        // a normalized form. For example, "true" becomes "'TRUE'LOG" and function names are
        // upper-cased.
        Assert.Equal(type, Globals.GetPropertyValue(Commons.RETURNED_RESULT_KEY, buffer));
        Assert.Equal(buffered, buffer.CurrentSnapshot.GetText());
    }

    [Theory]
    [InlineData("1+", "Error#13")]
    [InlineData("(1+2", "Error#6")]
    [InlineData("len('a','b')", "Error#5")]
    [InlineData("del('abc',1)", "Error#9")]
    [InlineData("len(2)", "Error#10")]
    [InlineData("if(1=1,'a',2)", "Error#20")]
    [InlineData("1 $ 2", "Error#4")]
    public void Parse_ReportsErrorCode(string expression, string code)
    {
        var parser = NewParser(new TextBufferHost(expression));

        parser.Parse(expression, "N");

        // Only the first error reported is compared, even if more are reported.
        Assert.Equal(code, Errors(parser).First().Split(' ')[0]);
    }

    [Fact]
    public void DepExp2DevExp_TagsKnownNamesAndMarksUnknown()
    {
        var parser = NewParser(new TextBufferHost(""));

        Assert.Equal("<#!%@$>getVarName(1,'GUID-F_Total',3,42)<#!%@$>+LEN(<#!%@$>getODSName(GUID-ODS_Orders)<#!%@$>)",
            parser.DepExp2DevExp("F.Total+LEN(ODS.Orders)", 3, 42));
        // An unknown name is not tagged. It is replaced with a braced not-found message, while the
        // rest of the expression is still converted.
        Assert.Equal("{Flow Variable: F.Nope not found}+1", parser.DepExp2DevExp("F.Nope+1", 3, 42));
    }

    [Fact]
    public void DevExp2DepExp_RestoresNames()
    {
        var parser = NewParser(new TextBufferHost(""));
        string devExp = parser.DepExp2DevExp("F.Total+1", 3, 42);

        Assert.Equal("F.Total+1", parser.DevExp2DepExp(devExp));
    }

    [Fact]
    public void DevExp2DepExp_LeavesTokenWhoseLookupGivesNoResult()
    {
        var parser = NewParser(new TextBufferHost(""));
        string devExp = parser.DepExp2DevExp("ODS.Orders+1", 3, 42);
        // Invoking a multicast delegate returns the result of the last handler, so this
        // null-returning handler overrides the sample table. The test expects the token to stay
        // unchanged.
        parser.OnRequestObjData += (name, by, repository, convert, batch) => null;

        Assert.Equal(devExp, parser.DevExp2DepExp(devExp));
    }

    [Theory]
    [InlineData("F.Total+1", "I", "GetParam ('000000000003000000000042F.Total')+1")]
    [InlineData("F.Total", "O", "SetParam ('000000000003000000000042F.Total',<$MG_VALUE$>)")]
    [InlineData("G.Today", "I", "SharedValGet ('G.Today')")]
    [InlineData("C.Customer", "O", "SetParam ('C.Customer',<$MG_VALUE$>)")]
    public void DevExp2RuntimeExp_BuildsRuntimeCalls(string expression, string direction, string runtime)
    {
        var parser = NewParser(new TextBufferHost(""));
        string devExp = parser.DepExp2DevExp(expression, 3, 42);

        // The array holds a direction ("I" or "O"), then "N", "42" and "3". In the expected
        // results, F. names get a key made of 3 and 42 zero-padded to twelve digits each, placed
        // before the name. G. names read through SharedValGet, and C. names keep the bare name.
        // Output direction writes the <$MG_VALUE$> placeholder through SetParam.
        Assert.Equal(runtime, parser.DevExp2RuntimeExp(devExp, new string[] { direction, "N", "42", "3" }));
    }
}
