namespace TheGate
{
	// The battle's own seeded generator (xorshift32): the same seed gives the same numbers on every run and machine.
	public class Random
	{
		private uint state;

		public Random() : this(10000)
		{
		}

		public Random(int seed)
		{
			// Only the seed 0x9E3779B9 itself gives zero here. xorshift never leaves a zero state,
			// so it is replaced.
			state = (uint)seed ^ 0x9E3779B9u;
			if (state == 0)
			{
				state = 0x9E3779B9u;
			}
		}

		private uint Next()
		{
			state ^= state << 13;
			state ^= state >> 17;
			state ^= state << 5;
			return state;
		}

		// [0, 1)
		public float value()
		{
			// The top 24 bits over 2^24 fit a float exactly, so the result never reaches 1.
			return (Next() >> 8) * (1.0f / 16777216.0f);
		}

		// [min, max)
		public float Range(float min, float max)
		{
			return min + (max - min) * value();
		}

		// [min, max), as UnityEngine.Random.Range(int, int)
		public int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			// A span that does not fit in int wraps on the cast to uint.
			return min + (int)(Next() % (uint)(max - min));
		}
	}
}
