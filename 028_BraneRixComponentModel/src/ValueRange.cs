/*
 * Pair of double bounds, fixed after construction, that offers a midpoint, an intersection
 * operator and a membership test that excludes both bounds.
 */
namespace BraneRix.ComponentModel
{
	using System;

	public class ValueRange
	{
		// Fields
		private double _low;
		private double _high;

		// Methods
		public ValueRange(double lower, double higher)
		{
			this._low = lower;
			this._high = higher;
		}

		public ValueRange(ValueRange src) : this(src.Low, src.High)
		{
		}

		public ValueRange() : this(double.MinValue, double.MaxValue)
		{
		}

		// Properties
		public double Low
		{
			get { return this._low; }
			private set { this._low = value; }
		}

		public double High
		{
			get { return this._high; }
			private set { this._high = value; }
		}

		public double Center
		{
			get
			{
				return (this.Low + this.High) / 2;
			}
		}

		// Methods
		public static ValueRange operator &(ValueRange a, ValueRange b)
		{
			// Intersection: (0,10) & (5,20) gives (5,10). Disjoint inputs such as (0,1) & (2,3)
			// give (2,1), which Contains rejects for every value.
			double lower = Math.Max(a.Low, b.Low);
			double higher = Math.Min(a.High, b.High);
			return new ValueRange(lower, higher);
		}

		public bool Contains(double value)
		{
			return (value < this.High) && (value > this.Low);
		}
	}
}
