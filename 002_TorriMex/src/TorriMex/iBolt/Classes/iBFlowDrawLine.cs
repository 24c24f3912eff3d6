/*
 * Carries a level ID fixed at construction, together with left and right float positions that
 * callers may change freely.
 */
namespace TorriMex.iBolt.Classes
{
	public class iBFlowDrawLine
	{
		private int FLevel;
		private float FLineRight;
		private float FLineLeft;
		
		public float LineLeft
		{
			get{ return FLineLeft;}
			set {FLineLeft = value;}
		}
		
		public float LineRight
		{
			get{ return FLineRight;}
			set {FLineRight = value;}
		}
		
		public int LevelID
		{
			get { return FLevel;}
		}
		
		public iBFlowDrawLine(int _LevelID)
		{
			FLevel = _LevelID;
		}
	}
}
