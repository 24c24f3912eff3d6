/*
 * Holds one ODS as a table of IBODSVariable entries keyed by a positive integer index. Entries are
 * registered only through the protected AddODSVariable. Every typed getter and setter checks the
 * index and then goes through the indexer, throwing IBException with the index and ODS name when
 * the index is missing. Setters write through IBODSVariable's properties, which mark the entry as
 * changed.
 */
using System;
using System.Collections;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class implements an encapsolated hashtable with a referential access system for the single Index within the ODS
	/// </summary>
	public class IBODS
	{
		/// <summary>
		/// Keys are boxed ints, and Hashtable matches them by value, so any int equal to the stored
		/// index finds the entry.
		/// </summary>
		private Hashtable HT;
		private string mODSName;

		/// <summary>
		/// With this constructor the name stays null until AddODSVariable sets it, so earlier error
		/// messages show an empty name.
		/// </summary>
		public IBODS()
		{
			HT=new Hashtable();
		
		}

		protected IBODS(String ODSName)
		{
			mODSName=ODSName;
			HT=new Hashtable();
		}

		/// <summary>
		/// This indexer is the single lookup point. The Get and Set methods check isExist first and
		/// then call it, so a missing index always ends in IBException.
		/// </summary>
		public IBODSVariable this[int Index] 
		{
			get 
			{
				if (isExist(Index)) return (IBODSVariable)HT[Index];
				throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
			}

		}

		public String ODSName
		{
			get	{return mODSName;}
		}

		/// <summary>
		/// Each entry has a boxed int key and an IBODSVariable value, and Hashtable enumeration
		/// order is unspecified.
		/// </summary>
		public IDictionaryEnumerator GetEnumerator()
		{
			return HT.GetEnumerator();
		}

		public bool isEmpty()
		{
			if (HT.Count==0) return true;
			return false;
		}

		public int Count()
		{
			return HT.Count;
		}

		public bool isExist(int Index)
		{
			return HT.ContainsKey(Index);
		}

		public String GetString(int Index)
		{
			if (isExist(Index)) 
			{
				return this[Index].ValString;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
			
		}

		public double GetNumeric(int Index)
		{
			if (isExist(Index)) 
			{
				return this[Index].ValNumeric;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
			
		}

		public DateTime GetDate(int Index)
		{
			if (isExist(Index)) 
			{
				return this[Index].ValDate;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
			
		}

		public IBTime GetTime(int Index)
		{
			if (isExist(Index)) 
			{
				return this[Index].ValTime;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
		}

		public String GetTimeString(int Index)
		{
			if (isExist(Index)) 
			{
				return this[Index].ValTime.GetTimeString();
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
		}

		public byte[] GetBLOB(int Index)
		{
			if (isExist(Index)) 
			{
				return this[Index].ValBLOB;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
		}

		public Boolean GetLogical(int Index)
		{
			if (isExist(Index)) 
			{
				return this[Index].ValLogical;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
		}

		public void SetString(int Index, String VarVal)
		{
			if (isExist(Index)) 
			{
				this[Index].ValString=VarVal;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
			
		}

		public void SetNumeric(int Index, double VarVal)
		{
			if (isExist(Index)) 
			{
				this[Index].ValNumeric=VarVal;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
			
		}

		public void SetDate(int Index, DateTime VarVal)
		{
			if (isExist(Index)) 
			{
				this[Index].ValDate=VarVal;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
			
		}

		public void SetTime(int Index, IBTime VarVal)
		{
			if (isExist(Index)) 
			{
				this[Index].ValTime=VarVal;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
		}

		/// <summary>
		/// The bytes pass through IBTime, which replaces any out-of-range part with 0. For example,
		/// (25, 10, 5) is stored as 00:10:05.
		/// </summary>
		public void SetTime(int Index, byte ValHours, byte ValMinutes, byte ValSeconds)
		{
			if (isExist(Index)) 
			{
				this[Index].ValTime=new IBTime(ValHours,ValMinutes,ValSeconds);
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
		}

		public void SetBLOB(int Index, byte[] VarVal)
		{
			if (isExist(Index)) 
			{
				this[Index].ValBLOB=VarVal;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
		}

		public void SetLogical(int Index, bool VarVal)
		{
			if (isExist(Index)) 
			{
				this[Index].ValLogical=VarVal;
			}
			else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+mODSName+"'.");
		}
		

		/// <summary>
		/// Every successful add overwrites the ODS name with Name, so the last entry added decides
		/// it.
		/// </summary>
		protected void AddODSVariable(String Name, int Index, IBODSVariable ODSVariable)
		{
			// Index 0 and negative values are rejected, so -1 throws. Convert.ToInt32 on an int
			// returns it unchanged.
			if (Convert.ToInt32(Index)>0)
			{
				// A duplicate index throws instead of replacing the existing entry, and in that
				// case the name is left as it was.
				if (!HT.ContainsKey(Index))
				{
					mODSName=Name;
					HT.Add(Index,ODSVariable);
				}
				else
				{
					throw new IBException("Index '"+Index+"' already exist.");
				}
			}
			else
			{
				throw new IBException ("Index must be greater then 0 (AddODSIndex)");
			}

		}



	}
}
