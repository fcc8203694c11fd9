/*
 * Holds regex predicates that check whether a string is numeric text, and each returns true for
 * the empty string.
 */
using System;
using System.Text.RegularExpressions;

namespace BraneRix.ParameterLibrary
{
	public static class Validators
	{
		public static Func<string, bool> PositiveInteger = delegate(string input)
		{
			return Regex.IsMatch(input, @"^\d*$");
		};

		public static Func<string, bool> PositiveFloat = delegate(string input)
		{
			// At least one digit must come before the separator, so "1." and "1,5" pass but ".5"
			// fails.
			return input.Length == 0 || Regex.IsMatch(input, @"^\d+[\.|\,]?\d*$", RegexOptions.CultureInvariant);
		};

		public static Func<string, bool> Float = delegate(string input)
		{
			return input.Length == 0 || Regex.IsMatch(input, @"^-?\d*((\.|,)\d*)?$", RegexOptions.CultureInvariant);
		};
	}
}
