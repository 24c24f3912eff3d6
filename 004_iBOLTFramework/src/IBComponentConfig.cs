using System;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class defines all the Flow dependent configurations of a specific IFC instance.
	/// It also contains readonly copies of the iBOLT BizFlow IDE env & config parameters.
	/// </summary>
	public class IBComponentConfig
	{

		private double mFlowID;
		private bool mTrigger;

		private IBEnvironment mEnvironment;
		private IBConfigVariables mFlowVars;
		private IBConfigVariables mGlobalVar;

		private string mActiveString;
		private byte[]  mActiveBLOB;

		/// <summary>
		/// EnvSrtingArray must hold at least six entries in the order IBEnvironment reads them, or
		/// construction throws.
		/// </summary>
		public IBComponentConfig(double FlowId, bool Trigger, string[] EnvSrtingArray,  IBConfigVariables FlowVars, IBConfigVariables GlobalVars)
		{
			mFlowID=FlowId;
			mTrigger=Trigger;
			mEnvironment=new IBEnvironment(EnvSrtingArray);
			// Variable sets are kept by reference, so later changes by the caller are visible
			// here.
			mFlowVars=FlowVars;
			mGlobalVar=GlobalVars;
		}


		/// <summary>
		/// ActiveString and ActiveBLOB are the only writable members; everything else is fixed at
		/// construction.
		/// </summary>
		public String ActiveString
		{
			get	{return mActiveString;}
			set {mActiveString=value;}

		}

		public byte[]  ActiveBLOB
		{
			get	{return mActiveBLOB;}
			set {mActiveBLOB=value;}

		}

		public double FlowId
		{
			get {return mFlowID;}
		}

		public bool IsTrigger
		{
			get {return mTrigger;}
		}

		public IBEnvironment Environment
		{
			get {return mEnvironment;}
		}

		public IBConfigVariables FlowVariables
		{
			get	{return mFlowVars;}
		}

		public IBConfigVariables GlobalVariables
		{
			get	{return mGlobalVar;}
		}
	}
}
