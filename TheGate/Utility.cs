/*
 * Round returns its input unchanged. b2Timer gives local clock milliseconds, ticks divided by
 * 10000.
 */
namespace TheGate
{
	public class Utility
	{
		public const int kDecimals = 4;
		public static float Round(float x)
		{
			return x;
		}
	}

	public class b2Timer
	{
		public b2Timer() { }
		public void Reset() { }
		public long GetMilliseconds()
		{
			return System.DateTime.Now.Ticks / 10000;
		}
	}
}
