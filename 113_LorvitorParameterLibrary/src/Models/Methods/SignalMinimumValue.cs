// Written from its callers (the parameter parsers): SignalMinimumValue over the engine like the other methods.
using Lorvitor.CommonStrings;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;
using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Configures the minimum signal value for one group within one named period, trimmed at the
    /// period boundaries.
    /// </summary>
    public class SignalMinimumValue : MethodModel
    {
        public SignalMinimumValue() : this(new MethodArguments("E6409D0A-7434-41ED-BB93-648323146464")) { }

        public SignalMinimumValue(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalMinimumValue(this.Arguments.Clone());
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
            get { return Strings.ParameterMethodSignalMinimumValueLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodSignalMinimumValueExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodSignalMinimumValueDefinitionFormat; }
        }

        /// <summary>
        /// Returns without changes when "s1" or "p1" is missing. Otherwise the first value of each
        /// is used.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Signal.MinValue();
        }
    }
}
