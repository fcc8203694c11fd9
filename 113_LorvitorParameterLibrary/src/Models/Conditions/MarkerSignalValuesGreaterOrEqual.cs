/*
 * Defines the marker condition keyed by Keys.MarkerSignalValuesGreaterOrEqual. Its Assign lambda
 * pairs a signal group from Secondary with an inclusive lower bound from Value, and adds both to
 * method.Filter.Marker.SignalConditions. Both arguments must be present.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;
using Lorvitor.ComponentModel;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class MarkerSignalValuesGreaterOrEqual : MethodCondition
    {
        public MarkerSignalValuesGreaterOrEqual()
            : base(
                Id: Keys.MarkerSignalValuesGreaterOrEqual,
                Name: Strings.ConditionMarkerSignalValueEqualOrAbove,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var minValueArg = values(Keys.Value);

                            // Value is checked before Secondary is even looked up. A missing Value
                            // returns before the signal lookup happens.
                            if (minValueArg == default(MethodArgument)) return;

                            var signalArg = values(Keys.Secondary);

                            if (signalArg == default(MethodArgument)) return;

                            // Both the bound and the signal name come from the first entry of
                            // their arguments. Value 0.5 on a named group adds GreaterOrEqual(0.5)
                            // for SignalLocation.FromGroup of that name.
                            var minValue = (double)Converters.Float(minValueArg.Values[0]);
                            var signalName = signalArg.Values[0];

                            method.Filter.Marker.SignalConditions.Add(
                                    BraneRix.ComponentModel.SignalLocation.FromGroup(signalName),
                                    ValuesFilter.GreaterOrEqual(minValue));
                        })
        {
        }
    }

}
