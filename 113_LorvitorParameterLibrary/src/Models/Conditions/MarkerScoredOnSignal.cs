/*
 * Defines the marker condition keyed by Keys.MarkerScoredOnSignal. Its Assign lambda takes a
 * signal group name from the Secondary argument and sets it as
 * method.Filter.Marker.Location.GroupName.
 */
using static Lorvitor.ComponentModel.Period;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using EpochBasedFilter = BraneRix.ParameterLibrary.Core.EpochBasedFilter;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;
using EpochAttribute = BraneRix.ParameterLibrary.Core.EpochAttribute;

namespace Lorvitor.ParameterLibrary.Models.Conditions
{
    public class MarkerScoredOnSignal : MethodCondition
    {
        public MarkerScoredOnSignal()
            : base(Id: Keys.MarkerScoredOnSignal,
                  Name: Strings.ConditionOnSignal,
                  SourceType: MethodModelType.Marker,
                  IsMultiple: false,
                  Assign: (values, method) =>
                  {
                      var signalArg = values(Keys.Secondary);

                      if (signalArg == default(MethodArgument)) return;

                      // This is a plain assignment, not an Add, so the first Secondary entry
                      // replaces any group name set earlier. Any further entries are ignored.
                      method.Filter.Marker.Location.GroupName = signalArg.Values[0];
                  })
        {
        }
    }
}
