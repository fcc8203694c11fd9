// Written from its callers (the parameter parsers): SignalEpochMinDrop over the engine like the other methods.
using Strings = BraneRix.CommonStrings.Strings;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;
using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Configures the smallest per-epoch peak-to-peak value for one signal group within one named
    /// period.
    /// </summary>
    public class SignalEpochMinDrop : MethodModel
    {
        public SignalEpochMinDrop() : this(new MethodArguments("4AEB2DA7-4F4F-4A40-8C1D-262876F965DF")) { }

        public SignalEpochMinDrop(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochMinDrop(this.Arguments.Clone());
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
            get { return Strings.SignalEpochMethodMinDropLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodMinDropExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodMinDropDefinitionFormat; }
        }

        /// <summary>
        /// Returns early without changes when any argument is missing.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            // The marker list is applied whole, while period and group take their first value.
            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Epoch.Min(EpochBased.Method.PeakToPeak);
        }
    }
}
