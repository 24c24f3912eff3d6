using System;

namespace iBOLT.Framework
{
	/// <summary> 
	/// This class implements an encapsolated system to provide iFC-s run-time access to important
	/// environtment data such as path.    
	/// </summary>
	public class IBEnvironment
	{
		//The readonly modifier make each of the environment value as constant for the use of the iFC-s.
		
		public readonly String iBOLTFolder;
		public readonly String CurrentProjectFileName;
		public readonly String CurrentProjectFolder;
		public readonly String IFCLibFolder;
		public readonly String ProjectsFolder;
		public readonly String date_format;

		/// <summary>
		/// Values must hold at least six entries in this fixed order; fewer throw
		/// IndexOutOfRangeException and extra ones are ignored.
		/// </summary>
		public IBEnvironment(String[] Values)
		{
			iBOLTFolder=Values[0];
			CurrentProjectFileName=Values[1];
			CurrentProjectFolder=Values[2];
			IFCLibFolder=Values[3];
			ProjectsFolder=Values[4];
			date_format =Values[5];
		}
	}
}
