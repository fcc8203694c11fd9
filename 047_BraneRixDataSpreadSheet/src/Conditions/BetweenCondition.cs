/*
 * Condition that holds for values from LowValue up to, but not including, HighValue.
 */
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet.Conditions
{
	public class BetweenCondition : ConditionBase
	{
		public override bool ConditionReached(double value)
		{
			// With LowValue 2 and HighValue 5, the value 2 passes and 5 fails.
			return value >= LowValue && value < HighValue;
		}

		public override string ToString()
		{
			return Strings.ConditionBetween;
		}

		public override bool HighValueVisible => true;

		public override string Name => Strings.ConditionNameBetween;
	}
}
