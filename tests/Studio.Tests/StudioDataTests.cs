/*
 * Checks studio data helpers that need no shell: flow steps written into and read back from the
 * flow document, path combining, repository file names, lookup tables, the step context menu and
 * the step's Properties-window descriptors. The step tests build iBStep without its constructor,
 * set only its private stepData, and query the step's own property descriptors. GridContext hands
 * a converter the descriptor and step it needs, returning null for container and services.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Utility;
using Xunit;

namespace Studio.Tests
{
    public class StudioDataTests
    {
        /// <summary>
        /// The flow editor's save and undo (iBFlowNode.SaveFlowChanges / UndoFlowChanges): the
        /// steps are written into the /Flow/Steps node of the flow document and read back from it.
        /// </summary>
        [Fact]
        public void FlowStepsRoundTripThroughTheFlowDocument()
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml("<Flow><Properties><ID>7</ID><Name>NewOrder</Name></Properties><Steps /><Triggers /><DrawProperties /></Flow>");
            // The flow is loaded from the XmlDocument, and that same document receives the write
            // back below.
            FlowData flow = iBUtility.FromXml<FlowData>(document, true);
            iBStepData step = new iBStepData();
            step.Properties = new iBStepProperties { ID = 3, Name = "Check order" };
            // AddStep changes only the in-memory flow; the document's Steps node stays empty until
            // ToXml.
            flow.AddStep(step);

            // Only /Flow/Steps is rewritten; Properties and the empty Triggers stay as loaded,
            // which the asserts on Name and Triggers confirm.
            iBUtility.ToXml(flow.Steps, document.SelectSingleNode("/Flow/Steps"), false);
            // Reloading from the document rather than reusing flow proves the step came from the
            // XML.
            FlowData reloaded = iBUtility.FromXml<FlowData>(document, true);

            Assert.Equal("NewOrder", reloaded.Properties.Name);
            Assert.Equal("Check order", Assert.Single(reloaded.Steps).Properties.Name);
            Assert.Empty(reloaded.Triggers);
        }

        [Fact]
        public void PathCombineKeepsRootsAndDropsDoubledSeparators()
        {
            // A lone backslash as second part gives the first path with one trailing backslash,
            // not two.
            Assert.Equal(@"C:\a\", iBUtility.PathCombine(@"C:\a", @"\"));
            // A UNC root keeps both leading backslashes; the joining separator is the platform's,
            // so the expectation uses Path.DirectorySeparatorChar.
            Assert.Equal(@"\\srv\share" + Path.DirectorySeparatorChar + "x", iBUtility.PathCombine(@"\\srv\share", "x"));
            Assert.Equal(@"\dir" + Path.DirectorySeparatorChar + "x", iBUtility.PathCombine(@"\dir", "x"));
            // A null first part throws ArgumentNullException.
            Assert.Throws<System.ArgumentNullException>(() => iBUtility.PathCombine(null, "x"));
        }

        [Fact]
        public void RepositoryFilesNameTheirRepository()
        {
            // The upper-case VARIABLES.FLR still maps to FlowVariables, so the name match does not
            // depend on case.
            Assert.Equal(RepositoryType.FlowVariables, iBUtility.GetRepositoryEnum("VARIABLES.FLR"));
            Assert.Equal(RepositoryType.BpVariable, iBUtility.GetRepositoryEnum("BPVariables.bpr"));
            // A file that holds no repository gives RepositoryType.None rather than throwing.
            Assert.Equal(RepositoryType.None, iBUtility.GetRepositoryEnum("Flow.flw"));
            Assert.Equal("TorriMex.iBolt.DataProviders.VariableListDataProvider", iBUtility.GetRepositoryType(RepositoryType.ContextVariable).DataProviderName);
            // A repository type with no entry returns null.
            Assert.Null(iBUtility.GetRepositoryType(RepositoryType.MapperNode));
        }

        [Fact]
        public void LookupTablesAgreeWithTheirNameLists()
        {
            CommonTypes.InitDictionaryCollections();
            // The second call must not throw, so initialization can run more than once.
            CommonTypes.InitDictionaryCollections();

            Assert.Equal("HE", CommonTypes.GetLangDictionary()["Hebrew"]);
            // Every name in _Language has a LanguageDic entry; the name is the failure message.
            Assert.All(CommonTypes._Language, name => Assert.True(CommonTypes.LanguageDic.ContainsKey(name), name));
            // Both resource-type tables have the same keys; sorting makes the comparison
            // independent of order.
            Assert.Equal(CommonTypes.RcType2ID.Keys.OrderBy(k => k), CommonTypes.RcType2Properties.Keys.OrderBy(k => k));
            Assert.Equal(106, CommonTypes.RcType2ID["Email"]);
            Assert.Equal("ISO_8859_8", CommonTypes.EncodingDic["Hebrew"]);
        }

        [Fact]
        public void StepContextMenuOffersPasteOnlyWhileAStepIsHeld()
        {
            // isPasteON is a public static property reached by type name; the step menu depends on
            // it.
            PropertyInfo pasteOn = typeof(iBConstants).Assembly.GetType("TorriMex.iBolt.Utility.iBGlobalFactory")
                .GetProperty("isPasteON", BindingFlags.Static | BindingFlags.Public);

            pasteOn.SetValue(null, false);
            // Only titles are compared; a separator appears as the title "SPR".
            string[] menu = iBConstants.SetContextStrip("Step").Select(e => e.Title).ToArray();
            pasteOn.SetValue(null, true);
            string[] pasteMenu = iBConstants.SetContextStrip("Step").Select(e => e.Title).ToArray();
            string[] flowMenu = iBConstants.SetContextStrip("Flow").Select(e => e.Title).ToArray();
            // Reset before any assert, so a failing assert cannot leave paste switched on for
            // other tests.
            pasteOn.SetValue(null, false);

            Assert.Equal(new[] { iBResource.Cut, iBResource.CutBranch, iBResource.Copy, iBResource.CopyBranch, "SPR", iBResource.Delete }, menu.Take(6));
            Assert.DoesNotContain(iBResource.Paste, menu);
            // With paste on, positions 4 to 7 hold SPR, Paste, SPR, Delete: Paste and another
            // separator come in after the first separator, where the plain menu goes straight to
            // Delete.
            Assert.Equal(new[] { "SPR", iBResource.Paste, "SPR", iBResource.Delete }, pasteMenu.Skip(4).Take(4));
            // The Flow menu is paste to root, a separator and import, read here while paste is on.
            Assert.Equal(new[] { iBResource.Paste2Root, "SPR", iBResource.Import }, flowMenu);
            // A Repository node gets no entries.
            Assert.Empty(iBConstants.SetContextStrip("Repository"));
        }

        [Fact]
        public void StepPropertiesOfferTheLoggingScopesAndOptions()
        {
            // The Properties window lists a step through its own descriptors (iBStep.GetProperties) and
            // fills each drop-down from the descriptor's converter, passing the descriptor in the context.
            iBStep step = NewStep(new iBStepData());
            PropertyDescriptorCollection properties = step.GetProperties();
            // Each lookup passes a context holding the descriptor and the step, which the
            // converters read; values are copied into object arrays for comparison.
            Func<string, object[]> values = name => properties[name].Converter.GetStandardValues(new GridContext(properties[name], step)).Cast<object>().ToArray();

            Assert.Equal(new[] { "No", "Step", "Method", "Full" }, values("DisplayLoggingScope"));
            Assert.Equal(new[] { "Before", "After", "Full" }, values("DisplayLoggingOptions"));
        }

        [Fact]
        public void StepResourceClearedFromItsDropDownHasNoSubProperties()
        {
            // The step starts with resource Orders DB, so clearing it is a real change.
            iBStep step = NewStep(new iBStepData() { ResourceInfo = new iBResourceInfo() { ResSerName = "Orders DB" } });
            PropertyDescriptor resource = step.GetProperties()["ResourceName"];
            GridContext context = new GridContext(resource, step);
            // The grid converts the chosen entry, the empty one first in the list, and sets what it gives.
            resource.SetValue(step, resource.Converter.ConvertFrom(context, null, string.Empty));

            Assert.Equal(string.Empty, step.ResourceName);
            // With an empty resource name the converter gives an empty property collection, so the
            // grid shows no sub-properties.
            Assert.Empty(resource.Converter.GetProperties(context, step.ResourceName, null));
        }

        // The step's constructor draws its control (WPF), so the step is made without it.
        private static iBStep NewStep(iBStepData data)
        {
            // GetUninitializedObject skips the constructor, so all fields keep their defaults and
            // only stepData is set.
            iBStep step = (iBStep)FormatterServices.GetUninitializedObject(typeof(iBStep));
            typeof(iBStep).GetField("stepData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(step, data);
            return step;
        }

        /// <summary>
        /// Minimal context for converters: no container or services, and OnComponentChanging always
        /// allows the change.
        /// </summary>
        private class GridContext : ITypeDescriptorContext
        {
            public GridContext(PropertyDescriptor property, object instance) { PropertyDescriptor = property; Instance = instance; }
            public PropertyDescriptor PropertyDescriptor { get; private set; }
            public object Instance { get; private set; }
            public IContainer Container { get { return null; } }
            public object GetService(Type serviceType) { return null; }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
        }
    }
}
