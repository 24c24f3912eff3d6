/*
 * Treats the first argument as the expected type and each later argument as one expression to run
 * through the parser. Every expression gets a fresh buffer and parser, with the sample object
 * table answering the parser's object requests. After parsing it prints the returned type, any
 * error tags and the buffer text. It then converts the expression to the development form and
 * feeds that result to the two reverse conversions.
 */
using System;
using System.Linq;
using iBoltParser.Host;

namespace iBoltParser.Demo
{
    /// <summary>
    /// Runs the parser jobs on each expression given on the command line, with bp 3, flow 42 and
    /// the sample object table: ParserDemo expectedType expression...
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // At least an expected type and one expression are needed; otherwise usage is printed
            // and the exit code is 1.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: ParserDemo <expectedType A|N|D|T|L> <expression>...");
                return 1;
            }
            string expectedType = args[0];
            ObjDataTable table = ObjDataTable.Sample();
            foreach (string expression in args.Skip(1))
            {
                // A new buffer per expression keeps properties and edits from one expression out
                // of the next.
                var buffer = new TextBufferHost(expression);
                buffer.Properties.AddProperty(Commons.FUNCDESCFILEPATHKEY, AppDomain.CurrentDomain.BaseDirectory);
                var parser = new Parser(buffer);
                // The table's Lookup matches the event's signature, so it can be attached as a
                // method group.
                parser.OnRequestObjData += table.Lookup;

                Console.WriteLine("Expression:        " + expression);
                parser.Parse(expression, expectedType);
                // Falls back to "(no type)" when parsing left no result under that key.
                Console.WriteLine("Parse:             " + (Globals.GetPropertyValue(Commons.RETURNED_RESULT_KEY, buffer) ?? "(no type)"));
                foreach (MagicTokenSpan token in parser.TokensToColor)
                {
                    // Only tags of type MagicErrorTag are reported; other coloring tokens give
                    // null and are skipped.
                    var error = token.AsTagSpan().Tag as MagicErrorTag;
                    if (error != null)
                    {
                        Console.WriteLine("  error at " + token.AsTagSpan().Span.Span + ": " + error.message);
                    }
                }
                // The parser may edit the buffer through Replace, Insert or Delete, so this text
                // can differ from the input.
                Console.WriteLine("Buffer:            " + buffer.CurrentSnapshot.GetText());

                string devExp = parser.DepExp2DevExp(expression, 3, 42);
                Console.WriteLine("DepExp2DevExp:     " + devExp);
                // Both reverse conversions start from devExp and go through Run, so an exception
                // in one is printed and the other still runs.
                Run("DevExp2DepExp:     ", () => parser.DevExp2DepExp(devExp));
                Run("DevExp2RuntimeExp: ", () => parser.DevExp2RuntimeExp(devExp, new string[] { "I", expectedType, "42", "3" }));
                Console.WriteLine();
            }
            return 0;
        }

        /// <summary>
        /// Catches any exception from the job and prints its type name and message in place of a
        /// result.
        /// </summary>
        static void Run(string label, Func<string> job)
        {
            try
            {
                Console.WriteLine(label + job());
            }
            catch (Exception ex)
            {
                Console.WriteLine(label + "failed: " + ex.GetType().Name + ": " + ex.Message);
            }
        }
    }
}
