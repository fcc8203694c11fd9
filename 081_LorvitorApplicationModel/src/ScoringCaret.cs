// Built from the twin (BraneRix.ComponentModel.ScoringCaret) for the new API: its Period is a
// Lorvitor.ComponentModel.Period, as ISignalCanvas and the new-API sheets use it.
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// A scoring window given by a start and a duration. ShiftLeft and ShiftRight move it by
	/// exactly one duration.
	/// </summary>
	public struct ScoringCaret
	{
		/// <summary>
		/// Empty is a static field rather than a property, so it can be reassigned.
		/// </summary>
		public static ScoringCaret Empty = new ScoringCaret(DateTime.MinValue, default(TimeSpan));

		private DateTime _from;

		private TimeSpan _duration;

		public DateTime From
		{
			get
			{
				return this._from;
			}
		}

		public DateTime To
		{
			get
			{
				return this._from + this._duration;
			}
		}

		public Period Period
		{
			get
			{
				return new Period(this._from, this._from + this._duration);
			}
		}

		public ScoringCaret ShiftLeft
		{
			get
			{
				return new ScoringCaret(this.From - this.Duration, this.Duration);
			}
		}

		public ScoringCaret ShiftRight
		{
			get
			{
				return new ScoringCaret(this.From + this.Duration, this.Duration);
			}
		}

		public DateTime Center
		{
			get
			{
				return this._from + TimeSpan.FromSeconds(this._duration.TotalSeconds / 2.0);
			}
		}

		public TimeSpan Duration
		{
			get
			{
				return this._duration;
			}
		}

		public bool IsEmpty
		{
			get
			{
				// A window counts as empty when it has zero length or no start; a negative
				// duration is not treated as empty.
				return this.Duration.TotalSeconds == 0.0 || this._from == DateTime.MinValue;
			}
		}

		public ScoringCaret(DateTime from, TimeSpan duration)
		{
			this._from = from;
			this._duration = duration;
		}
	}
}
