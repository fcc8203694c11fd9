/*
 * Defines a marker method model that yields a duration, built on the period FromDuration builder.
 * When both m1 and p1 exist, it filters markers by all m1 types and sets the reference period to
 * the name in p1's first value. Clone creates a new instance around cloned arguments.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class MarkerDurationFrom : MethodModel
    {
        public MarkerDurationFrom() :
            this(new MethodArguments("FDF76723-CD85-4B7B-A8AE-FB00FE71F87F"))
        {
        }

        public MarkerDurationFrom(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new MarkerDurationFrom(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.Duration; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Marker; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodDurationFromLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodDurationFromExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodDurationFromDefinitionFormat; }
        }

        /// <summary>
        /// If either argument is missing, the method keeps the state CreateBaseMethod gave it.
        /// Extra p1 values are ignored; for example, p1 = {Night, Day} references Night only.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArgument = Arguments[Uid, "m1"];
            var periodArgument = Arguments[Uid, "p1"];
            if (markerArgument == null || periodArgument == null)
                return;

            Method.Filter.Marker.Types.By(markerArgument.Values);
            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.FromDuration();
        }

    }
}
