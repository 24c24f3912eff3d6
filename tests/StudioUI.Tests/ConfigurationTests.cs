using System.IO;
using System.Linq;
using System.Xml;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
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
            FlowData flow = new FlowData();
            flow.AddStep(step);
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
            XmlNode screenData = new iBStepConfigInfo((iBStepConfigInfo)step.GetConfigurationObject(null, false)).ConfigXML;
            iBUtility.ToXml(new iBWebServicesTrigger() { Name = "Orders", FaultExp = "'failed'" }, screenData);
            step.SetConfigurationObject(screenData);

            XmlNode loaded = ((iBStepConfigInfo)ThroughFlowFile(step).GetConfigurationObject(null, true)).ConfigXML;
            iBWebServicesTrigger trigger = (iBWebServicesTrigger)iBUtility.FromXml(loaded, false, typeof(iBWebServicesTrigger).FullName);

            Assert.Equal("WebService", loaded.FirstChild.Name);
            Assert.Equal("Orders", trigger.Name);
            Assert.Equal("'failed'", trigger.FaultExp);
        }

        [Fact]
        public void ServiceConfigurationRoundTripsThroughTheStep()
        {
            // The generic screen saves the data object itself.
            iBStepData step = new iBStepData() { StepType = StepType.Service, DataClassName = typeof(iBDelayService).FullName };
            iBDelayService service = (iBDelayService)step.GetConfigurationObject(null, false);
            service.DelayInSeconds.ExpressionVal = "30";
            step.SetConfigurationObject(service);

            iBDelayService loaded = (iBDelayService)ThroughFlowFile(step).GetConfigurationObject(null, false);

            Assert.Equal("30", loaded.DelayInSeconds.ExpressionVal);
            Assert.Equal(MagicType.Numeric, loaded.DelayInSeconds.ExpectedType);
        }

        [Fact]
        public void ScreenLayoutReadsTitleAndFieldsInSequence()
        {
            iBScreenLayout layout = new iBScreenLayout();
            layout.ReadLayout(new iBEmailTrigger());

            Assert.Equal("Email Configuration", layout.Title);
            string[] names = layout.Fields.Select(f => f.Propitem.Name).ToArray();
            // Two fields share sequence 8: they keep their declaration order.
            Assert.Equal(new[] { "FromExp", "ToExp", "CcExp", "BccExp", "SubjectExp", "BodyExp", "ResultXMLExp",
                "LeaveOnServerExp", "KeepAliveIntervalExp", "RetryIntervalExp", "NoOfAttemptsExp" }, names);
        }

        [Fact]
        public void DependentFieldFollowsTheValueOfItsMaster()
        {
            object[] keyed = { "K" };
            Assert.True(iBScreenLayout.IsDependencyMet(new iBExpression() { ExpressionVal = "K" }, keyed));
            Assert.False(iBScreenLayout.IsDependencyMet("A", keyed));
            Assert.False(iBScreenLayout.IsDependencyMet(null, keyed));
            Assert.True(iBScreenLayout.IsDependencyMet("any", new object[0]));
        }
    }
}
