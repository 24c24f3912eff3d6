/*
 * Drives one component through the iBOLTInvoker wrappers in the order a server would. It reads the
 * framework version and takes the first component type listed. It then reads that component's
 * definition, runs its configuration with one declared variable, and fills a context with
 * variables and a data-store entry. Finally it invokes the component and reads values and change
 * lists back. The config and context objects each get the framework path and the same environment
 * array, and every wrapper result goes through Report.
 */
using System;
using System.IO;
using iBOLTInvoker;

namespace InvokerHost
{
    /// <summary>
    /// Plays the server's part: lists, defines, configures and invokes a component through
    /// iBOLTInvoker, which loads the framework and the component by path.
    /// Usage: InvokerHost component.dll [iBOLTFramework.dll] (default: the framework beside the component).
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // The component path is required as the first argument and is made absolute against
            // the current directory.
            string ifc = Path.GetFullPath(args[0]);
            // Without a second argument the framework is looked for beside the component, e.g.
            // /x/comp.dll gives /x/iBOLTFramework.dll.
            string fw = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(Path.GetDirectoryName(ifc), "iBOLTFramework.dll"));
            string[] env = { "/ibolt", "demo.ibp", "/projects/demo", "/ibolt/lib", "/projects", "dd/MM/yyyy" };

            Utilities utilities = new Utilities();
            Console.WriteLine("Framework version: " + utilities.GetIBFVersion(fw));
            // Only the first type in the listing is used; any other components in the same
            // assembly are ignored.
            string type = utilities.GetIFCsList(ifc, fw)[0];
            Console.WriteLine("Component: " + type);

            IFCDefinition def = new IFCDefinition();
            Report("Call_Definition", def.Call_Definition(ifc, type, fw));
            Console.WriteLine("  {0} / {1} / {2} / {3} sync={4} trans={5}", def.IFCName, def.IFCDescription, def.IFCIcon, def.IFCGroup, def.IFCSynchronization, def.IFCTransaction);

            IFCConfig config = new IFCConfig();
            config.iBOLTFrameworkFilePath = fw;
            config.FlowID = 7;
            config.SetEnvironment(env);
            // Declares one variable before Call_Cofig, so the component's configuration sees it
            // among its flow variables.
            Report("AddVar", config.AddVar(false, "Name", "String"));
            Report("Call_Cofig", config.Call_Cofig(ifc, type));
            Console.WriteLine("  ActiveString: " + config.ActiveString);

            IFCContext context = new IFCContext();
            context.iBOLTFrameworkFilePath = fw;
            context.SetEnvironment(env);
            // Types and values are chosen to match what the Greeter sample reads: with it as the
            // component, Name "World" becomes "Hello World", Visits 41 becomes 42 and Orders entry
            // 1 "pencil" becomes "PENCIL".
            Report("Add_Var", context.Add_Var("Name", false, "World", "A"));
            Report("Add_Var", context.Add_Var("Visits", false, 41.0, "N"));
            Report("Add_VarNull", context.Add_VarNull("Note", false, "A"));
            Report("Add_VarDate", context.Add_VarDate("Day", true, new DateTime(2024, 5, 1)));
            Report("Add_VarTime", context.Add_VarTime("At", true, 9, 30, 0));
            Report("Add_ODS", context.Add_ODS(false, "Orders", 1, "pencil", 2, DateTime.Today, 10, 0, 0, new byte[] { 1 }, true));
            Report("Invoke", context.MethodByName(ifc, type, "Invoke", 1, 1, 7, false, true, false, 0, "", null));
            Console.WriteLine("  UserString: " + context.UserString);

            object name = null, visits = null;
            context.Get_Var("Name", false, "A", ref name);
            context.Get_Var("Visits", false, "N", ref visits);
            Console.WriteLine("  Name = {0}, Visits = {1}", name, visits);
            // Every local is given a value first because C# requires ref arguments to be
            // definitely assigned.
            string s = null, t = null; double n = 0; DateTime d = DateTime.MinValue; byte[] b = null; bool l = false;
            Report("Get_ODS", context.Get_ODS(false, "Orders", 1, ref s, ref n, ref d, ref t, ref b, ref l));
            Console.WriteLine("  Orders[1] = {0}, {1}, {2}, {3}", s, n, t, l);
            // Lists only the variables the invocation changed, joined with commas, so an untouched
            // context prints an empty list.
            Console.WriteLine("  Changed variables: " + string.Join(", ", context.Get_VarsCahngesArray(false)));
            Console.WriteLine("  Changed ODS entries: " + string.Join(", ", context.Get_ODSCahngesArray(false)));
        }

        /// <summary>
        /// Wrapper calls report success as an empty string and failure as message text, so "" is
        /// shown as "ok" and anything else verbatim.
        /// </summary>
        static void Report(string call, string result)
        {
            Console.WriteLine(call + ": " + (result == "" ? "ok" : result));
        }
    }
}
