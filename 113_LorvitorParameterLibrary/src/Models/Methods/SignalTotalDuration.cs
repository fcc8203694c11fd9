// Written from its callers (the parameter parsers): SignalTotalDuration over the engine like the other methods.
using Lorvitor.CommonStrings;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;
using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Configures a total duration built from a period-based method but filtered to a signal group,
    /// so its output type is Duration rather than a floating value.
    /// </summary>
    public class SignalTotalDuration : MethodModel
    {
        public SignalTotalDuration() : this(new MethodArguments("4A91EEF0-E468-4423-B631-52BC9C6946B7")) { }

        public SignalTotalDuration(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalTotalDuration(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.Duration; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodTotalDurationInSignalLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodTotalDurationInSignalExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodTotalDurationInSignalDefinitionFormat; }
        }

        /// <summary>
        /// The same group and period configuration as the plain signal methods, including boundary
        /// trimming so that time outside the period is not counted.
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
            return MethodDefBuilder.Period.TotalDuration();
        }
    }
}
