/*
 * Sets up a period-type calculation whose result is a duration, built on the period total-duration
 * method. ApplyMethodArguments switches on trimming at boundaries and names the reference period
 * from the first argument value. Unlike MarkerTotalDuration, no marker types or overlap relation
 * are set, so the only input is the reference period.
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
    public class PeriodTotalDuration : MethodModel
    {
        #region Constructors

        /// <summary>
        /// Chains to the arguments constructor, seeded with the PeriodTotalDuration definition.
        /// </summary>
        public PeriodTotalDuration() : this(new MethodArguments(Methods.PeriodTotalDuration)) { }

        public PeriodTotalDuration(MethodArguments arguments) : base(arguments) { }
        #endregion

        #region Properties

        public override MethodModel Clone() => new PeriodTotalDuration(Arguments.Clone());

        public override MethodOutputType OutputType => MethodOutputType.Duration;

        public override MethodModelType Type => MethodModelType.Period;

        public override string Label => Strings.ParameterMethodTotalDurationLabel;

        public override string Example => Strings.ParameterMethodTotalDurationExample;

        protected override string BaseDescription => Strings.ParameterMethodTotalDurationDefinitionFormat;

        #endregion


        #region Methods

        protected override void ApplyMethodArguments()
        {
            // Get the arguments
            var referenceArg = Arguments[Uid, Args.ReferencePeriods];
            // The reference-period argument is the only requirement; without it nothing on Method
            // changes.
            if (referenceArg == null)
            {
                return;
            }
            // Trimming is enabled before the reference period is assigned. Only the first listed
            // period is used.
            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(referenceArg.Values[0]);
        }

        /// <summary>
        /// Shares its builder call with MarkerTotalDuration; the two differ only in the filters set
        /// in ApplyMethodArguments.
        /// </summary>
        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Period.TotalDuration();

        #endregion
    }
}
