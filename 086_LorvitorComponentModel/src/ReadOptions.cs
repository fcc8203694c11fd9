using System;

namespace Lorvitor.ComponentModel
{
	[Flags]
	public enum ReadOptions
	{
		None = 0,
		StandardizeToMillivolts = None,
		/// <summary>
		/// When set, invalid data is filled with zeros in what is read.
		/// </summary>
		ZeroFillInvalidData = 1 << 0,
		Default = None, Nothing = None,
		 // name 123's pulse-wave amplitude signal reads with
		OmitMissingValues = 1 << 5,
		ExcludeDerivations = 1 << 1, Interpolate = 1 << 2, ReturnFewerSamples = 1 << 3, Position = 1 << 4, Calibrated = 1 << 6 /* name 151's AbsouluteValueView reads with */, SynchronizedInterpolated = 1 << 7 /* name 151's position view reads with */, FromLeft = 1 << 8 /* name 151's set-pressure view reads one sample with (the sample at the index DateToIndex gives) */ // Position: named by 135's EBMExport (no reader tests it); flags 020's readers pass and test; 155's polygon helper passes ReturnFewerSamples
	}
}
