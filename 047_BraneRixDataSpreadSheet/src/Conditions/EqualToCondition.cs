/*
 * Condition that holds only when the value exactly equals LowValue.
 */
using System;
using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet.Conditions
{
	public class EqualToCondition : ConditionBase
	{
		public override bool ConditionReached(Double value)
		{
			// This is an exact double comparison, so a NaN LowValue never matches.
			return value == LowValue;
		}

		public override string ToString()
		{
			return Strings.ConditionEqualTo;
		}

		public override string Name => Strings.ConditionNameEqualTo;
	}
}
