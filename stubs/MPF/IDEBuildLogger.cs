// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Globalization;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// MSBuild logger for builds run from the IDE: messages the verbosity lets through go to the
    /// output window pane, errors and warnings also become tasks of the task provider (the
    /// shell's error list).
    /// </summary>
    [CLSCompliant(false)]
    public class IDEBuildLogger : Logger
    {
        private readonly IVsOutputWindowPane outputWindowPane;
        private readonly TaskProvider taskProvider;
        private readonly IVsHierarchy hierarchy;
        private IEventSource eventSource;

        public IDEBuildLogger(IVsOutputWindowPane output, TaskProvider taskProvider, IVsHierarchy hierarchy)
        {
            if (taskProvider == null)
                throw new ArgumentNullException("taskProvider");
            if (hierarchy == null)
                throw new ArgumentNullException("hierarchy");
            this.outputWindowPane = output;
            this.taskProvider = taskProvider;
            this.hierarchy = hierarchy;
            Verbosity = LoggerVerbosity.Normal;
            InteractiveBuild = true;
            ErrorString = SR.GetString(SR.Error);
            WarningString = SR.GetString(SR.Warning);
            // Made here, on the UI thread, so tasks are later added on that thread.
            UIThread ui = UIThread.Instance;
        }

        protected IVsOutputWindowPane OutputWindowPane
        {
            get { return outputWindowPane; }
        }

        protected TaskProvider TaskProvider
        {
            get { return taskProvider; }
        }

        protected IVsHierarchy Hierarchy
        {
            get { return hierarchy; }
        }

        /// <summary>
        /// A build the user started: the task list is cleared when it starts.
        /// </summary>
        public bool InteractiveBuild { get; set; }

        public string ErrorString { get; set; }

        public string WarningString { get; set; }

        /// <summary>
        /// Only build start and finish, message, warning and error events are handled here; the MPF
        /// logger also handles project, target and task events.
        /// </summary>
        public override void Initialize(IEventSource eventSource)
        {
            this.eventSource = eventSource;
            eventSource.BuildStarted += BuildStartedHandler;
            eventSource.BuildFinished += BuildFinishedHandler;
            eventSource.MessageRaised += MessageHandler;
            eventSource.WarningRaised += WarningHandler;
            eventSource.ErrorRaised += ErrorHandler;
        }

        public override void Shutdown()
        {
            if (eventSource == null)
                return;
            eventSource.BuildStarted -= BuildStartedHandler;
            eventSource.BuildFinished -= BuildFinishedHandler;
            eventSource.MessageRaised -= MessageHandler;
            eventSource.WarningRaised -= WarningHandler;
            eventSource.ErrorRaised -= ErrorHandler;
            eventSource = null;
        }

        protected virtual void BuildStartedHandler(object sender, BuildStartedEventArgs buildEvent)
        {
            if (InteractiveBuild)
                UIThread.Instance.Run(() => taskProvider.Tasks.Clear());
            QueueOutputEvent(MessageImportance.Low, buildEvent);
        }

        protected virtual void BuildFinishedHandler(object sender, BuildFinishedEventArgs buildEvent)
        {
            QueueOutputEvent(buildEvent.Succeeded ? MessageImportance.Low : MessageImportance.High, buildEvent);
        }

        protected virtual void MessageHandler(object sender, BuildMessageEventArgs messageEvent)
        {
            QueueOutputEvent(messageEvent.Importance, messageEvent);
        }

        protected virtual void WarningHandler(object sender, BuildWarningEventArgs warningEvent)
        {
            QueueOutputText(MessageImportance.High, FormatMessage(warningEvent.File, warningEvent.LineNumber, warningEvent.ColumnNumber, WarningString, warningEvent.Code, warningEvent.Message));
            AddTask(warningEvent.Message, warningEvent.File, warningEvent.LineNumber, warningEvent.ColumnNumber, TaskErrorCategory.Warning);
        }

        protected virtual void ErrorHandler(object sender, BuildErrorEventArgs errorEvent)
        {
            QueueOutputText(MessageImportance.High, FormatMessage(errorEvent.File, errorEvent.LineNumber, errorEvent.ColumnNumber, ErrorString, errorEvent.Code, errorEvent.Message));
            AddTask(errorEvent.Message, errorEvent.File, errorEvent.LineNumber, errorEvent.ColumnNumber, TaskErrorCategory.Error);
        }

        /// <summary>
        /// Whether the verbosity shows messages of that importance (High from Minimal on, Normal
        /// from Normal on, Low from Detailed on).
        /// </summary>
        protected bool LogAtImportance(MessageImportance importance)
        {
            switch (importance)
            {
                case MessageImportance.High:
                    return Verbosity >= LoggerVerbosity.Minimal;
                case MessageImportance.Normal:
                    return Verbosity >= LoggerVerbosity.Normal;
                default:
                    return Verbosity >= LoggerVerbosity.Detailed;
            }
        }

        protected void QueueOutputText(MessageImportance importance, string text)
        {
            if (LogAtImportance(importance))
                QueueOutputText(text);
        }

        /// <summary>
        /// Writes the text to the output pane (from any thread).
        /// </summary>
        protected void QueueOutputText(string text)
        {
            if (outputWindowPane != null && !string.IsNullOrEmpty(text))
                outputWindowPane.OutputStringThreadSafe(text);
        }

        protected void QueueOutputEvent(MessageImportance importance, BuildEventArgs buildEvent)
        {
            if (buildEvent != null && !string.IsNullOrEmpty(buildEvent.Message))
                QueueOutputText(importance, buildEvent.Message + Environment.NewLine);
        }

        private static string FormatMessage(string file, int line, int column, string prefix, string code, string message)
        {
            string location = string.IsNullOrEmpty(file) ? string.Empty
                : string.Format(CultureInfo.CurrentCulture, "{0}({1},{2}):", file, line, column);
            return string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}: {3}{4}", location, prefix, code, message, Environment.NewLine).TrimStart();
        }

        private void AddTask(string text, string file, int line, int column, TaskErrorCategory category)
        {
            UIThread.Instance.Run(() =>
            {
                ErrorTask task = new ErrorTask
                {
                    Text = text,
                    Document = file,
                    Line = Math.Max(line - 1, 0),
                    Column = Math.Max(column - 1, 0),
                    ErrorCategory = category,
                    Category = TaskCategory.BuildCompile,
                    HierarchyItem = hierarchy
                };
                taskProvider.Tasks.Add(task);
            });
        }
    }
}
