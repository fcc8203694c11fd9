/*
 * Condition that holds outside the half-open range from LowValue up to HighValue.
 */
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet.Conditions
{
	public class NotBetweenCondition : ConditionBase
	{
		public override bool ConditionReached(double value)
		{
			// With LowValue 2 and HighValue 5, the value 5 passes and 2 fails; NaN bounds make
			// every value pass.
			return !(value >= LowValue && value < HighValue);
		}

		public override string ToString()
		{
			return Strings.ConditionNotBetween;
		}

		public override bool HighValueVisible => true;

		public override string Name => Strings.ConditionNameNotBetween;
	}
}
