// Written from its callers (the parameter parsers): MarkerCount over the engine like the other methods.
using Lorvitor.CommonStrings;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;
using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Count of the chosen marker events within the chosen period.
    /// </summary>
    public class MarkerCount : MethodModel
    {
        /// <summary>
        /// The fixed identifier keys this method's arguments; changing it would detach arguments
        /// stored under the old one.
        /// </summary>
        public MarkerCount() :
            this(new MethodArguments("E6448A03-6CEF-4377-A50C-05C637035275")) 
        {
        }

        public MarkerCount(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new MarkerCount(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.Count; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Marker; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodCountLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodCountExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodCountDefinitionFormat; }
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.Count();
        }

        /// <summary>
        /// Unlike most marker methods, the marker filter is applied even when no period is chosen.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArgument = Arguments[Uid, "m1"];
            if (markerArgument != null)
            {
                Method.Filter.Marker.Types.By(markerArgument.Values);
            }

            // Without a period argument, the marker filter stays set and the period reference is
            // left as is.
            var periodArgument = Arguments[Uid, "p1"];
            if (periodArgument == null)
                return;

            // Only the first chosen period name is used.
            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
        }
    }
}
