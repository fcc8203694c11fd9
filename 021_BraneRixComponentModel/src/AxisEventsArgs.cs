/*
 * Event argument classes for axis changes: a span change with new and old TimeSpan values, a pair
 * of flags for which end of a min/max time range changed, a time change with new and old DateTime
 * values, and a low/high range change with old and new bounds. Each class only keeps what its
 * constructor receives. The span and time classes expose setters, so a handler can overwrite their
 * values. The flag and range classes cannot be changed after construction.
 */
using System;
namespace BraneRix.ComponentModel
{
	public class AxisSpanArgs : EventArgs
	{
		private TimeSpan _newSpan;
		private TimeSpan _oldSpan;
		public TimeSpan NewSpan
		{
			get
			{
				return this._newSpan;
			}
			set
			{
				this._newSpan = value;
			}
		}
		public TimeSpan OldSpan
		{
			get
			{
				return this._oldSpan;
			}
			set
			{
				this._oldSpan = value;
			}
		}
		public AxisSpanArgs(TimeSpan newSpan, TimeSpan oldSpan)
		{
			this._newSpan = newSpan;
			this._oldSpan = oldSpan;
		}
	}
	public class AxisMinMaxTimeArgs : EventArgs
	{
		private bool _minTimeChanged;
		private bool _maxTimeChanged;
		/// <summary>
		/// Returns only the minTimeChanged value given to the constructor; whether the max time
		/// changed is read separately from MaxTimeChanged.
		/// </summary>
		public bool MinMaxChanged
		{
			get
			{
				return this._minTimeChanged;
			}
		}
		public bool MaxTimeChanged
		{
			get
			{
				return this._maxTimeChanged;
			}
		}
		public AxisMinMaxTimeArgs(bool minTimeChanged, bool maxTimeChanged)
		{
			this._minTimeChanged = minTimeChanged;
			this._maxTimeChanged = maxTimeChanged;
		}
	}
	public class AxisTimeArgs : EventArgs
	{
		private DateTime _newTime;
		private DateTime _oldtime;
		public DateTime Newtime
		{
			get
			{
				return this._newTime;
			}
			set
			{
				this._newTime = value;
			}
		}
		public DateTime OldTime
		{
			get
			{
				return this._oldtime;
			}
			set
			{
				this._oldtime = value;
			}
		}
		public AxisTimeArgs(DateTime newTime, DateTime oldTime)
		{
			this._newTime = newTime;
			this._oldtime = oldTime;
		}
	}
	public class AxisLowHighArgs : EventArgs
	{
		private double _oldLow;
		private double _oldHigh;
		private double _newLow;
		private double _newHigh;
		public double OldLow
		{
			get
			{
				return this._oldLow;
			}
		}
		public double OldHigh
		{
			get
			{
				return this._oldHigh;
			}
		}
		public double NewLow
		{
			get
			{
				return this._newLow;
			}
		}
		public double NewHigh
		{
			get
			{
				return this._newHigh;
			}
		}
		/// <summary>
		/// Order is old low, old high, new low, new high; since all four are double, swapping the
		/// pairs at a call site still compiles.
		/// </summary>
		public AxisLowHighArgs(double oldLow, double oldHigh, double newLow, double newHigh)
		{
			this._oldLow = oldLow;
			this._oldHigh = oldHigh;
			this._newLow = newLow;
			this._newHigh = newHigh;
		}
	}
}
