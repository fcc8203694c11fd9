/*
 * Sets up a period-type calculation whose result is a DateTime, built on the To period method. It
 * mirrors PeriodStartTime: one reference-period argument, trimming at boundaries, and early return
 * when the argument is absent. Clone copies only the arguments.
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
    public class PeriodStopTime : MethodModel
    {
        #region Constructors

        /// <summary>
        /// Goes straight to the base constructor, which is the same effect as chaining to the
        /// arguments constructor below.
        /// </summary>
        public PeriodStopTime() : base(new MethodArguments(Methods.PeriodStopTime)) { }

        public PeriodStopTime(MethodArguments arguments) : base(arguments) { }
        #endregion

        #region Properties

        public override MethodModel Clone() => new PeriodStopTime(Arguments.Clone());

        public override MethodOutputType OutputType => MethodOutputType.DateTime;

        public override MethodModelType Type => MethodModelType.Period;

        public override string Label => Strings.ParameterMethodPeriodStopTimeLabel;

        public override string Example => Strings.ParameterMethodPeriodStopTimeExample;

        protected override string BaseDescription => Strings.ParameterMethodPeriodStopTime;

        #endregion

        #region Methods

        protected override void ApplyMethodArguments()
        {
            // Get the arguments
            var referenceArg = Arguments[Uid, Args.ReferencePeriods];
            // With no reference period, Method is left exactly as CreateBaseMethod built it.
            if (referenceArg == null)
            {
                return;
            }
            // Both settings are made only when the argument exists. Extra reference-period values
            // beyond the first are ignored.
            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(referenceArg.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Period.To();
        #endregion
    }
}
