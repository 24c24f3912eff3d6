using System;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class defines all the properties of a static config variable.  
	/// Static config variables are visble and used only in the IBComponentConfig object.
	/// </summary>
	public class IBConfigVariable
	{

		private String mVarName;
		private String mVarType;

		public IBConfigVariable()
		{
		}

		internal protected IBConfigVariable(String Name,String Type)
		{
			 mVarName=Name;
			 mVarType=Type;

		}
		
		/// <summary>
		/// This hides object.GetType with a string result, so calls typed as IBConfigVariable
		/// return the variable type name, not the runtime Type.
		/// </summary>
		public String GetType()
		{
			return mVarType;
		}

		/// <summary>
		/// Hides object.ToString rather than overriding it; a call through an object reference
		/// still gets the default text.
		/// </summary>
		public String ToString()
		{
			return mVarName;
		}

		public String Name
		{
			get	{return mVarName;}
			
		}

		public String Type
		{
			get	{return mVarType;}
			
		}

		

	}
}
