/*
 * Stores a time of day as hour, minute and second bytes, replacing invalid parts with zero and
 * formatting the result as two-digit colon-separated text.
 */
using System;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class implements an ODS time value
	/// </summary>
	public class IBTime
	{
		private byte mHours;
		private byte mMinutes;
		private byte mSeconds;

		public IBTime(byte Hours, byte Minutes, byte Seconds)
		{
			UpdateTime(Hours,Minutes,Seconds);
		}

		public IBTime(IBTime Time)
		{
			UpdateTime(Time.Hours,Time.Minutes,Time.Seconds);
		}

		public void UpdateTime(byte Hours, byte Minutes, byte Seconds)
		{
			// A byte is never negative, so only the upper bound matters. Each part out of range
			// becomes 0 on its own, so (24, 75, 30) gives 00:00:30.
			mHours=Hours>=0&&Hours<24?Hours:(byte)0;
			mMinutes=Minutes>=0&&Minutes<60?Minutes:(byte)0;
			mSeconds=Seconds>=0&&Seconds<60?Seconds:(byte)0;
		}

		public string GetTimeString()
		{
			// D2 pads each part to two digits, so 7, 5, 3 gives 07:05:03.
			return String.Format("{0:D2}:{1:D2}:{2:D2}",Hours,Minutes,Seconds);
		}

		public override string ToString()
		{
			return GetTimeString();
		}
		
		public byte Hours
		{
			get {return mHours;}
		}
		public byte Minutes
		{
			get {return mMinutes;}
		}
		public byte Seconds
		{
			get {return mSeconds;}
		}

	}
}
