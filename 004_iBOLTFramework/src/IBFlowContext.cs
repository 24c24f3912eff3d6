/*
 * Carries one step's runtime state to a flow component. The identifiers and the Trans, Sync,
 * ReturnSettings and ErrorHandling values are fixed by the constructor and exposed read-only. The
 * component can write the active data, the user result fields, the error fields and ReturnAction.
 * The variable and ODS collections are stored as references, so changes made through them reach
 * the caller's objects.
 */
using System;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class is an encapsolated system which provides run-time access to the iFC instance. 
    /// It also contains readonly copies of the iBOLT BizFlow IDE env & config parameters.
    /// It is passed in each method call.
	/// </summary>
	public class IBFlowContext
	{

		
		
		private double mFlowSequenceID;
		private double mStepSequenceID;
		private double mFlowID;


		private bool mTrans;
		private bool mSynch;

		private string mActiveString;
		private byte[]  mActiveBLOB;

		/// <summary>
		/// The user fields, the error fields and ReturnAction are not constructor parameters. They
		/// start at zero, null or the enum's zero value until a component sets them.
		/// </summary>
		private double mUserCode;
		private string mUserString;
		private byte[]  mUserBLOB;
		private byte[]  mUserXML;
	
		private ErrorHandlingEnum mErrorHandling;
		private ReturnActionEnum mReturnAction;
		private double mErrorCode;
		private string mErrorMessage;
		private bool mReturnSettings;
		
		private IBVariables mFlowVars;
		private IBVariables mGlobalVars;

		private IBODSVariables mLocalODS;
		private IBODSVariables mGlobalODS;

		private IBEnvironment mEnvironment;
		
		/// <summary>
		/// Leaves every field at its default, so Environment and all the collections are null.
		/// </summary>
		public IBFlowContext()
		{
		}

		/// <summary>
		/// Arguments are positional and several share a type (three doubles, three bools), so
		/// swapping them still compiles but stores the wrong values.
		/// </summary>
		public IBFlowContext(double FlowSequenceId,double StepSequenceId, double FlowID, 
			bool Trans, bool Synch, bool ReturnSettings,
			ErrorHandlingEnum ErrorHandling,
			string ActiveString, byte[]  ActiveBLOB, 
			IBVariables FlowVars,IBVariables GlobalVars,
			IBODSVariables LocalODS,IBODSVariables GlobalODS, String[] EnvSrtingArray)
		{
			mFlowSequenceID=FlowSequenceId;
			mStepSequenceID=StepSequenceId;
			mFlowID=FlowID;
			mReturnSettings=ReturnSettings;
			mErrorHandling=ErrorHandling;
			mTrans=Trans;
			mSynch=Synch;
			mActiveString=ActiveString;
			mActiveBLOB=ActiveBLOB;
			mFlowVars=FlowVars;
			mGlobalVars=GlobalVars;
			mLocalODS=LocalODS;
			mGlobalODS=GlobalODS;
			// IBEnvironment reads entries 0 to 5, so the string array needs at least six items or
			// construction throws.
			mEnvironment=new IBEnvironment(EnvSrtingArray);
			
		}

		public double FlowSequenceID
		{
			get {return mFlowSequenceID;}
		}

		public double StepSequenceID
		{
			get {return mStepSequenceID;}
		}

		public double FlowID
		{
			get {return mFlowID;}
		}

		public bool isReturnSettings
		{
			get {return mReturnSettings;}
		}

		public bool Sync
		{
			get {return mSynch;}
		}
		public bool Trans
		{
			get {return mTrans;}
		}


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

		public ErrorHandlingEnum ErrorHandling
		{
			get {return mErrorHandling;}
		}

		public double UserCode
		{
			get	{return mUserCode;}
			set {mUserCode=value;}

		}

		public String UserString
		{
			get	{return mUserString;}
			set {mUserString=value;}

		}

		public byte[]  UserBLOB
		{
			get	{return mUserBLOB;}
			set {mUserBLOB=value;}

		}

		public byte[]  UserXML
		{
			get	{return mUserXML;}
			set {mUserXML=value;}

		}


		public double  ErrorCode
		{
			get {return mErrorCode;}
			set {mErrorCode=value;}

		}

		public String ErrorMessage
		{
			get	{return mErrorMessage;}
			set {mErrorMessage=value;}

		}

		public ReturnActionEnum  ReturnAction
		{
			get {return mReturnAction;}
			set {mReturnAction=value;}

		}

		public IBVariables FlowVars
		{
			get	{return mFlowVars;}
		}

		public IBVariables GlobalVars
		{
			get	{return mGlobalVars;}
		}

		public IBODSVariables LocalODS
		{
			get	{return mLocalODS;}
		}

		public IBODSVariables GlobalODS
		{
			get	{return mGlobalODS;}
		}

		public IBEnvironment Environment
		{
			get {return mEnvironment;}
		}
	}
}
