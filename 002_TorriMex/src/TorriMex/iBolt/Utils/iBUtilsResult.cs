/*
 * Holds the matches found in one step: its IDs, a reference to the step, and the top-level nodes
 * of its match tree. The result views show one tree item per result and call MoveTo on
 * StepReference.
 */
using System.Collections.Generic;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Utils
{
    public class iBUtilsResult
    {
        int bpID;
        int flowID;
        int stepID;
        iBStep stepReference;
        List<iBUtilsData> textSearchData;

        public int BPID 
        {
            get { return bpID; }
            set { bpID = value; }
    
        }

        public int FlowID
        {
            get { return flowID; }
            set { flowID = value; }
    
        }

        public int StepID
        {
            get { return stepID; }
            set { stepID = value; }
        
        }

        /// <summary>
        /// Top-level nodes of the match tree, the same list object iBUtilsParse built.
        /// </summary>
        public List<iBUtilsData> TextSearchData
        {
            get { return textSearchData; }
            set { textSearchData = value; }
        
        }

        public iBStep StepReference 
        {
            get { return stepReference; }
            set { stepReference = value; }
        
        }

    }
}
