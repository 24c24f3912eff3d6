using System;
using System.Collections;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class implements an encapsolated referential access hashtable system to the list of config variables.
	/// It is used in the IBComponentConfig object.
	/// </summary>
	public class IBConfigVariables
	{
		private Hashtable HT;//This hashtable contains all config variables

		public IBConfigVariables()
		{
			HT=new Hashtable();
		}


		/// <summary>
		/// Unlike GetVar, the indexer throws IBException for an unknown name instead of returning
		/// null.
		/// </summary>
		public IBConfigVariable this[string VarName] 
		{
			get 
			{
				if (HT.ContainsKey(VarName)) return (IBConfigVariable)HT[VarName];
				throw new IBException("Variable '"+VarName+"' was not found.");
			}

		}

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

		/// <summary>
		/// Returns null for an unknown name.
		/// </summary>
		public IBConfigVariable GetVar(String VarName)
		{
			return (IBConfigVariable)HT[VarName];
		}

		public bool isExist(string VarName)
		{
			return HT.ContainsKey(VarName);
		}

		/// <summary>
		/// The returned collection is live over the hashtable and reflects later additions.
		/// </summary>
		public System.Collections.ICollection Names()
		{
			return HT.Keys;
		}

		/// <summary>
		/// Names must be non-null, non-empty and unique; duplicates throw instead of replacing.
		/// </summary>
		protected void AddVar(string VarName, string VarType)
		{
			if ((VarName!=null)&&(VarName!=""))
			{
				if (!isExist(VarName))
				{
					IBConfigVariable newVar=new IBConfigVariable(VarName,VarType);
					HT.Add(VarName,newVar);
					newVar=null;
				}
				else
				{
					throw new IBException("Variable '"+VarName+"' already exist.");
				}
			}
			else
			{
				throw new IBException ("The variable key name is empty");
			}

		}




	}
}
