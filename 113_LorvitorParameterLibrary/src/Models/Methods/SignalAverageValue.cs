/*
 * Sets up a signal-type calculation returning a floating value, built on the signal average
 * method. ApplyMethodArguments needs both a channel and a reference-period argument. It points the
 * signal location at the first channel group, names the first reference period, and turns on
 * trimming at boundaries. Clone copies the arguments only.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;
using System;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;

using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using MarkerBasedFilter = BraneRix.ParameterLibrary.Core.MarkerBasedFilter;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    public class SignalAverageValue : MethodModel
    {
        #region Constructors

        public SignalAverageValue() : this(new MethodArguments(Methods.SignalAverageValue)) { }

        public SignalAverageValue(MethodArguments arguments) : base(arguments) { }
        #endregion

        #region Properties

        public override MethodModel Clone() => new SignalAverageValue(Arguments.Clone());

        public override MethodOutputType OutputType => MethodOutputType.FloatingValue;

        public override MethodModelType Type => MethodModelType.Signal;

        public override string Label => Strings.ParameterMethodSignalAverageValueLabel;

        public override string Example => Strings.ParameterMethodSignalAverageValueExample;

        protected override string BaseDescription => Strings.ParameterMethodSignalAverageValueDefinitionFormat;

        #endregion


        #region Methods

        protected override void ApplyMethodArguments()
        {
            // Get the arguments
            var channelArg = Arguments[Uid, Args.Channels];
            // Channels are checked before reference periods. Either one missing returns before any
            // setting is made, so Method is never half configured.
            if (channelArg == null)
            {
                return;
            }
            var referenceArg = Arguments[Uid, Args.ReferencePeriods];
            if (referenceArg == null)
            {
                return;
            }
            // Trimming, reference period and signal location are applied together only once both
            // arguments are present.
            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(referenceArg.Values[0]);
            // The first channel value becomes the signal location group name; any further channel
            // values are not read.
            Method.Filter.Signal.Location.GroupName = channelArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Signal.Average();

        #endregion
    }
}
