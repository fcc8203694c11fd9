/*
 * Registers a marker condition that reads a threshold from "v1" and adds an epoch filter comparing
 * each epoch's Max attribute with GreaterOrEqual.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerMaxValueAtLeast : MethodCondition
    {
        public MarkerMaxValueAtLeast() : base("FDA7F802-FE70-4034-A8B9-EBF5F669BC40", Strings.ConditionMaxValueAtLeast, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("v1");
            // If "v1" is missing, nothing is added. Only its first value is converted.
            if (argument != null)
            {
                // This is the inclusive form: with a threshold of 10, a Max of exactly 10 meets
                // GreaterOrEqual.
                method.Filter.Marker.Epochs.Add(new EpochBasedFilter(ValuesFilter.GreaterOrEqual((double) Converters.Float(argument.Values[0])), EpochAttribute.Max));
            }
        }
    }
}
