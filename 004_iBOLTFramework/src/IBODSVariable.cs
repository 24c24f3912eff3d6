using System;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class defines all the properties of an ODS variable. It contains the value in
	/// a number of native types. Setting a value marks the ODS variable as changed.
	/// </summary>
	public class IBODSVariable
	{
		private String	mODSName;
		private int	mODSIndex;
	
		private string 	mValString;
		private double 	mValNumeric;
		private DateTime mValDate;
		private IBTime	mValTime;
		private byte[] 	mValBLOB;
		private bool 	mValLogical;

		/// <summary>
		/// Set by every value setter and cleared only by SetInternalValues.
		/// </summary>
		private bool 	mChanged;

		/// <summary>
		/// All values start at type defaults, with ValTime and ValBLOB null.
		/// </summary>
		public IBODSVariable()
		{
			mChanged=false;
		}

		public bool isChanged
		{
			get {return mChanged;}
		}

		public String Name
		{
			get {return mODSName;}
		}

		public int Index
		{
			get {return mODSIndex;}
		}

		/// <summary>
		/// Every setter marks the variable changed even when the new value equals the old one.
		/// </summary>
		public String ValString
		{
			get {return mValString;}
			set {mValString=value; mChanged=true;}
		}

		public double	ValNumeric
		{
			get {return mValNumeric;}
			set {mValNumeric=value; mChanged=true;}
		}

		public DateTime	ValDate
		{
			get {return mValDate;}
			set {mValDate=value; mChanged=true;}
		}

		public IBTime	ValTime
		{
			get {return mValTime;}
			set {mValTime=value; mChanged=true;}
		}

		public byte[]	ValBLOB
		{
			get {return mValBLOB;}
			set {mValBLOB=value; mChanged=true;}
		}

		public bool	ValLogical
		{
			get {return mValLogical;}
			set {mValLogical=value; mChanged=true;}
		}

		/// <summary>
		/// Assigns identity and clears the changed flag, so call it before values count as
		/// unmodified.
		/// </summary>
		protected void SetInternalValues(String ODSName,int ODSIndex)
		{
			mODSName=ODSName;
			mODSIndex=ODSIndex;
			mChanged=false;
		}

	

	}
}
