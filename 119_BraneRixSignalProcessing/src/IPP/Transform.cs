/*
 * Defines transform options: combinable scaling flags whose powers-of-two values can be OR-ed
 * together, and a separate algorithm hint enum.
 */
using System;

namespace BraneRix.SignalProcessing.IPP
{
	public class Transform
	{
		public Transform()
		{
		}

		//Flags Type
		[Flags]
		public enum IppsTransformFlags
		{
			DivideForwardByN					= 1,
			DivideInverseByN					= 2,
			DivideForwAndInvWithSquareRootN		= 4,
			NoScaling							= 8
		}


		//Hint alg for fft's
		public enum IppsTransformHint
		{
			ippAlgHintNone	= 0,
			ippAlgHintFast	= 1,
			ippAlgHintAccurate = 2,
		}
	}
}
