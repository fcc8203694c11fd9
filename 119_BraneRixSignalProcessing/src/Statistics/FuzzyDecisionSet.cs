using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.SignalProcessing.Statistics
{
	/// <summary>
	/// This class is used to calculate fuzzy membership value by the level entries
	/// defined in the stat function definition 
	/// </summary>
	public  class FuzzyDecisionSet
	{
		/// <summary>
		/// Holds a list of level entries used to calculate membership value
		/// </summary>
		List<double> entries;

		/// <summary>
		/// Default Cosntructor
		/// </summary>
		public FuzzyDecisionSet()
		{
			entries = new List<double>();
		}
		
		/// <summary>
		/// Adds a given entry to the internal list of data
		/// </summary>
		/// <param name="entry">level entry (property) value</param>
		public void AddEntry(double entry)
		{
			entries.Add(entry);
			// The list is re-sorted on every add, so entries are always ascending regardless of
			// insertion order.
			entries.Sort();
		}

		/// <summary>
		/// Calculates level memberships of a given input value
		/// </summary>
		/// <param name="value">input value to be resolved</param>
		/// <returns>array of calculated membership</returns>
		public double[] Calculate (double value)
		{
			// At least two levels are needed to form an interval; with fewer the result is null,
			// not an empty array.
			if (entries.Count <= 1)
				return null;

			DoubleVector results = new DoubleVector(entries.Count, 0.0f);

			// Less than the min border
			if (value < entries[0])
			{
				results[0] = 1;
				return (double[])results;
			}

			// More than or equal to the max border
			if (value >= entries[entries.Count - 1])
			{
				results[entries.Count - 1] = 1;
				return (double[])results;
			}
			
			// between the min and the max
			for (int index = 0; index < entries.Count - 1; index++)
			{
				// Duplicate levels form a zero-width interval that this test never matches, so no
				// division by zero occurs.
				if (value >= entries[index] && value < entries[index + 1])
				{
					double inNumerator = value - entries[index];
					double denum = entries[index + 1] - entries[index];
					// Linear split between neighbours: for levels 10 and 20 and value 14, the
					// result is 0.6 for level 10 and 0.4 for level 20.
					double percentage = inNumerator / denum;
					results[index + 1] = percentage;
					results[index] = 1 - percentage;
				}
			}

			return (double[])results;

		}
	}
}
