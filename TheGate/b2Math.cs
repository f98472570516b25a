using System;
namespace TheGate
{
	/// <summary>
	/// A 2D column vector.
	/// </summary>
	public struct b2Vec2
	{
		public const float b2_pi = 3.1415927f;
		
		public const float kEpsilon = 0.00001f;//保证尽可能小比较的a小于b，否则可能会出现相同的状况

		public float x, y;

		public b2Vec2(float x_, float y_)
		{
			x = Utility.Round(x_);
			y = Utility.Round(y_);
		}			

		/// <summary>
		/// A static field, not a constant, so writing to it changes what every later reader sees.
		/// </summary>
		public static b2Vec2 zero = new b2Vec2(0, 0);

		/// Set this vector to all zeros.
		public void SetZero()
		{
			x = 0.0f; y = 0.0f;
		}

		/// Set this vector to some specified coordinates.
		public void Set(float x_, float y_)
		{
			x = Utility.Round(x_); y = Utility.Round(y_);
		}

		/// Get the length of this vector (the norm).
		public float Length()
		{
			return Utility.Round((float)System.Math.Sqrt(x * x + y * y));
		}

		/// Get the length squared. For performance, use this instead of
		/// b2Vec2::Length (if possible).
		public float LengthSquared()
		{
			return Utility.Round(x * x + y * y);
		}

		/// Convert this vector into a unit vector. Returns the length.
		public float Normalize()
		{
			float length = Length();
			// Below kEpsilon the vector is left as is and 0 is returned, so callers cannot assume
			// a unit vector afterwards.
			if (length < kEpsilon)
			{
				return 0.0f;
			}
			x /= length;
			y /= length;

			return Utility.Round(length);
		}

		/// Get the skew vector such that dot(skew_vec, other) == cross(vec, other)
		public b2Vec2 Skew()
		{
			// Rotates 90° counter-clockwise: (1,0) becomes (0,1).
			return new b2Vec2(-y, x);
		}
		
		public override string ToString()
		{
			return "(" + x + "," + y + ")";
		}

		public static b2Vec2 operator - (b2Vec2 a)
		{
			// a is a struct copy, so the caller's vector is not modified.
			a.Set(-a.x, -a.y);
			return a;
		}
		
		public static b2Vec2 operator + (b2Vec2 a, b2Vec2 b)
		{
			return new b2Vec2(a.x + b.x, a.y + b.y);
		}
		
		public static b2Vec2 operator - (b2Vec2 a, b2Vec2 b)
		{
			return new b2Vec2(a.x - b.x, a.y - b.y);
		}
		
		public static b2Vec2 operator * (b2Vec2 a, float b)
		{
			return new b2Vec2(a.x * b, a.y * b);
		}
		
		public static b2Vec2 operator * (float b, b2Vec2 a)
		{
			return new b2Vec2(a.x * b, a.y * b);
		}
	};

}
