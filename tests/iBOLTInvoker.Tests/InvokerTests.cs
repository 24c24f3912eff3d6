/*
 * Tests of the invoker's Utilities, IFCDefinition, IFCConfig and IFCContext, which load a
 * component by assembly path and type name together with the framework assembly's path. This test
 * assembly supplies the components. Doubler fills its definition, builds ActiveString from the
 * environment, a global variable's type and the flow ID, and in Invoke doubles N, sets an ODS time
 * and composes UserString. Every call checked here returns empty text on success or a message
 * otherwise. Each test builds fresh objects and sets iBOLTFrameworkFilePath first, plus
 * SetEnvironment where the component reads the environment.
 */
using System;
using System.Reflection;
using iBOLT.Framework;
using Xunit;

namespace iBOLTInvoker.Tests
{
    /// <summary>The component the invoker loads from this test assembly's path.</summary>
    public class Doubler : IBFlowComponent
    {
        public override void Definition(IBComponentDefinition Def)
        {
            Def.Name = "Doubler"; Def.Description = "Doubles N"; Def.Icon = "d.ico"; Def.Group = "Tests";
            // ReadsDefinition reads SyncEnum.Both back as 2 and LogicEnum.Yes back as 1.
            Def.Sync = SyncEnum.Both; Def.Trans = LogicEnum.Yes;
        }

        public override void Config(IBComponentConfig Config)
        {
            // With Env, G added as Numeric and FlowID 5, this yields /prj:Numeric:5, so
            // ProjectsFolder comes from Env's fifth entry.
            Config.ActiveString = Config.Environment.ProjectsFolder + ":" + Config.GlobalVariables["G"].Type + ":" + Config.FlowId;
        }

        public override void Invoke(IBFlowContext Context)
        {
            // N, added as 21, becomes 42.
            Context.FlowVars.SetNumeric("N", Context.FlowVars.GetNumeric("N") * 2);
            // Get_ODS reads this time of Log with 2 back as the text 08:15:00.
            Context.GlobalODS.SetTime("Log", 2, 8, 15, 0);
            // At, added as 7, 5, 9, formats as 07:05:09, Day's year is 2024, and Empty, added
            // through Add_VarNull, reports False, giving 07:05:09 2024 False.
            Context.UserString = Context.FlowVars.GetTimeString("At") + " " + Context.FlowVars.GetDate("Day").Year
                + " " + Context.FlowVars["Empty"].HasValue();
        }
    }

    /// <summary>Derives from a component, not from IBFlowComponent itself, so it is not listed.</summary>
    public class SubDoubler : Doubler { }

    /// <summary>A component whose Config leaves ActiveString unset.</summary>
    public class Silent : Doubler
    {
        public override void Config(IBComponentConfig Config) { }
    }

    public class InvokerTests
    {
        static readonly string Fw = typeof(IBFlowComponent).Assembly.Location;
        static readonly string Ifc = typeof(Doubler).Assembly.Location;
        static readonly string Type = typeof(Doubler).FullName;
        /// <summary>
        /// Six environment strings are passed to SetEnvironment; only the fifth, /prj, is checked,
        /// through ProjectsFolder.
        /// </summary>
        static readonly string[] Env = { "/ib", "p.ibp", "/prj/p", "/ib/lib", "/prj", "dd/MM/yyyy" };

        [Fact]
        public void ListsDirectComponentsAndFrameworkVersion()
        {
            Utilities utilities = new Utilities();
            // Only Doubler is listed, so Silent is left out along with SubDoubler.
            Assert.Equal(new[] { Type }, utilities.GetIFCsList(Ifc, Fw));
            Assert.Equal(2050100, utilities.GetIBFVersion(Fw));
            // The created type and instance come back to the caller.
            object[] args = { Fw, "iBOLT.Framework.IBVariables", null, null, null };
            // The private method is found by its exact signature, with both by-ref parameters;
            // after the call, args slots 2 and 3 hold the created type and instance.
            typeof(Utilities).GetMethod("IBFCreateTypeAndInstnace", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(string), typeof(string), typeof(Type).MakeByRefType(), typeof(object).MakeByRefType(), typeof(object[]) }, null).Invoke(utilities, args);
            Assert.Equal(typeof(IBVariables), args[2]);
            Assert.IsType<IBVariables>(args[3]);
        }

        [Fact]
        public void ReadsDefinition()
        {
            IFCDefinition def = new IFCDefinition();
            // The definition's values appear on def's properties once the call returns empty text.
            Assert.Equal("", def.Call_Definition(Ifc, Type, Fw));
            Assert.Equal(new[] { "Doubler", "Doubles N", "d.ico", "Tests" }, new[] { def.IFCName, def.IFCDescription, def.IFCIcon, def.IFCGroup });
            Assert.Equal(2, def.IFCSynchronization);
            Assert.Equal(1, def.IFCTransaction);
        }

        [Fact]
        public void RunsConfigWithEnvironmentAndVariables()
        {
            IFCConfig config = new IFCConfig();
            config.iBOLTFrameworkFilePath = Fw;
            config.FlowID = 5;
            // The environment and the global variable are in place before Call_Cofig runs the
            // component's Config.
            Assert.Equal("", config.SetEnvironment(Env));
            Assert.Equal("", config.AddVar(true, "G", "Numeric"));
            Assert.Equal("", config.Call_Cofig(Ifc, Type));
            Assert.Equal("/prj:Numeric:5", config.ActiveString);
        }

        [Fact]
        public void ConfigReturnsEmptyActiveStringWhenComponentLeavesItUnset()
        {
            IFCConfig config = new IFCConfig();
            config.iBOLTFrameworkFilePath = Fw;
            config.SetEnvironment(Env);
            // Silent's Config sets nothing, so an empty ActiveString stays empty.
            Assert.Equal("", config.Call_Cofig(Ifc, typeof(Silent).FullName));
            Assert.Equal("", config.ActiveString);
            // The server may pass no active string at all.
            config.ActiveString = null;
            Assert.Equal("", config.Call_Cofig(Ifc, typeof(Silent).FullName));
            // A null ActiveString also stays null and is not turned into empty text.
            Assert.Null(config.ActiveString);
        }

        [Fact]
        public void ConfigAddVarReportsDuplicateAsText()
        {
            IFCConfig config = new IFCConfig();
            config.iBOLTFrameworkFilePath = Fw;
            Assert.Equal("", config.AddVar(false, "V", "String"));
            // Adding the same name a second time returns this message rather than throwing.
            Assert.Equal("Variable 'V' already exist.", config.AddVar(false, "V", "String"));
        }

        [Fact]
        public void InvokesAndReadsBackVariablesAndStores()
        {
            IFCContext context = new IFCContext();
            context.iBOLTFrameworkFilePath = Fw;
            context.SetEnvironment(Env);
            Assert.Equal("", context.Add_Var("N", false, 21.0, "N"));
            Assert.Equal("", context.Add_VarNull("Empty", false, "A"));
            Assert.Equal("", context.Add_VarDate("Day", false, new DateTime(2024, 5, 1)));
            Assert.Equal("", context.Add_VarTime("At", false, 7, 5, 9));
            Assert.Equal("", context.Add_ODS(true, "Log", 2, "x", 1, DateTime.Today, 0, 0, 0, null, true));

            // Invoke runs here, between the setup calls above and the reads below.
            Assert.Equal("", context.MethodByName(Ifc, Type, "Invoke", 1, 2, 3, false, true, false, 0, "", null));

            Assert.Equal("07:05:09 2024 False", context.UserString);
            object n = null;
            Assert.Equal("", context.Get_Var("N", false, "N", ref n));
            Assert.Equal(42.0, n);
            string s = null, t = null; double num = 0; DateTime d = DateTime.MinValue; byte[] b = null; bool l = false;
            Assert.Equal("", context.Get_ODS(true, "Log", 2, ref s, ref num, ref d, ref t, ref b, ref l));
            Assert.Equal("08:15:00", t);
            // Only N changed among the flow variables, so its entry joins name and type with [;
            // Log's ODS entry likewise pairs its name with 2.
            Assert.Equal(new[] { "N[Numeric" }, context.Get_VarsCahngesArray(false));
            Assert.Equal(new[] { "Log[2" }, context.Get_ODSCahngesArray(true));
        }

        [Fact]
        public void MethodByNameReturnsTextWhenUserStringNeverSet()
        {
            IFCContext context = new IFCContext();
            context.iBOLTFrameworkFilePath = Fw;
            context.SetEnvironment(Env);
            // Doubler defines no Commit of its own, yet the call returns empty text, and an empty
            // UserString stays empty.
            Assert.Equal("", context.MethodByName(Ifc, Type, "Commit", 1, 1, 1, false, true, false, 0, "", null));
            Assert.Equal("", context.UserString);
            context.UserString = null;
            Assert.Equal("", context.MethodByName(Ifc, Type, "Commit", 1, 1, 1, false, true, false, 0, "", null));
            // A null UserString stays null after the call.
            Assert.Null(context.UserString);
        }
    }
}
