/*
 * Defines the marker condition keyed by Keys.MarkerSignalValuesGreaterThan. Its Assign lambda adds
 * to method.Filter.Marker.SignalConditions a strict lower bound from Value, tied to the signal
 * group named in Secondary.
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
    public class MarkerSignalValuesGreaterThan : MethodCondition
    {
        public MarkerSignalValuesGreaterThan()
            : base(
                Id: Keys.MarkerSignalValuesGreaterThan,
                Name: Strings.ConditionMarkerSignalValueAbove,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var maxValueArg = values(Keys.Value);

                            // The two lookups are checked one after another. Without Value the
                            // lambda returns before reading Secondary, and without Secondary it
                            // returns before converting anything.
                            if (maxValueArg == default(MethodArgument)) return;

                            var signalArg = values(Keys.Secondary);

                            if (signalArg == default(MethodArgument)) return;

                            // Only Values[0] of each argument is used. A Value converting to 0.5
                            // adds GreaterThan(0.5), which rejects exactly 0.5 on that group.
                            var maxValue = (double)Converters.Float(maxValueArg.Values[0]);
                            var signalName = signalArg.Values[0];

                            method.Filter.Marker.SignalConditions.Add(
                                    BraneRix.ComponentModel.SignalLocation.FromGroup(signalName),
                                    ValuesFilter.GreaterThan(maxValue));
                        })
        {
        }
    }

}
