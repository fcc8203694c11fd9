// The animation library's transition types that the main window and the forms call, each giving the percentage of
// completion for the time since the transition started.
using System;

namespace Transitions
{
	/// <summary>Speeds up over the first half of the time and slows down over the second half.</summary>
	public class TransitionType_EaseInEaseOut : ITransitionType
	{
		private readonly double _duration;

		public TransitionType_EaseInEaseOut(int iTransitionTime)
		{
			if (iTransitionTime <= 0)
				throw new ArgumentException("Transition time must be greater than zero.");
			_duration = iTransitionTime;
		}

		public void onTimer(int iTime, out double dPercentage, out bool bCompleted)
		{
			double t = iTime / _duration;
			bCompleted = t >= 1.0;
			if (bCompleted)
				dPercentage = 1.0;
			else if (t <= 0.5)
				dPercentage = 2.0 * t * t;
			else
				dPercentage = 1.0 - 2.0 * (1.0 - t) * (1.0 - t);
		}
	}

	/// <summary>Moves fast at first and settles on the end value like a critically damped spring.</summary>
	public class TransitionType_CriticalDamping : ITransitionType
	{
		private readonly double _duration;

		public TransitionType_CriticalDamping(int iTransitionTime)
		{
			if (iTransitionTime <= 0)
				throw new ArgumentException("Transition time must be greater than zero.");
			_duration = iTransitionTime;
		}

		public void onTimer(int iTime, out double dPercentage, out bool bCompleted)
		{
			double t = iTime / _duration;
			bCompleted = t >= 1.0;
			dPercentage = bCompleted ? 1.0 : (1.0 - Math.Exp(-5.0 * t)) / (1.0 - Math.Exp(-5.0));
		}
	}

	/// <summary>Holds the start values for the given time, then completes at the end values.</summary>
	public class TransitionType_Wait : ITransitionType
	{
		private readonly double _duration;

		public TransitionType_Wait(int iTransitionTime)
		{
			_duration = iTransitionTime;
		}

		public void onTimer(int iTime, out double dPercentage, out bool bCompleted)
		{
			bCompleted = iTime >= _duration;
			dPercentage = bCompleted ? 1.0 : 0.0;
		}
	}
}
