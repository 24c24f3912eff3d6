/*
 * Holds the shared context for one piece of work: project node, flow data, step, BP id and mapper
 * expression manager. Each constructor fills a different subset of these. Apart from being cleared
 * in the copy constructor, the mapper manager is set only through SetMapperExpressionManager.
 */
using TorriMex.iBolt.NodeTypes.Mapper.Expressions;

namespace TorriMex.iBolt.Classes
{
    public class CommonDataProvider
    {
        private iBProjectNode projectNode;
        private FlowData flowData;
        private iBStep stepRef;
        private string bpID;
        private MapperExpressionManager mapperExpressionManager;

        #region getters and setters functions

        /// <summary>
        /// ProjectNode and StepReference have no setters, so the constructor that built the object
        /// fixes them.
        /// </summary>
        public iBProjectNode ProjectNode{
            get { return projectNode;}
        }
        public FlowData FlowData
        {
            get { return flowData; }
            set { flowData = value; }
        }
        public iBStep StepReference
        {
            get { return stepRef; }
        }
        public MapperExpressionManager MapperReference {
		    get { return mapperExpressionManager; }
	    }
        public string BpID { get => bpID; set => bpID = value; }

        #endregion

        public void SetMapperExpressionManager(MapperExpressionManager Manager)
        {
            mapperExpressionManager = Manager;
        }

        #region Constructors

        public CommonDataProvider()
        {
        }

        public CommonDataProvider(iBProjectNode projectNode, FlowData flowdata, iBStep stepRef)
        {
            this.projectNode = projectNode;
            flowData = flowdata;
            this.stepRef = stepRef;
        }

        public CommonDataProvider(iBProjectNode projectNode, string bpId)
        {
            this.projectNode = projectNode;
            this.bpID = bpId;
        }

        /// <summary>
        /// The copy shares the same projectNode, flowData and stepRef objects with the source
        /// rather than cloning them. Its mapper manager starts null, so it needs
        /// SetMapperExpressionManager before MapperReference returns anything.
        /// </summary>
        public CommonDataProvider(CommonDataProvider dataProvider)
        {
            projectNode = dataProvider.projectNode;//copy pointers
            flowData = dataProvider.flowData;
            stepRef = dataProvider.stepRef;
            mapperExpressionManager = null;
        }
        #endregion
    }
}
