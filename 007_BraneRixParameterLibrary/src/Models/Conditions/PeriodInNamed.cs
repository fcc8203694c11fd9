/*
 * Registers a condition for the combined Signal, Marker and Period model types. It reads period
 * names from "p1" and adds them to the method's Reference periods.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class PeriodInNamed : MethodCondition
    {
        public PeriodInNamed() : base("02E3C848-D4BA-415E-A068-18EAE9DB1986", Strings.ConditionAndInNamedPeriod, MethodModelType.Signal | MethodModelType.Marker | MethodModelType.Period, true, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("p1");
            if (argument != null)
            {
                // Names.By is called once for each value, unlike the type rules, which receive the
                // whole list in one call. An empty "p1" therefore adds nothing.
                foreach (string str in argument.Values)
                {
                    method.Reference.Periods.Names.By(str);
                }
            }
        }
    }
}
