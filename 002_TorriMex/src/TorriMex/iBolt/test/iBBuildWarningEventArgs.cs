/*
 * Packages a build diagnostic as an MSBuild BuildErrorEventArgs, adding severity, object type and
 * the business-process, flow and step names; the description goes into the inherited Message.
 */
namespace TorriMex.iBolt.test
{
    using System;

    using Microsoft.Build.Framework;
    [Serializable()]
    public class iBBuildWarningEventArgs : BuildErrorEventArgs
    {
        public string Sevirety { get; set; }
        public string ObjectType { get; set; }
        public string Bp_Name { get; set; }
        public string FlowName { get; set; }
        public string StepName { get; set; }

        public iBBuildWarningEventArgs(string severity,string objectType,string bpName,string flowName,string stepName,string description) : base()
        {
            this.Sevirety = severity;
            this.ObjectType = objectType;
            this.Bp_Name = bpName;
            this.FlowName = flowName;
            this.StepName = stepName;
            this.Message = description;
        }
    }
}
