using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Services;
using TorriMex.iBolt.Triggers;
using Xunit;

namespace StudioUI.Tests
{
    public class ConfigurationTests
    {
        private static T RoundTrip<T>(T config, out string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, config);
            xml = writer.ToString();
            return (T)serializer.Deserialize(new StringReader(xml));
        }

        [Fact]
        public void TriggerConfigurationRoundTripsThroughXml()
        {
            iBSystemITrigger trigger = new iBSystemITrigger();
            trigger.QueueNameExp = new iBExpression() { ExpressionVal = "'ORDERS'" };
            trigger.SequenceExp = "K";
            trigger.KeyOrderExp = "GE";

            string xml;
            iBSystemITrigger loaded = RoundTrip(trigger, out xml);

            Assert.Contains("<System_i", xml);
            Assert.Equal("'ORDERS'", loaded.QueueNameExp.ExpressionVal);
            Assert.Equal("K", loaded.SequenceExp);
            Assert.Equal("GE", loaded.KeyOrderExp);
        }

        [Fact]
        public void ServiceConfigurationRoundTripsThroughXml()
        {
            iBDelayService service = new iBDelayService();
            service.DelayInSeconds.ExpressionVal = "30";

            string xml;
            iBDelayService loaded = RoundTrip(service, out xml);

            Assert.Contains("<Delay", xml);
            Assert.Equal("30", loaded.DelayInSeconds.ExpressionVal);
            Assert.Equal(TorriMex.iBolt.MagicType.Numeric, loaded.DelayInSeconds.ExpectedType);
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
            Assert.True(iBScreenLayout.IsDependencyMet("K", keyed));
            Assert.False(iBScreenLayout.IsDependencyMet("A", keyed));
            Assert.False(iBScreenLayout.IsDependencyMet(null, keyed));
            Assert.True(iBScreenLayout.IsDependencyMet(new iBExpression() { ExpressionVal = "K" }, keyed));
            Assert.True(iBScreenLayout.IsDependencyMet("any", new object[0]));
        }
    }
}
