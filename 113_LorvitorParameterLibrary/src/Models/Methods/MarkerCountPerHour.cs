// Written from its callers (the parameter parsers): MarkerCountPerHour over the engine like the other methods.
using Lorvitor.CommonStrings;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;
using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Rate of the chosen marker events per hour within the chosen period, returned as a floating
    /// value rather than a count.
    /// </summary>
    public class MarkerCountPerHour : MethodModel
    {
        /// <summary>
        /// The fixed identifier keys this method's arguments; changing it would detach arguments
        /// stored under the old one.
        /// </summary>
        public MarkerCountPerHour() :
            this(new MethodArguments("F6CCF766-3B2B-4295-AA13-927733646F95"))
        {
        }

        public MarkerCountPerHour(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new MarkerCountPerHour(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Marker; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodCountPerHourLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodCountPerHourExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodCountPerHourDefinitionFormat; }
        }

        /// <summary>
        /// Needs both a marker and a period argument; if either is missing, nothing is configured.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArgument = Arguments[Uid, "m1"];
            var periodArgument = Arguments[Uid, "p1"];
            if (periodArgument == null || markerArgument == null)
                return;

            Method.Filter.Marker.Types.By(markerArgument.Values);
            // Only the first chosen period name is used.
            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.CountPerHour();
        }

    }
}
