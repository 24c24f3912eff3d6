/*
 * Converts strings to and from bytes with ASCII encoding, and copies marshalable objects to and
 * from their unmanaged byte layout through a temporary block of unmanaged memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class is a common library for general conversions which are needed for iBOLT
	/// </summary>
	public class IBCommon
	{
		public IBCommon()
		{
		}
		
		/// <summary>
		/// ASCII decoding turns any byte above 127 into '?', and StringToBLOB turns any non-ASCII
		/// character into '?', so a round trip keeps only 7-bit text.
		/// </summary>
		public string BLOBToString(byte[] BLOB)
		{
			System.Text.ASCIIEncoding encoding=new System.Text.ASCIIEncoding();

			return encoding.GetString(BLOB);
		}

		public byte[] StringToBLOB(string str)
		{
			System.Text.ASCIIEncoding encoding=new System.Text.ASCIIEncoding();

			return encoding.GetBytes(str);
		}

		internal byte[] ObjectToBLOB(Object AnyObject)
		{
			int objsize=Marshal.SizeOf(AnyObject);

			IntPtr ptr=Marshal.AllocHGlobal(objsize);

			Marshal.StructureToPtr(AnyObject,ptr,false);

			byte[] RetBLOB=new byte[objsize];

			Marshal.Copy(ptr,RetBLOB,0,objsize);

			Marshal.FreeHGlobal(ptr);

			return RetBLOB;
		}

		internal Object BLOBToObject(byte[] BLOB, Type AnyType)
		{
			int objsize=Marshal.SizeOf(AnyType);

			// A BLOB shorter than the marshaled size of the type yields null, and any extra
			// trailing bytes are ignored.
			if (objsize > BLOB.Length) return null;

			IntPtr ptr=Marshal.AllocHGlobal(objsize);

			Marshal.Copy(BLOB,0,ptr,objsize);

			Object RetObject=Marshal.PtrToStructure(ptr,AnyType);

			Marshal.FreeHGlobal(ptr);

			return RetObject;
		}

	}
}
