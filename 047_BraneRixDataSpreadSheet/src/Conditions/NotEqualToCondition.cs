/*
 * Condition that holds whenever the value differs from LowValue.
 */
using System;
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet.Conditions
{
	public class NotEqualToCondition : ConditionBase
	{
		public override bool ConditionReached(Double value)
		{
			// A NaN LowValue compares unequal to everything, so every value passes.
			return value != LowValue;
		}

		public override string ToString()
		{
			return Strings.ConditionNotEqualTo;
		}

		public override string Name => Strings.ConditionNameNotEqualTo;
	}
}
