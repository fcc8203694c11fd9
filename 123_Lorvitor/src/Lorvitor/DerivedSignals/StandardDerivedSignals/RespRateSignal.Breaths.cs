// Written from its callers: RespRateSignal's breath filter (the class is partial). From its
// caller and BreathRipLocator: only breaths the locator judged normal (amplitude in line with the breaths
// before) give a rate.
using BraneRix.DetectorLibrary.Components;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
	public partial class RespRateSignal
	{
		private static bool IncludeBreath(BreathRipLocator.Breath breath)
		{
			return breath.IsNormal;
		}
	}
}
