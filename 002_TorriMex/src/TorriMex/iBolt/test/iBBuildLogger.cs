/*
 * Collects build output text and error/warning tasks in concurrent queues while a build runs, and
 * hands them to the UI side only when the build finishes. Build start replaces both queues, clears
 * the custom error window and, for interactive builds, the shared task list. Each error is queued
 * twice: as formatted text and as a factory that builds the task later. When the build ends, both
 * queues are drained on the dispatcher captured at construction. Each new task goes into the task
 * provider and is also copied into the error list tool window. Non-critical exceptions from that
 * dispatched work are shown through the UI service.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Collections.Concurrent;

using Microsoft.Build.Framework;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Shell.Design.Serialization;
using TorriMex.Common;
using System.IO;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.OLE.Interop;
using System.Windows.Forms.Design;
using TorriMex.iBolt.Ext;
using System.Windows;

namespace TorriMex.iBolt.test {
	class iBBuildLogger : IDEBuildLogger {
		/// <summary>
		/// Holds factories rather than tasks, so each ErrorTask is created inside the dispatched
		/// drain in ReportQueuedTasks.
		/// </summary>
		ConcurrentQueue<Func<ErrorTask>> taskQueue;
		ConcurrentQueue<String> outputQueue;
		System.IServiceProvider serviceProvider;
		Dispatcher dispatcher;
		Microsoft.VisualStudio.Shell.TaskProvider taskProvider;
		Microsoft.VisualStudio.Shell.Package package;
		iBErrorListWindow errorWindow;
		IVsHierarchy hierarchy;
		ProjectNode project;
		/// <summary>
		/// Must run on the thread whose dispatcher should receive all later UI work, because
		/// Dispatcher.CurrentDispatcher is captured here.
		/// </summary>
		public iBBuildLogger(IVsOutputWindowPane output, TaskProvider taskProvider, IVsHierarchy hierarchy, Package package , ProjectNode projectNode):base(output,taskProvider,hierarchy) {
			Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp;
			// Throws if the hierarchy cannot supply its site, so no logger exists without a
			// service provider.
			Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(hierarchy.GetSite(out sp));
			serviceProvider = new ServiceProvider(sp);
			this.taskProvider = taskProvider;
			this.package = package;
			this.dispatcher = Dispatcher.CurrentDispatcher;
			this.hierarchy = hierarchy;
			this.project = projectNode;
			// Passing true asks the package to create the window if needed.
			errorWindow = (iBErrorListWindow)package.FindToolWindow(typeof(iBErrorListWindow), 0, true);
        }

		public override void Initialize(IEventSource eventSource) {
			base.Initialize(eventSource);
			// The queues start here and are replaced again at every build start.
			taskQueue = new ConcurrentQueue<Func<ErrorTask>>();
			outputQueue = new ConcurrentQueue<String>();
		}

		/// <summary>
		/// Returns at once; the action runs later on the dispatcher and its failures are handled by
		/// CallWithErrorMessage.
		/// </summary>
		static void BeginInvokeWithErrorMessage(System.IServiceProvider serviceProvider, Dispatcher dispatcher, Action action) {
			dispatcher.BeginInvoke(new Action(() => CallWithErrorMessage(serviceProvider, action)));
		}

		static void CallWithErrorMessage(System.IServiceProvider serviceProvider, Action action) {
			try {
				action();
			} catch (Exception e) {
				// Critical exceptions propagate; every other one becomes a message box instead of
				// escaping the dispatcher.
				if (Microsoft.VisualStudio.ErrorHandler.IsCriticalException(e))
					throw;
				ShowErrorMessage(serviceProvider, e);
			}
        }

		protected override void BuildFinishedHandler(object sender, BuildFinishedEventArgs buildEvent) {
			// A successful build uses Low importance and a failed one High, for both the trailing
			// newline and the finish event.
			var messageImportance = buildEvent.Succeeded ? MessageImportance.Low : MessageImportance.High;
			QueueOutputText(messageImportance, Environment.NewLine);
			QueueOutputEvent(messageImportance, buildEvent);

			// Output is scheduled before tasks, so the dispatcher handles them in that order.
			ReportQueuedOutput();
			ReportQueuedTasks();
		}
	    
		void ReportQueuedOutput() {
			BeginInvokeWithErrorMessage(serviceProvider, dispatcher, () => {
				if (OutputWindowPane != null) {
					string test;
					// Drains until empty; if there is no pane, the text stays queued until the
					// next build start replaces the queue.
					while (outputQueue.TryDequeue(out test)){
						Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(OutputWindowPane.OutputString(test));
                    }
				}
			});
		}

		void ReportQueuedTasks() {
			BeginInvokeWithErrorMessage(serviceProvider, dispatcher, () => {
				// ResumeRefresh is in finally, so a throwing factory or Add cannot leave refresh
				// suspended.
				taskProvider.SuspendRefresh();
				try {
					Func<ErrorTask> nextTask;
					while (taskQueue.TryDequeue(out nextTask)) {
						var newTask = nextTask();
						taskProvider.Tasks.Add(newTask);
						// Every factory from QueueTaskEvent builds an iBErrorTask, so this cast
						// does not yield null for those entries.
						AddErrorToWindow(newTask as iBErrorTask);
					}
				} finally {
					taskProvider.ResumeRefresh();
				}
			});
		}

		private void AddErrorToWindow(iBErrorTask task){
			errorWindow.AddError(task);
		}
		private void ClearWindowErrors() {
			dispatcher.BeginInvoke(new System.Action(() =>{
				// Skips clearing when no tool window was obtained.
				if (errorWindow != null){
					errorWindow.ClearErrors();
				}
			}));
		}
		protected override void BuildStartedHandler(object sender, BuildStartedEventArgs buildEvent) {
			base.BuildStartedHandler(sender, buildEvent);
			// Replacing the queues drops anything left from an earlier build.
			ClearQueuedOutput();
			ClearQueuedTasks();
			ClearWindowErrors();
		}

		void ClearQueuedOutput() {
			outputQueue = new System.Collections.Concurrent.ConcurrentQueue<String>();
		}

		void ClearQueuedTasks() {
			taskQueue = new System.Collections.Concurrent.ConcurrentQueue<Func<ErrorTask>>();
			// Only interactive builds wipe the shared task list.
			if (InteractiveBuild)
				BeginInvokeWithErrorMessage(serviceProvider, dispatcher, () => taskProvider.Tasks.Clear());
        }

		protected override void ErrorHandler(object sender, BuildErrorEventArgs errorEvent) {
			// Custom events use the process/flow/step format with an empty object type. Other
			// events use the file(line,column) format. Both pass isWarning as false.
			var iBerrorEventArgs = errorEvent as iBBuildErrorEventArgs;
			if (iBerrorEventArgs != null)
				QueueOutputText(GetFormattedErrorMessage("", iBerrorEventArgs.Bp_Name, iBerrorEventArgs.FlowName, iBerrorEventArgs.StepName, iBerrorEventArgs.Message, false));
			else
				QueueOutputText(GetFormattedErrorMessage(errorEvent.File, errorEvent.LineNumber, errorEvent.ColumnNumber, false, errorEvent.Code, errorEvent.Message));

			QueueTaskEvent(sender, errorEvent);
		}

		private void QueueTaskEvent(object sender, BuildEventArgs errorEvent) {
			taskQueue.Enqueue(() => {
				iBErrorTask task =null;

				if (errorEvent is iBBuildErrorEventArgs){
					var iBerrorEventArgs = (iBBuildErrorEventArgs)errorEvent;
					task = new iBErrorTask(iBerrorEventArgs);
					task.NavigationArgs = iBerrorEventArgs.NavigationArgs;
				}else if (errorEvent is iBBuildWarningEventArgs){
					var iBwarningEventArgs = (iBBuildWarningEventArgs)errorEvent;
					task = new iBErrorTask(iBwarningEventArgs);
				}else{
					// A plain MSBuild error (of a target or task): its text and file, no navigation.
					task = new iBErrorTask((BuildErrorEventArgs)errorEvent);
				}
				// Only warning arguments give the Warning category; everything else is an Error.
				task.ErrorCategory = errorEvent is iBBuildWarningEventArgs ? TaskErrorCategory.Warning : TaskErrorCategory.Error;
				task.HierarchyItem = hierarchy;
				return task;
			});
		}

		private string GetFormattedErrorMessage(string objectType, string Bp_Name, string flowName, string stepName, string messageString, bool isWarning) {
			var prefix = isWarning ? WarningString : ErrorString;
			StringBuilder errorBuilder = new StringBuilder();

			// For example, process P, flow F and step S give "prefix : Source : ,P,F,S : text"
			// when the object type is empty.
			errorBuilder.AppendFormat(System.Globalization.CultureInfo.CurrentCulture, "{0} : Source : {1},{2},{3},{4} : {5}", prefix, objectType,Bp_Name,flowName,stepName,messageString);
			errorBuilder.AppendLine();

			return errorBuilder.ToString();
		}

		private string GetFormattedErrorMessage(string fileName, int line, int column, bool isWarning, string errorNumber, string errorText) {
			var prefix = isWarning ? WarningString : ErrorString;

			StringBuilder errorBuilder = new StringBuilder();

			if (!string.IsNullOrEmpty(fileName))
				errorBuilder.AppendFormat(System.Globalization.CultureInfo.CurrentCulture, "{0}({1},{2}):", fileName, line, column);

			errorBuilder.AppendFormat(System.Globalization.CultureInfo.CurrentCulture, " {0} {1}: {2}", prefix, errorNumber, errorText);
			errorBuilder.AppendLine();

			return errorBuilder.ToString();
		}

		private static void ShowErrorMessage(System.IServiceProvider serviceProvider, Exception exception) {
			// Nothing is shown if the service is unavailable or the exception is null.
			var uiShell = (IUIService)serviceProvider.GetService(typeof(IUIService));
			if (uiShell != null && exception != null)
				uiShell.ShowError(exception);
		}


	} // End Class
} // End Namespace
