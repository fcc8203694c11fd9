/*
 * Defines a marker method model with a percentage result, using the same count-percentage builder
 * as MarkerCountPercentage. The difference is the source of the reference marker types: they come
 * from a second argument, m2, while m1 only drives the filter. The reference period is the first
 * p1 value. Clone creates a new instance around cloned arguments.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class MarkerCountPercentageOfReference : MethodModel
    {
        public MarkerCountPercentageOfReference() :
            this(new MethodArguments("C3CEE0F8-A3BB-48FB-9EBB-42775A475F84"))
        {
        }

        public MarkerCountPercentageOfReference(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new MarkerCountPercentageOfReference(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.Percentage; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Marker; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodCountPercentageOfOtherLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodCountPercentageOfOtherExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodCountPercentageOfOtherDefinitionFormat; }
        }

        /// <summary>
        /// All three arguments must be present, or nothing is applied. With m1 = {A}, m2 = {A, B}
        /// and p1 = {Night}, the filter selects type A, the reference marker types are A and B, and
        /// Night is the reference period. Only the first p1 value is read.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArgument = Arguments[Uid, "m1"];
            var markerArgument2 = Arguments[Uid, "m2"];
            var periodArgument = Arguments[Uid, "p1"];
            if (markerArgument == null || markerArgument2 == null || periodArgument == null)
                return;

            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
            Method.Reference.Marker.Types.By(markerArgument2.Values);
            Method.Filter.Marker.Types.By(markerArgument.Values);
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.CountPercentage();
        }

    }
}
