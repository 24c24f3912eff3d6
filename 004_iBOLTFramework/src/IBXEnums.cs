/*
 * Four byte-backed enums, each member given an explicit value counting up from zero.
 */
namespace iBOLT.Framework
{
	public enum ErrorHandlingEnum : byte
	{
		Continue = 0,
		Error = 1,
	}

	public enum LogicEnum : byte
	{
		No = 0,
		Yes = 1,
	}

	/// <summary>
	/// ReturnActionEnum.Continue also has value zero, but it is a separate type from
	/// ErrorHandlingEnum.Continue.
	/// </summary>
	public enum ReturnActionEnum :  byte
	{
		Continue = 0,
		Skip = 1,
		Abort = 2,
	}

	public enum SyncEnum : byte
	{
		Parallel = 0,
		Linear = 1,
		Both = 2,
	}
}
