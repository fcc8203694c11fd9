/*
 * Bit-flag set of feature switches. Each member owns one bit, so a set of enabled features is the
 * bitwise OR of its members and is tested by masking.
 */
using System;

namespace Lorvitor.ComponentModel.Attributes
{
	[Flags]
	[FlagsBaseEnum(0, nameof(None))]
	public enum Features
	{
		/// <summary>
		/// None is bit 0 (value 1), not zero, so a Features value of 0 matches no named member.
		/// </summary>
		None = 1 << 0,
		BodySleep = 1 << 2,
		ArousalDetector1 = 1 << 3,
		ArousalDetector2 = 1 << 4,
		LimitedDetectors = 1 << 5,
		PWA = 1 << 6,
		PSG = 1 << 7,
		SleepScoring1 = 1 << 8,
		SleepScoring2 = 1 << 9,
		SAS = 1 << 10,
		ParadoxicalBreathing = 1 << 12,
		SASDetectors = 1 << 13,

		DevelopmentCommandLineTasks = 1 << 14,

		SleepTimeTool = 1 << 15,
	}
}
