/*
 * Sets up a signal-type calculation returning a floating value, built on the epoch average method
 * with the peak-to-peak epoch method. Three arguments are needed: marker values select period
 * types, the first channel names the signal group, and the first reference period names the
 * period. Unlike the other signal methods, no trimming at boundaries is set.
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
    public class SignalEpochAverageDrop : MethodModel
    {
        #region Constructors

        /// <summary>
        /// Seeds the arguments from the SignalEpochAverageDrop definition and chains to the
        /// arguments constructor.
        /// </summary>
        public SignalEpochAverageDrop() : this(new MethodArguments(Methods.SignalEpochAverageDrop)) { }

        public SignalEpochAverageDrop(MethodArguments arguments) : base(arguments) { }

        #endregion

        #region Properties

        public override MethodModel Clone() => new SignalEpochAverageDrop(Arguments.Clone());

        public override MethodOutputType OutputType => MethodOutputType.FloatingValue;

        public override MethodModelType Type => MethodModelType.Signal;

        public override string Label => Strings.SignalEpochMethodAverageDropLabel;

        public override string Example => Strings.SignalEpochMethodAverageDropExample;

        protected override string BaseDescription => Strings.SignalEpochMethodAverageDropDefinitionFormat;

        #endregion

        #region Methods

        protected override void ApplyMethodArguments()
        {
            // Get the arguments
            var eventArg = Arguments[Uid, Args.Markers];
            // Markers, channels and reference periods are checked in turn. Any one missing returns
            // before Method is touched.
            if (eventArg == null)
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
            // Warning: Order of listing the markers matters, they should be assigned in the same order as in argument definition
            Method.Filter.Periods.Types.By(eventArg.Values);
            Method.Reference.Periods.Names.By(referenceArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = channelArg.Values[0];
        }

        /// <summary>
        /// PeakToPeak is fixed in the builder call and is not taken from the arguments.
        /// </summary>
        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Epoch.Average(EpochBased.Method.PeakToPeak);
        #endregion
    }
}
