// Stands in for the physics library's 2D vector (XNA-style Vector2, renamed FVector2 by the library).
using System;

namespace Microsoft.Xna.Framework
{
	public struct FVector2 : IEquatable<FVector2>
	{
		public float X;
		public float Y;

		public static readonly FVector2 Zero = new FVector2(0f, 0f);

		public FVector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float Length()
		{
			return (float)Math.Sqrt(X * X + Y * Y);
		}

		public float LengthSquared()
		{
			return X * X + Y * Y;
		}

		// Makes this vector unit length; a zero vector stays zero.
		public void Normalize()
		{
			float len = Length();
			// The library's vector divides by the length without this check, so its zero vector
			// turns into NaN components.
			if (len > 0f)
			{
				X /= len;
				Y /= len;
			}
		}

		public static float Dot(FVector2 a, FVector2 b)
		{
			return a.X * b.X + a.Y * b.Y;
		}

		public static FVector2 operator +(FVector2 a, FVector2 b)
		{
			return new FVector2(a.X + b.X, a.Y + b.Y);
		}

		public static FVector2 operator -(FVector2 a, FVector2 b)
		{
			return new FVector2(a.X - b.X, a.Y - b.Y);
		}

		public static FVector2 operator -(FVector2 a)
		{
			return new FVector2(-a.X, -a.Y);
		}

		public static FVector2 operator *(FVector2 a, float s)
		{
			return new FVector2(a.X * s, a.Y * s);
		}

		public static FVector2 operator /(FVector2 a, float s)
		{
			return new FVector2(a.X / s, a.Y / s);
		}

		public static bool operator ==(FVector2 a, FVector2 b)
		{
			return a.X == b.X && a.Y == b.Y;
		}

		public static bool operator !=(FVector2 a, FVector2 b)
		{
			return !(a == b);
		}

		public bool Equals(FVector2 other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			return obj is FVector2 && this == (FVector2)obj;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(X, Y);
		}
	}
}
