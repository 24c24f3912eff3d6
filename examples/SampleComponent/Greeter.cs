/*
 * Sample flow component that the server calls in three phases: Definition fills its name,
 * description, icon, group and transaction setting. Config writes a summary of the flow into
 * ActiveString. Invoke rewrites the Name, Visits and Orders values in place and leaves a message
 * in UserString.
 */
using iBOLT.Framework;

namespace SampleComponent
{
    /// <summary>
    /// A small flow component: greets the flow variable Name, counts Visits up and upper-cases
    /// the Orders data store entry 1.
    /// </summary>
    public class Greeter : IBFlowComponent
    {
        public override void Definition(IBComponentDefinition Def)
        {
            Def.Name = "Greeter";
            Def.Description = "Greets a name and counts visits";
            Def.Icon = "greeter.ico";
            Def.Group = "Samples";
            // Reported back to the host as the definition's transaction setting.
            Def.Trans = LogicEnum.Yes;
        }

        public override void Config(IBComponentConfig Config)
        {
            // With flow id 7 and one declared variable, as the invoker host sets them, this gives
            // "flow 7 uses 1 variable(s)".
            Config.ActiveString = "flow " + Config.FlowId + " uses " + Config.FlowVariables.Count() + " variable(s)";
        }

        public override void Invoke(IBFlowContext Context)
        {
            Context.FlowVars.SetString("Name", "Hello " + Context.FlowVars.GetString("Name"));
            // Reads and writes back in one step, so each invocation adds exactly 1, e.g. 41
            // becomes 42.
            Context.FlowVars.SetNumeric("Visits", Context.FlowVars.GetNumeric("Visits") + 1);
            Context.LocalODS.SetString("Orders", 1, Context.LocalODS.GetString("Orders", 1).ToUpper());
            // The host reads this after the call, e.g. "greeted in /projects/demo" when that is
            // the current project folder.
            Context.UserString = "greeted in " + Context.Environment.CurrentProjectFolder;
        }
    }
}
