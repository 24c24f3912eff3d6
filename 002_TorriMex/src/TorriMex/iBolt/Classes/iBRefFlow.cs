/*
 * Holds a BPID number and a flow expression, and resolves that expression at runtime against a
 * data provider when Build is called.
 */
using System;

namespace TorriMex.iBolt.Classes
{
    public class iBRefFlow
    {
		private Int32 bpID;
		private iBExpression flowID;
		
		public int BPID
		{
			get{ return bpID;} 
			set{ bpID = value;}
		}
		
		public iBExpression FlowID
		{
			get{ return flowID;}
			set{ flowID = value;}
		}

        public virtual bool BuildObj(CommonDataProvider dataProvider)
        {
            return true;
        }

        /// <summary>
        /// Any exception from setRuntimeExpression, including one from an unset FlowID, is caught
        /// and turned into false rather than passed to the caller.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            try
            {
                FlowID.setRuntimeExpression(dataProvider);
                
                return true;
            }
            catch (Exception )
            {
                return false ;
            }
        }
    }
}
