using System.Collections;
using System;

namespace iBOLT.Framework
{
	/// <summary>
	/// Summary description for IBVariables.
	/// </summary>
	public class IBVariables
	{
		/// <summary>
		/// Keys are variable names, values are IBVariable; Hashtable keys are case-sensitive and
		/// unordered.
		/// </summary>
		private Hashtable HT;

		// Constructor
		public IBVariables()
		{
			HT = new Hashtable();
		}

		// return Var instance for VarName
		public IBVariable this[string VarName]
		{
			get
			{
				// Unlike GetVar, a missing name throws here.
				if(HT.ContainsKey(VarName))
					return (IBVariable)HT[VarName];
				else
					throw new IBException("Variable '" + VarName + "' was not found.");
			}
		}

		// return an enumerator on all variables: iterate on all variables
		public IDictionaryEnumerator GetEnumerator()
		{
			// Entries come back in no fixed order; Key is the name and Value the IBVariable.
			return HT.GetEnumerator();
		}

		// return true if there are no variables
		public bool isEmpty()
		{
			if(HT.Count == 0)
				return true;
			return false;
		}

		// return the number of variables defined
		public int Count()
		{
			return HT.Count;
		}

		// return Var instance for VarName _without_ exception in case of Var not exist
		public IBVariable GetVar(string VarName)
		{
			// Returns null for a missing name; a null VarName makes Hashtable throw.
			return (IBVariable)HT[VarName];
		}

		// check if variable exist (and not raise exception if not)
		public bool isExist(string VarName)
		{
			return HT.ContainsKey(VarName);
		}

		// return a collection of variable names
		public ICollection Names()
		{
			// This is a live view of the table's keys, not a copy, so adding variables while
			// enumerating it fails.
			return HT.Keys;
		}

		// return a string value of VarName
		public string GetString(string VarName)
		{
			if(isExist(VarName))
			{
				// The type check runs before the read so a mismatch gives a named error instead of
				// a cast failure or a wrong field's value.
				if(this[VarName].GetType() == "String")
					return this[VarName].ValString;
				throw new IBException("Variable '" + VarName + "' is not of string type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// return a numeric value of VarName
		public double GetNumeric(string VarName)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "Numeric")
					return this[VarName].ValNumeric;
				throw new IBException("Variable '" + VarName + "' is not of numeric type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// return a date value of VarName
		public DateTime GetDate(string VarName)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "Date")
					return this[VarName].ValDate;
				throw new IBException("Variable '" + VarName + "' is not of date type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// return a time value of VarName
		public IBTime	GetTime(string VarName)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "Time")
					return this[VarName].ValTime;
				throw new IBException("Variable '" + VarName + "' is not of time type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// return a string containing a time value of VarName
		public string GetTimeString(string VarName)
		{
			if(isExist(VarName))
			{
				// A time variable whose value is null passes the type check and then fails on the
				// null call.
				if(this[VarName].GetType() == "Time")
					return this[VarName].ValTime.GetTimeString();
				throw new IBException("Variable '" + VarName + "' is not of time type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// return a byte[] value of VarName
		public byte[] GetBLOB(string VarName)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "BLOB")
					return this[VarName].ValBLOB;
				throw new IBException("Variable '" + VarName + "' is not of BLOB type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// return a logical (bool) value of VarName
		public bool GetLogical(string VarName)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "Logical")
					return this[VarName].ValLogical;
				throw new IBException("Variable '" + VarName + "' is not a logical type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// set a string value of VarName
		public void SetString(string VarName, string VarVal)
		{
			if(isExist(VarName))
			{
				// The type is checked here and again in the setter; this check only adds the
				// variable name to the message.
				if(this[VarName].GetType() == "String" )
					this[VarName].ValString = VarVal;
				else
					throw new IBException("Variable '" + VarName + "' is not of string type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// set a numeric value of VarName
		public void SetNumeric(string VarName, double VarVal)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "Numeric")
					this[VarName].ValNumeric = VarVal;
				else
					throw new IBException("Variable '" + VarName + "' is not of nuemric type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// set a date value of VarName
		public void SetDate(string VarName, DateTime VarVal)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "Date")
					this[VarName].ValDate = VarVal;
				else
					throw new IBException("Variable '" + VarName + "' is not of date type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// set a time value of VarName
		public void SetTime(string VarName, IBTime VarVal)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "Time")
					this[VarName].ValTime = VarVal;
				else
					throw new IBException("Variable '" + VarName + "' is not of time type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// set a time value of VarName
		public void SetTimeVals(string VarName, byte Hours, byte Minutes, byte Seconds)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "Time")
				{
					// A new IBTime is always built from the three bytes, so later writes through a
					// previously held IBTime do not affect the variable.
					this[VarName].ValTime = new IBTime( Hours, Minutes, Seconds);
				}
				else
					throw new IBException("Variable '" + VarName + "' is not of time type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// set a byte[] value of VarName
		public void SetBLOB(string VarName, byte[] VarVal)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "BLOB")
					this[VarName].ValBLOB = VarVal;
				else
					throw new IBException("Variable '" + VarName + "' is not of BLOB type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// set a logical (bool) value of VarName
		public void SetLogical(string VarName, bool VarVal)
		{
			if(isExist(VarName))
			{
				if(this[VarName].GetType() == "Logical")
					this[VarName].ValLogical = VarVal;
				else
					throw new IBException("Variable '" + VarName + "' is not of logical type.");
			}
			else
				throw new IBException("Variable '" + VarName + "' not found.");
		}

		// Add a new instance of variable to list
		// only use if you really know what you are doing ;-)
		protected	void AddVar(string VarName, IBVariable Var)
		{
			// Null and empty names are refused, since Hashtable rejects a null key and an empty
			// key could not be told apart from a missing one.
			if(VarName != null && VarName != "")
			{
				// A duplicate name throws instead of replacing the existing variable.
				if(!isExist(VarName))
					HT.Add(VarName,Var);
				else
					throw new IBException("Variable '" + VarName + "' already exist.");
			}
			else
				throw new IBException("The variable key name is empty");
		}

	}
}
