/*
 * Flags that adjust how signal samples are read. Values combine with bitwise OR.
 */
using System;

namespace Lorvitor.ComponentModel
{
	[Flags]
	public enum ReadOptions
	{
		None = 0,
		/// <summary>
		/// StandardizeToMillivolts, Default and Nothing all equal None (0). Because every value
		/// contains 0, HasFlag with any of them is always true, so compare them with == instead.
		/// </summary>
		StandardizeToMillivolts = None,
		ZeroFillInvalidData = 1 << 0,
		Default = None, Nothing = None,
		OmitMissingValues = 1 << 5,
		ExcludeDerivations = 1 << 1, Interpolate = 1 << 2, ReturnFewerSamples = 1 << 3, Position = 1 << 4, Calibrated = 1 << 6,
		SynchronizedInterpolated = 1 << 7,
		// the one sample at the index DateToIndex gives
		FromLeft = 1 << 8
	}
}
