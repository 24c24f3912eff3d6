using System;
using Microsoft.VisualStudio.Shell;

namespace TorriMex.iBolt.test
{
    /// <summary>
    /// A build error of the studio (a business process, flow or step problem) in the task list
    /// and the iBolt error list; NavigationArgs tells where the error list's double click goes.
    /// </summary>
    public class iBErrorTask : ErrorTask
    {
        public iBErrorTask(iBBuildErrorEventArgs args)
            : this(args.Message, args.Document, args.ObjectType, args.Bp_Name, args.FlowName, args.StepName)
        {
            NavigationArgs = args.NavigationArgs;
        }

        public iBErrorTask(iBBuildWarningEventArgs args)
            : this(args.Message, args.File, args.ObjectType, args.Bp_Name, args.FlowName, args.StepName)
        {
        }

        /// <summary>
        /// A plain MSBuild error, not one of the studio's.
        /// </summary>
        public iBErrorTask(Microsoft.Build.Framework.BuildErrorEventArgs args)
            : this(args.Message, args.File, null, null, null, null)
        {
        }

        private iBErrorTask(string message, string document, string objectType, string bpName, string flowName, string stepName)
        {
            Text = message;
            Document = document;
            ObjectType = objectType;
            Bp_Name = bpName;
            FlowName = flowName;
            StepName = stepName;
            Category = TaskCategory.BuildCompile;
            // Warnings and plain MSBuild errors carry no place to go to: a double click does nothing.
            NavigationArgs = new NavigateArgs(NavigationLocation.None);
        }

        public string ObjectType { get; private set; }

        public string Bp_Name { get; private set; }

        public string FlowName { get; private set; }

        public string StepName { get; private set; }

        public NavigateArgs NavigationArgs { get; set; }
    }
}
