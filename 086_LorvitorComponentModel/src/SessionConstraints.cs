using System;

namespace Lorvitor.ComponentModel
{
	[Flags]
	[FlagsBaseEnum(0, nameof(SessionConstraints.None))]
	public enum SessionConstraints
	{
		// Defines whether positions are artifacted or not.
		// Artifacted positions contain zero.
		None = 0,
		/// <summary>
		/// Flags combine; for example, Artifact | NanPeriods is 5.
		/// </summary>
		Artifact = 1 << 0,
		InvalidData = 1 << 1,
		NanPeriods = 1 << 2,
		Gap = 1 << 3, ArtifactStartStop = 1 << 4
	}
}
