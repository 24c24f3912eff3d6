using System;

namespace iBOLT.Framework
{
	/// <summary>
	/// Summary description for IBVariable.
	/// </summary>
	public class IBVariable
	{
		/// <summary>
		/// The type is one of "String", "Numeric", "Date", "Time", "BLOB" or "Logical", or null
		/// until set; it decides which single value field is live.
		/// </summary>
		private string	mVarType;
		private string	mValString;
		private double? mValNumeric;
		private DateTime? mValDate;
		private IBTime	mValTime;
		private byte[]	mValBLOB;
		private bool ? mValLogical;
		private	bool	mChanged;

		// constructors - by type
		public IBVariable()
		{
			// An untyped variable has no live field, so HasValue returns false and every ValXXX
			// setter throws.
			mChanged = false;
		}
		public IBVariable(string VarVal)
		{
			mVarType = "String";
			mValString = VarVal;
			mChanged = false;
		}
		public IBVariable(double VarVal)
		{
			mVarType = "Numeric";
			mValNumeric = VarVal;
			mChanged = false;
		}
		public IBVariable(DateTime VarVal)
		{
			mVarType = "Date";
			mValDate = VarVal;
			mChanged = false;
		}
		public IBVariable(IBTime VarVal)
		{
			mVarType = "Time";
			mValTime = VarVal;
			mChanged = false;
		}
		public IBVariable(byte[] VarVal)
		{
			mVarType = "BLOB";
			mValBLOB = VarVal;
			mChanged = false;
		}
		public IBVariable(bool VarVal)
		{
			mVarType = "Logical";
			mValLogical = VarVal;
			mChanged = false;
		}

		/// <summary>
		/// Identify Null variable
		/// </summary>
		/// <returns>True if variable has a value, False otherwise</returns>
		public bool HasValue()
		{
			// Only the field matching the type is checked, so a stale value left in another field
			// never counts.
			switch	(mVarType)
			{
				case "String":
					return (mValString != null);
				case "Numeric":
					return (mValNumeric != null);
				case "Date":
					return (mValDate != null);
				case "Time":
					return (mValTime != null);
				case "BLOB":
					return (mValBLOB != null);
				case "Logical":
					return (mValLogical != null);
				default:
					return false;
			}
		}

		/// <summary>
		/// Set null value on variables
		/// After SetNullType variable is known but its value is null
		/// </summary>
		/// <param name="MagicType">Mapping to type codes on C/S RPC framework</param>
		public void setNullType(string MagicType)
		{
			// An unknown code leaves both type and value untouched, with no exception; mChanged is
			// not set either.
			switch	(MagicType)
			{
				case "A":
					mVarType = "String";
					mValString = null;
					break;
				case "N":
					mVarType = "Numeric";
					mValNumeric = null;
					break;
				case "D":
					mVarType = "Date";
					mValDate = null;
					break;
				case "T":
					mVarType = "Time";
					mValTime = null;
					break;
				case "B":
					mVarType = "BLOB";
					mValBLOB = null;
					break;
				case "L":
					mVarType = "Logical";
					mValLogical = null;
					break;
			}
		}

		/// <summary>
		/// Get the underlying variable type
		/// </summary>
		/// <returns>IBOLT variable type name</returns>
		public string	GetType()
		{
			return	mVarType;
		}

		/// <summary>
		/// convert variable value (any type) to string
		/// </summary>
		/// <returns>string representation of the variable value</returns>
		public string	ToString()
		{
			// For an untyped variable none of the cases match and this empty string is returned.
			string valString = "";

			switch	(mVarType)
			{
				case "String":
					valString = mValString;
					break;
				case "Numeric":
					// A null numeric, date or time yields null rather than an empty string.
					valString = mValNumeric?.ToString();
					break;
				case "Date":
					valString = mValDate?.ToString();
					break;
				case "Time":
					valString = mValTime?.GetTimeString();
					break;
				case "BLOB":
					IBCommon	ibo = new IBCommon();
					valString = ibo.BLOBToString(mValBLOB);
					ibo = null;
					break;
				case "Logical":
					// A null logical value yields null, like the other null types.
					valString = mValLogical.HasValue ? (mValLogical.Value ? "1" : "0") : null;
					break;
			}

			return	valString;
		}

		/// <summary>
		/// value of string variable
		/// </summary>
		/// <exception cref="IBException">Throws exception if this is not a string variable</exception>
		public string	ValString
		{
			// Getters never check the type, so reading the wrong ValXXX returns that field's
			// default or null.
			get
			{
				return	mValString;
			}

			set
			{
				// Setting marks the variable changed even when the new value equals the old one;
				// nothing ever clears the flag.
				if	(GetType() == "String")
				{
					mValString = value;
					mChanged = true;
				}
				else
					throw new IBException("The variable is not of string type.");
			}
		}

		/// <summary>
		/// value of numeric variable
		/// </summary>
		/// <exception cref="IBException">Throws exception if this is not a numeric variable</exception>
		public double	ValNumeric
		{
			get
			{
				// Reading a null numeric throws here; check HasValue first. The same holds for
				// ValDate and ValLogical, while string, time and BLOB getters return null.
				return	(double) mValNumeric;
			}

			set
			{
				if	(GetType() == "Numeric")
				{
					mValNumeric = value;
					mChanged = true;
				}
				else
					throw new IBException("The variable is not of numeric type.");
			}
		}

		/// <summary>
		/// value of date variable
		/// </summary>
		/// <exception cref="IBException">Throws exception if this is not a date variable</exception>
		public DateTime	ValDate
		{
			get
			{
				return	(DateTime) mValDate;
			}

			set
			{
				if	(GetType() == "Date")
				{
					mValDate = value;
					mChanged = true;
				}
				else
					throw new IBException("The variable is not of date type.");
			}
		}

		/// <summary>
		/// value of time variable
		/// </summary>
		/// <exception cref="IBException">Throws exception if this is not a time variable</exception>
		public IBTime	ValTime
		{
			get
			{
				return	mValTime;
			}

			set
			{
				if	(GetType() == "Time")
				{
					mValTime = value;
					mChanged = true;
				}
				else
					throw new IBException("The variable is not of time type.");
			}
		}

		/// <summary>
		/// value of BLOB variable
		/// </summary>
		/// <exception cref="IBException">Throws exception if this is not a BLOB variable</exception>
		public byte[]	ValBLOB
		{
			get
			{
				return	mValBLOB;
			}

			set
			{
				if	(GetType() == "BLOB")
				{
					mValBLOB = value;
					mChanged = true;
				}
				else
					throw new IBException("The variable is not of BLOB type.");
			}
		}

		/// <summary>
		/// value of logical variable
		/// </summary>
		/// <exception cref="IBException">Throws exception if this is not a logical variable</exception>
		public bool ValLogical
		{
			get
			{
				return	(bool) mValLogical;
			}

			set
			{
				if	(GetType() == "Logical")
				{
					mValLogical = value;
					mChanged = true;
				}
				else
					throw new IBException("The variable is not of logical type.");
			}
		}

		/// <summary>
		/// Indication for variable value change
		/// </summary>
		/// <value>true - if variable value was set through one of the ValXXX setters</value>
		public bool	isChanged
		{
			get
			{
				// Constructors and setNullType leave this false, so only ValXXX writes make it
				// true.
				return mChanged;
			}
		}
	}
}
