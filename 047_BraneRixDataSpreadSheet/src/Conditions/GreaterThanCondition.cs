/*
 * Condition that holds when the value is strictly above LowValue.
 */
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet.Conditions
{
	public class GreaterThanCondition : ConditionBase
	{
		public override bool ConditionReached(double value)
		{
			// With LowValue 3, the value 3 fails and 3.1 passes.
			return value > LowValue;
		}

		public override string ToString()
		{
			return Strings.ConditionGreaterThan;
		}

		public override string Name => Strings.ConditionNameGreaterThan;
	}
}
