/*
 * Registers a marker condition that passes every value of argument "m1" as one list to the
 * EndingIn rule of the method's marker conditions.
 */
namespace BraneRix.ParameterLibrary.Models.Conditions
{
    using BraneRix.CommonStrings;
    using BraneRix.ParameterLibrary.Core;
    using System;

    public class MarkerEndsIn : MethodCondition
    {
        /// <summary>
        /// This holds the same literal that the constructor passes to the base. If one is changed
        /// without the other, the two will no longer match.
        /// </summary>
        private const string UniqueID = "4DB6E3C8-66CC-4B10-B703-4C3A92ED465B";

        public MarkerEndsIn() : base("4DB6E3C8-66CC-4B10-B703-4C3A92ED465B", Strings.ConditionEndsIn, MethodModelType.Marker, false, (getArgument, method) => Apply(getArgument, method), null)
        {
        }

        private static void Apply(Func<string, MethodArgument> getArgument, ReferenceMethod method)
        {
            MethodArgument argument = getArgument("m1");
            // If "m1" is missing, the EndingIn rule is not touched.
            if (argument != null)
            {
                method.Filter.Marker.Conditions.EndingIn.By(argument.Values);
            }
        }
    }
}
