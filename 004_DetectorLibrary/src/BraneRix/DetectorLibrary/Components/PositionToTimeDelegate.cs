/*
 * Declares a conversion from a long sample position to a DateTime.
 */
using System;
namespace BraneRix.DetectorLibrary.Components {
	public delegate DateTime PositionToTimeDelegate(long position);
}
