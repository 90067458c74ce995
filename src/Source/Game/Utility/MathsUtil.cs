/*
 * Static helpers that wrap angles and directions, parse on/off flags, round ratios to percentages,
 * compare two-part version strings and find the n-th occurrence of a character; none of them keep
 * state.
 */
using UnityEngine;

namespace Game
{
	/// <summary>
	/// MathsUtil is a simple helper for angles, percentages, parsing and version comparisons.
	/// </summary>
	public class MathsUtil
	{
		public static double ATanFull(double adjacent, double opposite)
		{
			// Dividing by π/180 turns radians into degrees, and adding 180 moves Atan2's (-180,
			// 180] range to (0, 360]; for example, Atan2(0, 1) gives 180.
			return global::System.Math.Atan2(adjacent, opposite) / 0.017453292519943295 + 180;
		}

		public static int WrapValue(int angle)
		{
			while (angle >= 360)
				angle -= 360;

			while (angle < 0)
				angle += 360;

			return angle;
		}
		
		public static float WrapValue(float angle)
		{
			while (angle > 360)
				angle -= 360;

			while (angle < 0)
				angle += 360;

			return angle;
		}
		
		public static double WrapValue(double angle)
		{
			while (angle > 360)
				angle -= 360;

			while (angle < 0)
				angle += 360;

			return angle;
		}

		public static byte WrapDirection(int direction)
		{
			while (direction < 0)
				direction += 8;

			return (byte)(direction % 8);
		}

		public static bool ParseBool(string boolString)
		{
			boolString = boolString.Trim().ToLower();
			return boolString.Equals("on") || boolString.Equals("true");
		}

		public static int GetPercentage(double quantity, double total)
		{
			// Rounds to two places before scaling and truncating, so 1/3 becomes 0.33 and then 33.
			return (int)(global::System.Math.Round(quantity / total, 2) * 100);
		}

		public static bool IsVersionBefore(string previousVersion, string newVersion)
		{
			try
			{
				string[] versionNumbers = previousVersion.TrimStart('v').Split('.');
				string[] newVersionNumbers = newVersion.TrimStart('v').Split('.');
				// Compares the major parts, then the minor parts, as integers, so v0.92 is before
				// v0.100. Parts after the second are ignored, and any missing or unparsable part
				// returns true through the catch.
				return int.Parse(versionNumbers[0]) < int.Parse(newVersionNumbers[0]) || (int.Parse(versionNumbers[0]) == int.Parse(newVersionNumbers[0]) && int.Parse(versionNumbers[1]) < int.Parse(newVersionNumbers[1]));
			}
			catch (global::System.Exception)
			{
				return true;
			}
		}
        
		public static bool IsSimilar(double valueA, double valueB)
		{
			return valueA > valueB - 0.01 && valueA < valueB + 0.01;
		}
		
		public static int IndexOfOccurence(string text, char match, int seekingOccurence)
		{
			int found = 1;
			int index = 0;
			
			while (found <= seekingOccurence && (index = text.IndexOf(match, index + 1)) != -1)
			{
				if (found == seekingOccurence)
					return index;
			
				found++;
			}
			
			return -1;
		}
	}
}
