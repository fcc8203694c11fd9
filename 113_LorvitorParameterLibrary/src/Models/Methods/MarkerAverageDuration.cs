// Written from its callers (the parameter parsers): MarkerAverageDuration over the engine like the other methods.
using Lorvitor.CommonStrings;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;
using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Average duration of the chosen marker events within the chosen period.
    /// </summary>
    public class MarkerAverageDuration : MethodModel
    {
        /// <summary>
        /// The fixed identifier keys this method's arguments; changing it would detach arguments
        /// stored under the old one.
        /// </summary>
        public MarkerAverageDuration() : 
            this(new MethodArguments("DEA0E7C7-2368-4736-8F52-910A2B4948A3"))
        {
        }

        public MarkerAverageDuration(MethodArguments arguments) : base(arguments)
        {
        }

        /// <summary>
        /// Clones the arguments too, so editing the copy leaves this instance unchanged.
        /// </summary>
        public override MethodModel Clone()
        {
            return new MarkerAverageDuration(Arguments.Clone());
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
            get { return Strings.ParameterMethodAverageDurationOfEvents; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodAverageDurationOfEventsExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodAverageDurationOfEventsDefinitionFormat; }
        }

        /// <summary>
        /// Needs both a marker and a period argument; if either is missing, the base method stays
        /// unconfigured.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArgument = Arguments[Uid, "m1"];
            var periodArgument = Arguments[Uid, "p1"];
            if (markerArgument == null || periodArgument == null)
                return;

            Method.Filter.Marker.Types.By(markerArgument.Values);
            // Only the first chosen period name is used.
            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.AverageDuration();
        }

    }
}
