/*
 * Defines the marker condition keyed by Keys.MarkerSignalValuesLessOrEqual. Its Assign lambda adds
 * to method.Filter.Marker.SignalConditions an inclusive upper bound from Value, located by the
 * signal group named in Secondary.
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
    public class MarkerSignalValuesLessOrEqual : MethodCondition
    {
        public MarkerSignalValuesLessOrEqual()
            : base(
                Id: Keys.MarkerSignalValuesLessOrEqual,
                Name: Strings.ConditionMarkerSignalValueUpTo,
                SourceType: MethodModelType.Marker,
                IsMultiple: false,
                Assign: (values, method) =>
                        {
                            var maxValueArg = values(Keys.Value);

                            // Value and Secondary are both required. Each is checked right after
                            // its own lookup, and a missing one adds nothing.
                            if (maxValueArg == default(MethodArgument)) return;

                            var signalArg = values(Keys.Secondary);

                            if (signalArg == default(MethodArgument)) return;

                            // The bound and the group name each come from the first entry of their
                            // arguments. A Value converting to 0.5 adds LessOrEqual(0.5), so
                            // exactly 0.5 passes.
                            var maxValue = (double)Converters.Float(maxValueArg.Values[0]);
                            var signalName = signalArg.Values[0];

                            method.Filter.Marker.SignalConditions.Add(
                                BraneRix.ComponentModel.SignalLocation.FromGroup(signalName),
                                    ValuesFilter.LessOrEqual(maxValue));
                        })
        {
        }
    }

}
