/*
 * Condition that holds when the value is strictly below LowValue.
 */
using System;
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet.Conditions
{
	public class LessThanCondition : ConditionBase
	{
		public override bool ConditionReached(Double value)
		{
			// With LowValue 3, the value 3 fails and 2.9 passes.
			return value < LowValue;
		}

		public override string ToString()
		{
			return Strings.ConditionLessThan;
		}

		public override string Name => Strings.ConditionNameLessThan;
	}
}
