/*
 * Condition that holds when the value is at or below LowValue.
 */
using System;
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet.Conditions
{
	public class LessThanOrEqualToCondition : ConditionBase
	{
		public override bool ConditionReached(Double value)
		{
			// With LowValue 3, the value 3 passes and 3.1 fails; a NaN LowValue fails every value.
			return value <= LowValue;
		}

		public override string ToString()
		{
			return Strings.ConditionLessThanOrEqualTo;
		}

		public override string Name => Strings.ConditionNameLessThanOrEqual;
	}
}
