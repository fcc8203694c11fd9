// Written from its callers (the parameter parsers): SignalEpochAverageMin over the engine like the other methods.
using Strings = BraneRix.CommonStrings.Strings;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;
using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Configures the average of per-epoch minima for one signal group within one named period. The
    /// epochs are defined by the marker types in "m1".
    /// </summary>
    public class SignalEpochAverageMin : MethodModel
    {
        public SignalEpochAverageMin() : this(new MethodArguments("FDEF923B-6207-48E0-AA5B-1877EE83ECC0")) { }

        public SignalEpochAverageMin(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochAverageMin(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.SignalEpochMethodAverageMinLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodAverageMinExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodAverageMinDefinitionFormat; }
        }

        /// <summary>
        /// Returns before touching Method when any of "m1", "s1" or "p1" is absent. No boundary
        /// trimming is set for epoch methods.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            // The whole marker list is applied. Period and group use index 0, which throws if
            // either list is empty.
            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Epoch.Average(EpochBased.Method.Min);
        }
    }
}
