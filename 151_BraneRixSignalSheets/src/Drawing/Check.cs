// Written from its callers, from LinearGradientFill's calls: argument checks that throw.
using System;

namespace BraneRix.SignalSheets.Drawing
{
	internal static class Check
	{
		/// <summary>Throws ArgumentException (for the named parameter) when the condition does not hold.</summary>
		public static void Argument(bool condition, string paramName, string message)
		{
			if (!condition)
				throw new ArgumentException(message, paramName);
		}
	}
}
