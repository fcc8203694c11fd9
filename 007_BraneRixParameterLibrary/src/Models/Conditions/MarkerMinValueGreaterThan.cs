/*
 * Registers a marker condition that reads a threshold from "v1" and adds an epoch filter comparing
 * each epoch's Min attribute with GreaterThan.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerMinValueGreaterThan : MethodCondition
    {
        public MarkerMinValueGreaterThan() : base("22DCA478-56C2-44EA-B7CA-50FBDA91D0B2", Strings.ConditionMinValueGreaterThan, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // If "v1" is absent, no filter is appended.
            if (argument != null)
            {
                // This is the strict form: with a threshold of 5, a Min of 5 fails GreaterThan,
                // while 5.1 meets it.
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.GreaterThan((double) Converters.Float(argument.Values[0])), EpochAttribute.Min));
            }
        }
    }
}
