/*
 * Flow-data rows and component-step settings are built the way the studio's editors build them,
 * saved, and read back to check what survives. Flow-data rows go through SaveAndReopen, which
 * writes them into a detached element and parses that same node again. Component tests build an
 * iBComponentStepIDD of method definitions and drive a DAMViewModel with AddNewMethod, edits and
 * SaveConfigDataData. They then parse config.ConfigXML as DAMConfigData, or build a second view
 * model on the same config to reopen the step. Each component test sets iBConstants' working
 * directory before it creates any view model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Component;
using TorriMex.iBolt.Services;
using TorriMex.iBolt.Utility;
using Xunit;

namespace StudioUI.Tests
{
    public class StepDataTests
    {
        // A row as the Flow Data screen's Add makes it (iBFlowDataService.CreateDefaultFlowData).
        static iBFlowDataServiceData NewFlowDataRow()
        {
            // The target and all three expressions start as objects holding empty text, unlike the
            // parameterless constructor's row, whose MixData is null.
            iBFlowDataServiceData row = new iBFlowDataServiceData() { Action = 1, TargetType = 1 };
            row.TargetInfo = new iBTargetInfo() { NameExp = new iBExpression() { ExpressionVal = "" } };
            row.IndexExpression = new iBExpression() { ExpressionVal = "" };
            row.UpdateExpression = new iBExpression() { ExpressionVal = "" };
            row.ConditionExpression = new iBExpression() { ExpressionVal = "" };
            return row;
        }

        // OK saves the rows into the step's node (SaveChanges); opening the step reads them back (Loaded).
        static iBFlowDataServiceData SaveAndReopen(iBFlowDataServiceData row)
        {
            // The element belongs to a new XmlDocument but is never appended to it; ToXml writes
            // the rows into it and FromXml reads back from that same node.
            XmlNode serviceData = new XmlDocument().CreateElement("ServiceData");
            iBUtility.ToXml(new iBFlowData() { Rows = new List<iBFlowDataServiceData>() { row } }, serviceData);
            // Single throws if the round trip yields zero rows or several rows, so every caller
            // also checks that exactly one row is written and read.
            return iBUtility.FromXml<iBFlowData>(serviceData, false).Rows.Single();
        }

        [Fact]
        public void FlowDataRowKeepsItsTypedTargetAndDropsIndexAndConditionOnAChangeOfAction()
        {
            iBFlowDataServiceData row = NewFlowDataRow();
            // DataType 2 together with MixData F.Total gives the row a typed target; the index and
            // condition are then set as the old action would have them.
            row.DataType = 2;
            row.MixData = "F.Total";
            row.IndexExpressionValue = "2";
            row.ConditionExpressionValue = "F.Total>0";
            // Action_Changed clears the expressions of the old action.
            row.IndexExpressionValue = "";
            row.ConditionExpressionValue = "";

            // MixData, set before the save, must come back as the reopened row's TargetName.
            iBFlowDataServiceData saved = SaveAndReopen(row);
            Assert.Equal("F.Total", saved.TargetName);
            // A fixed target is written to by name, not read as a value.
            Assert.Equal("N", saved.TargetInfo.NameExp.Direction);
            // A row with no target yet takes a data type.
            Assert.Equal(iBFlowDataServiceData.getDataTypeChar(2), new iBFlowDataServiceData() { DataType = 2 }.TargetInfo.NameExp.ExpectedType);
            // An emptied expression may come back null or empty; IsNullOrEmpty accepts both.
            Assert.True(string.IsNullOrEmpty(saved.IndexExpression.ExpressionVal));
            Assert.True(string.IsNullOrEmpty(saved.ConditionExpression.ExpressionVal));
        }

        [Fact]
        public void FlowDataRowAddedByTheGridTakesATargetAndClearsIt()
        {
            // The grid's own new row comes from the parameterless constructor: no target, no expressions.
            iBFlowDataServiceData row = new iBFlowDataServiceData();
            Assert.Null(row.MixData);
            // The expression setters run on a row that was created without any expression objects.
            row.UpdateExpressionValue = "";
            row.IndexExpressionValue = "";
            row.ConditionExpressionValue = "";
            row.MixData = "F.Total";
            row.DataType = 1;
            // Clearing TargetName after MixData and DataType were set must leave no name once the
            // row is saved and reopened.
            row.TargetName = "";
            Assert.True(string.IsNullOrEmpty(SaveAndReopen(row).TargetName));
        }

        [Fact]
        public void FlowDataDynamicRowReopens()
        {
            iBFlowDataServiceData row = NewFlowDataRow();
            row.isTargetDynamic = true;

            iBFlowDataServiceData saved = SaveAndReopen(row);
            Assert.True(saved.isTargetDynamic);
            // A dynamic target comes back from the round trip typed as Alpha.
            Assert.Equal(MagicType.Alpha, saved.TargetInfo.Type.MagicType);
        }

        [Fact]
        public void ComponentConditionTypedOnANewMethodIsSaved()
        {
            // The working directory is the test output folder with any trailing separator trimmed.
            iBConstants.SetWorkingDirectory(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            iBComponentStepIDD definitions = new iBComponentStepIDD();
            // A single parameterless definition keeps the saved method list at one entry, which
            // Single relies on below.
            definitions.MethodCollection.Add(new DAMMethodDefinition() { Code = 1, PublicName = "Open", ParameterList = new List<DAMMethodParameterDefinition>() });
            iBStepConfigInfo config = new iBStepConfigInfo() { MethodDefinitions = definitions };
            DAMViewModel view = new DAMViewModel(config, null, null);

            // The Component view's Add, then the Condition cell of the new row (bound to MethodCondition.DisplayExpVal).
            view.AddNewMethod();
            List<string> changes = new List<string>();
            // The handler is attached after AddNewMethod, so it records only the notifications
            // from the condition edit and from the save.
            view.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);
            view.SelectedMethod.MethodCondition.DisplayExpVal = "1=1";
            // The save writes config.ConfigXML, which is parsed below.
            view.SaveConfigDataData();

            // The edit is reported, so the step is marked changed.
            Assert.Contains("ConfigurationData", changes);

            DAMConfigData saved = iBUtility.FromXml<DAMConfigData>(config.ConfigXML, false);
            Assert.Equal("1=1", saved.MethodsList.Single().StepCondition.ExpressionVal);
        }

        [Fact]
        public void ComponentReopenedOffersItsComboItemsAndTakesABothParameter()
        {
            iBConstants.SetWorkingDirectory(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            iBComponentStepIDD definitions = new iBComponentStepIDD();
            // Mode is a combo with items and display names, Count is numeric with InOut B, Sheet
            // is a combo with double-bar items linked to ID 1, and Kind is a combo with no linked
            // ID.
            definitions.MethodCollection.Add(new DAMMethodDefinition() { Code = 1, PublicName = "Open", ParameterList = new List<DAMMethodParameterDefinition>()
            {
                new DAMMethodParameterDefinition() { ID = 1, Name = "Mode", Type = "A", InOut = "I", ValueSelectionType = "Combo", ItemList = "R,W", DisplayList = "Read,Write", LinkedParameterID = "0" },
                new DAMMethodParameterDefinition() { ID = 2, Name = "Count", Type = "N", InOut = "B", ValueSelectionType = "EA" },
                new DAMMethodParameterDefinition() { ID = 3, Name = "Sheet", Type = "A", InOut = "I", ValueSelectionType = "Combo", ItemList = "S1||S2", LinkedParameterID = "1" },
                new DAMMethodParameterDefinition() { ID = 4, Name = "Kind", Type = "A", InOut = "I", ValueSelectionType = "Combo", ItemList = "X,Y" }
            } });
            iBStepConfigInfo config = new iBStepConfigInfo() { MethodDefinitions = definitions };
            DAMViewModel added = new DAMViewModel(config, null, null);
            added.AddNewMethod();
            // A linked combo without a display list shows its items and starts at the first.
            DAMParameterData linked = added.SelectedMethod.ParametersList[2];
            // The items S1||S2 come back as exactly two entries, S1 and S2, with no empty entry
            // between them.
            Assert.Equal(new[] { "S1", "S2" }, linked.ibDamCombo.Select(c => c.Display));
            Assert.Equal("S1", linked.ParameterValue);
            // Index 1 is Count, the B parameter; the 7 typed here is saved with the method.
            added.SelectedMethod.ParametersList[1].DisplayParamValue = "7";
            added.SaveConfigDataData();
            // Since the step was saved, the component's definitions file changed the choices of Kind.
            definitions.MethodCollection[0].ParameterList[3].ItemList = "P,Q";

            // Reopening the step reads the saved methods back, as DAMView does.
            DAMViewModel reopened = new DAMViewModel(config, null, null);
            DAMParameterData combo = reopened.SelectedMethod.ParametersList[0], both = reopened.SelectedMethod.ParametersList[1];
            // Once reopened, Mode again shows its DisplayList names rather than its raw items R
            // and W.
            Assert.Equal(new[] { "Read", "Write" }, combo.ibDamCombo.Select(c => c.Display));
            // With no linked ID the items are split by comma, as on creation; the saved choice still shows.
            DAMParameterData kind = reopened.SelectedMethod.ParametersList[3];
            Assert.Equal(new[] { "P", "Q" }, kind.ibDamCombo.Select(c => c.Display));
            // The saved choice X is still displayed even though the changed list no longer
            // contains it.
            Assert.Equal("X", kind.DisplayComboValue);
            // Count keeps the 7 it had before the save.
            Assert.Equal("7", both.DisplayParamValue);
            // On this B parameter, a new display value writes through to Out_Expression, so 8
            // shows there.
            both.DisplayParamValue = "8";
            Assert.Equal("8", both.Out_Expression.ExpressionVal);
        }

        [Fact]
        public void ComponentParameterKeepsTheDependencyOfItsDefinitionsFile()
        {
            iBConstants.SetWorkingDirectory(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // The step's definitions file as iBStepData.GetMethodDefinitions reads it.
            iBComponentStepIDD definitions = iBUtility.FromXmlString<iBComponentStepIDD>("<Methods><Method><Code>1</Code><PublicName>Open</PublicName>"
                + "<Parameter><ID>1</ID><Name>Mode</Name><Type>A</Type><InOut>I</InOut><ValueSelectionType>EA</ValueSelectionType></Parameter>"
                + "<Parameter><ID>2</ID><Name>File</Name><Type>A</Type><InOut>I</InOut><ValueSelectionType>EA</ValueSelectionType>"
                + "<DependentParameterID>1</DependentParameterID></Parameter></Method></Methods>");
            iBStepConfigInfo config = new iBStepConfigInfo() { MethodDefinitions = definitions };
            DAMViewModel view = new DAMViewModel(config, null, null);
            // Nothing is edited: AddNewMethod and the save alone must carry File's
            // DependentParameterID of 1 from the definitions into the saved parameter.
            view.AddNewMethod();
            view.SaveConfigDataData();

            DAMConfigData saved = iBUtility.FromXml<DAMConfigData>(config.ConfigXML, false);
            Assert.Equal(1, saved.MethodsList.Single().ParametersList.Single(p => p.ParameterID == 2).DependentParameterID);
        }
    }
}
