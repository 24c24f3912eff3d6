/*
 * Maps ODS names to IBODS tables, giving two-level access from name to ODS, then from index to
 * IBODSVariable. ODS tables are registered only through the protected AddODSVariables, which
 * refuses duplicate names. Each typed getter and setter first checks the name, then the index via
 * isExist(Name, Index), and throws IBException with a message saying which of the two was missing.
 * Values are read or written on the IBODSVariable itself, so setters mark it changed.
 */
using System;
using System.Collections;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class implements an encapsolated referential access hashtable system to the list of runtime ODS variables.
	/// </summary>
	public class IBODSVariables
	{
		/// <summary>
		/// Keys are ODS name strings compared case-sensitively by Hashtable's default equality, and
		/// the values are IBODS instances.
		/// </summary>
		private Hashtable ODSsHT;

		public IBODSVariables()
		{
			ODSsHT=new Hashtable();
		
		}

		/// <summary>
		/// A missing name throws IBException, while a null name makes Hashtable.ContainsKey throw
		/// ArgumentNullException instead.
		/// </summary>
		public IBODS this[String Name] 
		{
			get 
			{
				if (isExist(Name)) return (IBODS)ODSsHT[Name];
				throw new IBException("Could not find ODS variable '"+Name+"'.");
			}

		}

		public IDictionaryEnumerator GetEnumerator()
		{
			return ODSsHT.GetEnumerator();
		}

		public bool isEmpty()
		{
			if (ODSsHT.Count==0) return true;
			return false;
		}

		public int Count()
		{
			return ODSsHT.Count;
		}

		public bool isExist(string Name)
		{
			return ODSsHT.ContainsKey(Name);
		}

		/// <summary>
		/// Returns false instead of throwing when either the name or the index is absent, which
		/// lets the accessors below pick the right error.
		/// </summary>
		public bool isExist(string Name,int Index)
		{
			if (isExist(Name))			return this[Name].isExist(Index);
			return false;
		}

		public System.Collections.ICollection Names()
		{
			return ODSsHT.Keys;
		}

		/// <summary>
		/// Messages here quote the Name used as the key, which can differ from the IBODS's own
		/// ODSName. IBODS's own accessors quote its ODSName instead.
		/// </summary>
		public String GetString(String Name, int Index)
		{
			if (isExist(Name)) 
			{
				// Reading a value does not change the entry's isChanged flag; only the setters do.
				if (isExist(Name,Index)) return this[Name][Index].ValString;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public double GetNumeric(String Name, int Index)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) return this[Name][Index].ValNumeric;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public DateTime GetDate(String Name, int Index)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) return this[Name][Index].ValDate;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public IBTime GetTime(String Name, int Index)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) return this[Name][Index].ValTime;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public String GetTimeString(String Name, int Index)
		{
			if (isExist(Name)) 
			{
				// Returns the same text as IBTime.GetTimeString, with two digits per part
				// separated by colons.
				if (isExist(Name,Index)) return this[Name][Index].ValTime.GetTimeString();
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public byte[] GetBLOB(String Name, int Index)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) return this[Name][Index].ValBLOB;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public Boolean GetLogical(String Name, int Index)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) return this[Name][Index].ValLogical;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			throw new IBException("Could not find ODS variable '"+Name+"'.");
		}
		
		/// <summary>
		/// Setters assign through the IBODSVariable property, so the entry is marked changed even
		/// when the new value equals the old one.
		/// </summary>
		public void SetString(String Name, int Index, String VarVal)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) this[Name][Index].ValString=VarVal;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			else throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public void SetNumeric(String Name, int Index, double VarVal)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) this[Name][Index].ValNumeric=VarVal;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			else throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public void SetDate(String Name, int Index, DateTime VarVal)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) this[Name][Index].ValDate=VarVal;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			else throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public void SetTime(String Name, int Index, IBTime VarVal)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) this[Name][Index].ValTime=VarVal;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			else throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		/// <summary>
		/// Builds a new IBTime rather than updating the existing one, so other holders of the old
		/// IBTime keep its value. Out-of-range parts become 0.
		/// </summary>
		public void SetTime(String Name, int Index, byte ValHours, byte ValMinutes, byte ValSeconds)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) this[Name][Index].ValTime=new IBTime(ValHours,ValMinutes,ValSeconds);
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			else throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public void SetBLOB(String Name, int Index, byte[] VarVal)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) this[Name][Index].ValBLOB=VarVal;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			else throw new IBException("Could not find ODS variable '"+Name+"'.");
		}

		public void SetLogical(String Name, int Index, bool VarVal)
		{
			if (isExist(Name)) 
			{
				if (isExist(Name,Index)) this[Name][Index].ValLogical=VarVal;
				else throw new IBException("Could not find index '"+Index+"' of the ODS variable '"+Name+"'.");
			}
			else throw new IBException("Could not find ODS variable '"+Name+"'.");
		}
		
		
		/// <summary>
		/// Stores the given IBODS object itself under Name, so later writes through this collection
		/// change that same object.
		/// </summary>
		protected void AddODSVariables(String Name, IBODS ODS)
		{
			
			// A duplicate name throws IBException rather than replacing the existing ODS, and a
			// null Name makes ContainsKey throw ArgumentNullException.
			if (!ODSsHT.ContainsKey(Name))
			{
				ODSsHT.Add(Name,ODS);
			}
			else
			{
				throw new IBException("ODS '"+Name+"' already exist.");
			}

		}



	}
}
