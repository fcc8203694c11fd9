/*
 * Parsers that turn user text into numbers, stored as delegates; when parsing fails they return
 * zero instead of throwing.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.ParameterLibrary.Models;
using System.Globalization;

namespace BraneRix.ParameterLibrary
{
	public static class Converters
	{
		public static Func<string, object> PositiveInteger = (input) => {
			try { return Convert.ToInt64(input); }
			catch(Exception) { return 0; }
		};

		public static Func<string, object> Float = (input) => {
			try { 
				// Commas become points and trailing points are dropped, so "1,5" parses as 1.5 and
				// "3." as 3, while "1,000.5" fails and yields 0.0.
				var clean = input.Replace(",",".");
				clean = clean.TrimEnd('.');
				return double.Parse(clean, CultureInfo.InvariantCulture); 
			}
			catch(Exception) { return 0.0; }
		};
	}
}
