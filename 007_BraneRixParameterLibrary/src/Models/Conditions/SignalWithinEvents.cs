/*
 * Signal condition that restricts a reference method's signal to the event marker types the user
 * picked. Its identifier, label, model type and Apply callback are passed to MethodCondition.
 */
using System;
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Conditions
{
    public class SignalWithinEvents : MethodCondition
    {
        public SignalWithinEvents() : base(
            "76E48CA6-CE7B-4664-BD14-DB48E3AB106B",
            Strings.ConditionSignalWithinEvents, 
            MethodModelType.Signal, 
            false,
            Apply)
        {
            
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            // A missing "m1" argument leaves the filter as it was. Otherwise every value it holds
            // is passed on as a marker type.
            var markers = getArgument("m1");
            if (markers == null) 
                return;
            method.Filter.Signal.MarkerTypes.By(markers.Values);
        }
    }
}
