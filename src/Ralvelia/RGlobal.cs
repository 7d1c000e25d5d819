using UnityEngine;
using System.Globalization;

namespace Ralvelia
{
	// Small helpers shared by the game: number formatting, angles, logging
	public static class RGlobal
	{
		// "07", "12"
		public static string TwoDigits(int n)
		{
			return n.ToString("00", CultureInfo.InvariantCulture);
		}

		// a + (b - a) * t: t 0 gives a, t 1 gives b
		public static float WeightedAverage(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		// one decimal, e.g. 37.5; trim drops a trailing ".0"
		public static string ConvertFloatTo1Dec(float f, bool trim)
		{
			string s = f.ToString("0.0", CultureInfo.InvariantCulture);
			if (trim && s.EndsWith(".0"))
				s = s.Substring(0, s.Length - 2);
			return s;
		}

		// a whole number as shown in the UI, thousands grouped: 12,345
		public static string ConvertToScore(long n)
		{
			return n.ToString("#,0", CultureInfo.InvariantCulture);
		}

		public static void DebugLog(string s, bool saving)
		{
			Debug.Log(s);
		}

		public static Vector2 RandomUnitVector()
		{
			float a = Random.Range(0f, 2f * Mathf.PI);
			return new Vector2(Mathf.Cos(a), Mathf.Sin(a));
		}

		// the local up of a sprite drawn with this rotation, in game coordinates (y down)
		public static Vector2 AngleToVector(float rotation)
		{
			return new Vector2(Mathf.Sin(rotation), -Mathf.Cos(rotation));
		}

		// the rotation whose AngleToVector points along v
		public static float VectorToAngle2(Vector2 v)
		{
			return Mathf.Atan2(v.x, -v.y);
		}

		public static Microsoft.Xna.Framework.FVector2 ToFVec(this Vector2 v)
		{
			return new Microsoft.Xna.Framework.FVector2(v.x, v.y);
		}
	}
}
