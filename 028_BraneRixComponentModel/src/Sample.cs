/*
 * Immutable value at a point in time, tied to the session it came from. Empty marks absence with
 * NaN, DateTime.MinValue and a null session, and IsEmpty needs all three.
 */
using System;

namespace BraneRix.ComponentModel
{
	public class Sample
	{
		private double _value;

		private DateTime _time;

		private ISession _session;

		public static Sample Empty
		{
			get
			{
				return new Sample(double.NaN, DateTime.MinValue, null);
			}
		}

		public bool IsEmpty
		{
			get
			{
				return double.IsNaN(this.Value) && this.Time == DateTime.MinValue && this.Session == null;
			}
		}

		public TimeSpan Duration
		{
			get
			{
				// One sample period, so a SamplingRate of 250 gives 4 ms; a null Session throws
				// here.
				return TimeSpan.FromSeconds(1.0 / (double)this.Session.SamplingRate);
			}
		}

		public double Value
		{
			get
			{
				return this._value;
			}
		}

		public DateTime Time
		{
			get
			{
				return this._time;
			}
		}

		public ISession Session
		{
			get
			{
				return this._session;
			}
		}

		/// <summary>
		/// Converts the index to a time through the session, so session must not be null.
		/// </summary>
		public Sample(double value, long index, ISession session) : this(value, session.IndexToDate(index), session)
		{
		}

		public Sample(double value, DateTime time, ISession session)
		{
			this._value = value;
			this._time = time;
			this._session = session;
		}
	}
}
