using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Component;
using TorriMex.iBolt.Utility;
using Xunit;

namespace StudioUI.Tests
{
    /// <summary>
    /// The Flow Data row (iBFlowDataServiceData) holds fields of its WPF grid columns, which Mono can't load,
    /// so its items are not tested here.
    /// </summary>
    public class StepDataTests
    {
        [Fact]
        public void ComponentConditionTypedOnANewMethodIsSaved()
        {
            iBConstants.SetWorkingDirectory(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            iBComponentStepIDD definitions = new iBComponentStepIDD();
            definitions.MethodCollection.Add(new DAMMethodDefinition() { Code = 1, PublicName = "Open", ParameterList = new List<DAMMethodParameterDefinition>() });
            iBStepConfigInfo config = new iBStepConfigInfo() { MethodDefinitions = definitions };
            DAMViewModel view = new DAMViewModel(config, null, null);

            // The Component view's Add, then the Condition cell of the new row (bound to MethodCondition.DisplayExpVal).
            view.AddNewMethod();
            view.SelectedMethod.MethodCondition.DisplayExpVal = "1=1";
            view.SaveConfigDataData();

            DAMConfigData saved = iBUtility.FromXml<DAMConfigData>(config.ConfigXML, false);
            Assert.Equal("1=1", saved.MethodsList.Single().StepCondition.ExpressionVal);
        }
    }
}
