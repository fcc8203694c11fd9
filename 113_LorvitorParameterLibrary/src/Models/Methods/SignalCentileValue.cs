/*
 * Sets up a signal-type calculation returning a floating value, built on the signal centile
 * method. ApplyMethodArguments requires centile, channel and reference-period arguments, checked
 * in that order. It sets trimming, the reference period and the signal group, then passes the
 * centile to Method as a fraction. Clone copies the arguments only.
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
    public class SignalCentileValue : MethodModel
    {
        #region Constructors

        public SignalCentileValue() : this(new MethodArguments(Methods.SignalCentileValue)) { }

        public SignalCentileValue(MethodArguments arguments) : base(arguments) { }
        #endregion

        #region Properties

        public override MethodModel Clone() => new SignalCentileValue(Arguments.Clone());

        public override MethodOutputType OutputType => MethodOutputType.FloatingValue;

        public override MethodModelType Type => MethodModelType.Signal;

        public override string Label => Strings.ParameterMethodSignalCentileValueLabel;

        public override string Example => Strings.ParameterMethodSignalCentileValueExample;

        protected override string BaseDescription => Strings.ParameterMethodSignalCentileValueDefinitionFormat;

        #endregion


        #region Methods

        protected override void ApplyMethodArguments()
        {
            // Get the arguments
            var centileArg = Arguments[Uid, Args.Centile];
            // Each missing argument returns before any assignment, so a partly supplied set leaves
            // Method unchanged.
            if (centileArg == null)
            {
                return;
            }
            var channelArg = Arguments[Uid, Args.Channels];
            if (channelArg == null)
            {
                return;
            }
            var referenceArg = Arguments[Uid, Args.ReferencePeriods];
            if (referenceArg == null)
            {
                return;
            }
            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(referenceArg.Values[0]);
            // As in SignalAverageValue, only the first channel value names the signal group.
            Method.Filter.Signal.Location.GroupName = channelArg.Values[0];
            var centile = Convert.ToDouble(centileArg.Values[0]);
            // Turns a percent into a fraction capped at 1. For example, 95 becomes 0.95, 100
            // becomes 1, and 150 is clamped to 1; only the upper end is limited here.
            Method.SetArguments(Math.Min(centile / 100, 1));
        }

        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Signal.Centile();
        #endregion
    }
}
