/*
 * Application exception for framework errors that also records the machine name and the local
 * time.
 */
using System;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class represents an iBOLT exception. 
	/// </summary>
	public class IBException : ApplicationException
	{
		/// <summary>
		/// Both values are captured when the exception object is created, not when it is thrown,
		/// and callers may overwrite them.
		/// </summary>
		private string mMachineName=Environment.MachineName;
		private DateTime mExceptionTime=DateTime.Now;

		internal IBException(string message)
			: base(message)
		{
		}

		public string MachineName
		{
			get {return mMachineName;}
			set {mMachineName=value;}
		}
		public DateTime ExceptionTime
		{
			get {return mExceptionTime;}
			set {mExceptionTime=value;}
		}
	}
}
