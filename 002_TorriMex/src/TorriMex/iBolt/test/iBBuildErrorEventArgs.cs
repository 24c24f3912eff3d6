using System;

using Microsoft.Build.Framework;

namespace TorriMex.iBolt.test
{
    /// <summary>
    /// MSBuild error event extended with where in the integration project the issue occurred and
    /// how to navigate to it.
    /// </summary>
    [Serializable()]
    public class iBBuildErrorEventArgs : BuildErrorEventArgs
    {
        /// <summary>
        /// Identify error object type - Data Source, Users,Business Process..
        /// </summary>
        private string objectType;

        /// <summary>
        /// identify the error type : error, warning,Information
        /// </summary>
        private string sevirety;

        /// <summary>
        /// identify in which Business Process the error found
        /// </summary>
        private string bp_Name;

        /// <summary>
        /// identify in which Flow the error found
        /// </summary>
        private string flowName;

        /// <summary>
        /// identify in which step the error found
        /// </summary>
        private string stepName;

        /// <summary>
        /// ibd file path 
        /// </summary>
        private string document;

        public string ObjectType
        {
            get { return this.objectType; }
            set { this.objectType = value; }
        }

        public string Sevirety
        {
            get { return this.sevirety; }
            set { this.sevirety = value; }
        }

        public string Bp_Name
        {
            get {return this.bp_Name;}
            set { this.bp_Name = value; }
        }

        public string FlowName
        {
            get { return this.flowName; }
            set { this.flowName = value; }
        }

        public string StepName
        {
            get { return this.stepName; }
            set { this.stepName = value; }
        }

        public string Document
        {
            get { return document; }
            set { document = value; }
        }
            
        /// <summary>
        /// Set only through the constructor, so navigation details stay fixed once the event is
        /// created.
        /// </summary>
        public NavigateArgs NavigationArgs { get; private set; }

        public iBBuildErrorEventArgs(string file,string severity,string objectType,string bpName,string fName,string sName,string description,NavigateArgs navigationArgs)
        {
            // The file path goes into Document, not into the base File property, so code reading
            // BuildErrorEventArgs.File sees it empty.
            document = file;
            sevirety = severity;
            this.objectType = objectType;
            this.bp_Name = bpName;
            this.flowName = fName;
            this.stepName = sName;
            // Message is the only base-class field filled; code, line and column remain at their
            // defaults.
            this.Message = description;
            NavigationArgs = navigationArgs;
        }
    }
}
