/*
 * Turns a value into membership weights over a sorted set of breakpoints. The weight is split
 * linearly between the two breakpoints that bracket the value, and values outside the range go
 * wholly to the nearest end.
 */
using System;
using System.Collections.Generic;
using BraneRix.SignalProcessing.Statistics;

namespace BraneRix.SignalProcessing.Statistics
{
	public class FuzzyDecisionSet
	{
		public FuzzyDecisionSet()
		{
			_entries = new List<double>();
		}

		List<double> _entries;

		public void AddEntry(double entry)
		{
			_entries.Add(entry);
			// Sorting after every add keeps the bracketing search valid. Duplicate entries are
			// kept.
			_entries.Sort();
		}

		public double[] Calculate(double value)
		{
			if (_entries.Count > 1)
			{
				DoubleVector result = new DoubleVector(_entries.Count, 0.0);

				if (value < _entries[0])
				{
					result[0] = 1.0;
				}
				else if (value >= _entries[_entries.Count - 1])
				{
					result[_entries.Count - 1] = 1.0;
				}
				else
				{
					for (int i = 0; i < _entries.Count - 1; i++)
					{
						// An interval between equal entries can never match, so duplicates never
						// cause a division by zero.
						if (value >= _entries[i] && value < _entries[i + 1])
						{
							// With entries 10, 20 and 30, a value of 12 gives amt 0.2 and the
							// result [0.8, 0.2, 0].
							double amt = (value - _entries[i]) / (_entries[i + 1] - _entries[i]);
							result[i + 1] = amt;
							result[i] = 1 - amt;
						}
					}
				}

				return result;
			}

			// With fewer than two entries no interpolation is possible, so null is returned.
			return null;
		}
	}
}
