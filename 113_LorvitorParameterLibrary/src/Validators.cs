/*
 * String predicates for numeric input, parsed with the current culture; PositiveInteger and
 * PositiveFloat also accept zero, since they test >= 0.
 */
using System;

namespace Lorvitor.ParameterLibrary
{
	public static class Validators
	{
		public static Func<string, bool> PositiveInteger = (value) =>
		{
			return int.TryParse(value, out var newValue) && newValue >= 0;
		};

		public static Func<string, bool> PositiveFloat = (value) =>
		{
			return float.TryParse(value, out var newValue) && newValue >= 0;
		};

		public static Func<string, bool> Float = (value) => float.TryParse(value, out _);
	}
}
