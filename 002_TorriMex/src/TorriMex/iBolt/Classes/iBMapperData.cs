using TorriMex.iBolt.DataProviders;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// What the mapper of one Mapper step works with: the step and its flow (IDs and names), the
    /// business process, the folder of the flow file (where "mapper_&lt;stepID&gt;.xml" lives) and
    /// the data provider of the flow.
    /// </summary>
    public class iBMapperData
    {
        /// <summary>
        /// A bpId of 0 is looked up from the flow.
        /// </summary>
        public iBMapperData(iBStepData stepData, CommonDataProvider dataProvider, string flowFilePath, int bpId)
        {
            CommonData = dataProvider;
            StepID = stepData.Properties.ID;
            StepName = stepData.Properties.Name;
            if (dataProvider != null && dataProvider.FlowData != null && dataProvider.FlowData.Properties != null)
            {
                FlowID = dataProvider.FlowData.Properties.ID;
                FlowName = dataProvider.FlowData.Properties.Name;
            }
            BPID = bpId;
            if (BPID == 0 && dataProvider != null && dataProvider.ProjectNode != null)
            {
                BPID = new FlowListDataProvider(dataProvider).GetBPIDForFlow(FlowID);
            }
            int lastSeparator = flowFilePath.LastIndexOf('\\');
            ProjectSourceFolder = lastSeparator < 0 ? string.Empty : flowFilePath.Substring(0, lastSeparator + 1);
        }

        public int StepID { get; set; }

        public string StepName { get; set; }

        public int FlowID { get; set; }

        public string FlowName { get; set; }

        public int BPID { get; set; }

        /// <summary>
        /// The flow file's folder, ending with a backslash.
        /// </summary>
        public string ProjectSourceFolder { get; set; }

        public CommonDataProvider CommonData { get; set; }
    }
}
