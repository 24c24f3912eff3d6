/*
 * Checks that step configurations survive being saved into a flow file and read back, and that
 * configuration objects build and lay out as the studio expects. Component steps carry their
 * trigger as XML written into a copy of the step's configuration node, while service steps carry
 * the data object itself. Both pass through ThroughFlowFile, which saves a one-step flow and
 * reloads it. Other tests cover saving outside batch mode on an unnamed thread, building a delay
 * service's expression against a context variable repository, and reading a trigger's screen
 * layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Services;
using TorriMex.iBolt.Triggers;
using TorriMex.iBolt.Utility;
using Xunit;

namespace StudioUI.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// Saves the step in a flow file and reads it back, as the flow node does.
        /// </summary>
        private static iBStepData ThroughFlowFile(iBStepData step)
        {
            // A new flow with only this step, so the reloaded flow's Steps must hold exactly one
            // for Single to succeed.
            FlowData flow = new FlowData();
            flow.AddStep(step);
            // GetTempFileName creates the empty file that ToXml then overwrites, and finally
            // deletes it even when the write or read throws.
            string path = Path.GetTempFileName();
            try
            {
                iBUtility.ToXml(flow, path, false);
                return iBUtility.FromXml<FlowData>(path, false).Steps.Single();
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TriggerConfigurationEditedAsXmlRoundTripsThroughTheStep()
        {
            // A trigger with its own screen edits a copy of the configuration node, writes its data
            // into it and saves the node (WebServicesTrigger.SaveChanges, iBStep.Step_onSave).
            iBStepData step = new iBStepData() { StepType = StepType.Component };
            // The trigger is written into a copy of the step's configuration node, which
            // SetConfigurationObject then stores.
            XmlNode screenData = new iBStepConfigInfo((iBStepConfigInfo)step.GetConfigurationObject(null, false)).ConfigXML;
            iBUtility.ToXml(new iBWebServicesTrigger() { Name = "Orders", FaultExp = "'failed'" }, screenData);
            step.SetConfigurationObject(screenData);

            // After the round trip the trigger sits under a WebService element, and reading it by
            // type name returns the name and fault expression unchanged.
            XmlNode loaded = ((iBStepConfigInfo)ThroughFlowFile(step).GetConfigurationObject(null, true)).ConfigXML;
            iBWebServicesTrigger trigger = (iBWebServicesTrigger)iBUtility.FromXml(loaded, false, typeof(iBWebServicesTrigger).FullName);

            Assert.Equal("WebService", loaded.FirstChild.Name);
            Assert.Equal("Orders", trigger.Name);
            Assert.Equal("'failed'", trigger.FaultExp);
        }

        [Fact]
        public void HttpOptionalArgumentWithoutTypeRoundTripsThroughTheStep()
        {
            // The HTTP screen copies the service's arguments into the operation and saves it (HTTPTrigger.SaveChanges).
            iBStepData step = new iBStepData() { StepType = StepType.Component };
            XmlNode screenData = new iBStepConfigInfo((iBStepConfigInfo)step.GetConfigurationObject(null, false)).ConfigXML;
            // Mandatory 0 and an unset DataType come back as No and None.
            iBHTTPArgument argument = new iBHTTPArgument() { Name = "Note", Mandatory = "0" };
            iBUtility.ToXml(new iBHTTPTrigger() { Operation = new iBHTTPOperation() { ArgumentData = new System.Collections.Generic.List<iBHTTPArgument>() { argument } } }, screenData);
            step.SetConfigurationObject(screenData);

            XmlNode loaded = ((iBStepConfigInfo)ThroughFlowFile(step).GetConfigurationObject(null, true)).ConfigXML;
            iBHTTPArgument reloaded = ((iBHTTPTrigger)iBUtility.FromXml(loaded, false, typeof(iBHTTPTrigger).FullName)).Operation.ArgumentData.Single();

            Assert.Equal("No", reloaded.Mandatory);
            Assert.Equal("None", reloaded.DataType);
        }

        [Fact]
        public void ServiceConfigurationRoundTripsThroughTheStep()
        {
            // The generic screen saves the data object itself.
            iBStepData step = new iBStepData() { StepType = StepType.Service, DataClassName = typeof(iBDelayService).FullName };
            // With DataClassName set, GetConfigurationObject returns an instance of that class,
            // edited here directly.
            iBDelayService service = (iBDelayService)step.GetConfigurationObject(null, false);
            service.DelayInSeconds.ExpressionVal = "30";
            step.SetConfigurationObject(service);

            iBDelayService loaded = (iBDelayService)ThroughFlowFile(step).GetConfigurationObject(null, false);

            Assert.Equal("30", loaded.DelayInSeconds.ExpressionVal);
            // The expected type Numeric comes back with the value, although the test sets only the
            // expression.
            Assert.Equal(MagicType.Numeric, loaded.DelayInSeconds.ExpectedType);
        }

        [Fact]
        public void InvokeFlowArgumentRowRoundTripsThroughTheStep()
        {
            iBStepData step = new iBStepData() { StepType = StepType.Service, DataClassName = typeof(iBInvokeFlowService).FullName };
            iBInvokeFlowService service = (iBInvokeFlowService)step.GetConfigurationObject(null, false);
            // A row of the arguments grid, which edits the service's rows in place.
            iBInvokeFlowArg row = new iBInvokeFlowArg() { Direction = "In", DestinationExpression = "F.Total", SourceExpression = "F.Count+1" };
            // The arguments are replaced by a list holding only this row.
            service.Arguments = new iBinvokeFlowArgsData() { Rows = new System.Collections.Generic.List<iBInvokeFlowArg>() { row } };
            step.SetConfigurationObject(service);

            // The row's Direction and expressions reload under DestinationExp and SourceExp: the
            // destination is F.Total with direction O, and the source is F.Count+1.
            iBInvokeFlowArg loaded = ((iBInvokeFlowService)ThroughFlowFile(step).GetConfigurationObject(null, false)).Arguments.Rows.Single();

            Assert.Equal("F.Total", loaded.DestinationExp.ExpressionVal);
            Assert.Equal("O", loaded.DestinationExp.Direction);
            Assert.Equal("F.Count+1", loaded.SourceExp.ExpressionVal);
        }

        [Fact]
        public void InvokeFlowWithNoFlowChosenIsSavedOutsideBatchMode()
        {
            iBStepData step = new iBStepData() { StepType = StepType.Service, DataClassName = typeof(iBInvokeFlowService).FullName };
            Exception error = null;
            // An unnamed thread, as the studio's, is not batch mode: saving looks up the flow's business process.
            System.Threading.Thread studio = new System.Threading.Thread(() =>
            {
                // Any exception is kept in error for the test thread instead of being lost on the
                // worker.
                try { step.SetConfigurationObject(step.GetConfigurationObject(null, false)); }
                catch (Exception e) { error = e; }
            });
            studio.Start();
            // Join makes the worker's write to error visible before it is checked.
            studio.Join();

            Assert.Null(error);
        }

        [Fact]
        public void ServiceBuildWritesTheRuntimeExpressionOfItsVariable()
        {
            // The project build: server root for the parser, a project node holding the repositories.
            iBConstants.SetWorkingDirectory(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // The context variable repository is written to a temporary file holding the single
            // numeric variable C.Retries with ID 1.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<ContextVarRepository xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Variable xsi:type=\"VariableRepositoryItem\">"
                + "<GUID>00000001-0000-0000-0000-000000000000</GUID><ID>1</ID><Order>1</Order><Name>C.Retries</Name>"
                + "<Type><Type>Numeric</Type><Picture>9</Picture></Type></Variable></ContextVarRepository>");
            RepositoryManager repositories = new RepositoryManager();
            repositories.AddDataCollection(RepositoryType.ContextVariable, RepositoryData.CreateRepositoryData(file,
                iBUtility.GetRepositoryType(RepositoryType.ContextVariable).Type));
            // The file is deleted right after the collection is added, so the test relies on its
            // content having been read there.
            File.Delete(file);
            // The provider has only the project node; the flow and the third argument are null.
            CommonDataProvider provider = new CommonDataProvider(new iBProjectNode() { ProjectRepository = repositories }, null, null);

            // The screen stores what the user typed in its development form.
            iBDelayService service = new iBDelayService();
            // The expression reaches the provider through this event handler.
            service.DelayInSeconds.getDataProvider += () => provider;
            // The typed C.Retries*10 is converted to development form and stored as the expression
            // value.
            service.DelayInSeconds.ExpressionVal = service.DelayInSeconds.setDevelopmentExpression("C.Retries*10");

            Assert.True(((IBuildable)service).Build(provider));
            // Build succeeds and turns the variable into a GetParam call on its name, keeping the
            // *10: GetParam ('C.Retries')*10.
            Assert.Equal("GetParam ('C.Retries')*10", service.DelayInSeconds.RuntimeExpression);
        }

        [Fact]
        public void ScreenLayoutReadsTitleAndFieldsInSequence()
        {
            iBScreenLayout layout = new iBScreenLayout();
            // Reads the layout from an email trigger's properties: a title plus the fields ordered
            // by sequence.
            layout.ReadLayout(new iBEmailTrigger());

            Assert.Equal("Email Configuration", layout.Title);
            string[] names = layout.Fields.Select(f => f.Propitem.Name).ToArray();
            // Two fields share sequence 8: they keep their declaration order.
            Assert.Equal(new[] { "FromExp", "ToExp", "CcExp", "BccExp", "SubjectExp", "BodyExp", "ResultXMLExp",
                "LeaveOnServerExp", "KeepAliveIntervalExp", "RetryIntervalExp", "NoOfAttemptsExp" }, names);
        }
    }
}
