/*
 * Defines a marker method model with a percentage result, built on the period count-percentage
 * builder. The m1 marker types are applied to both the reference marker set and the filter, so
 * both sides of the percentage use the same types. The reference period comes from the first p1
 * value. Clone creates a new instance around cloned arguments.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class MarkerCountPercentage : MethodModel
    {
        public MarkerCountPercentage() :
            this(new MethodArguments("BB926306-634D-4DB8-B0D1-A94516D2B5C8"))
        {
        }

        public MarkerCountPercentage(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new MarkerCountPercentage(Arguments.Clone());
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
            get { return Strings.ParameterMethodCountPercentageLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodCountPercentageExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodCountPercentageDefinitionFormat  ; }
        }

        /// <summary>
        /// Both arguments are required. The same m1 values feed Reference.Marker.Types and
        /// Filter.Marker.Types, so m1 = {A} makes A both the reference and the filtered type. The
        /// sibling that reads m2 for the reference uses the same builder but sets the two
        /// differently.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArgument = Arguments[Uid, "m1"];
            var periodArgument = Arguments[Uid, "p1"];
            if (markerArgument == null || periodArgument == null)
                return;

            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
            Method.Reference.Marker.Types.By(markerArgument.Values);
            Method.Filter.Marker.Types.By(markerArgument.Values);
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.CountPercentage();
        }

    }
}
