/*
 * Sets up a period-type calculation whose result is a DateTime, built on the From period method.
 * The reference period named in the arguments picks which period is read, and trimming at
 * boundaries is switched on. The other period methods use the same one-argument pattern.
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
    public class PeriodStartTime : MethodModel
    {
        #region Constructors

        /// <summary>
        /// Calls the base constructor directly rather than chaining through the arguments
        /// constructor. Both routes end in the same base call, since that constructor adds nothing.
        /// </summary>
        public PeriodStartTime() : base(new MethodArguments(Methods.PeriodStartTime)) { }

        public PeriodStartTime(MethodArguments arguments) : base(arguments) { }
        #endregion

        #region Properties

        public override MethodModel Clone() => new PeriodStartTime(Arguments.Clone());

        public override MethodOutputType OutputType => MethodOutputType.DateTime;

        public override MethodModelType Type => MethodModelType.Period;

        public override string Label => Strings.ParameterMethodPeriodStartTimeLabel;

        public override string Example => Strings.ParameterMethodPeriodStartTimeExample;

        protected override string BaseDescription => Strings.ParameterMethodPeriodStartTime;

        #endregion

        #region Methods

        protected override void ApplyMethodArguments()
        {
            // Get the arguments
            var referenceArg = Arguments[Uid, Args.ReferencePeriods];
            // A missing reference period returns before any setting, so trimming also stays unset.
            if (referenceArg == null)
            {
                return;
            }
            // Trimming is set even though this class adds no marker type filter. Only the first
            // reference-period value is read afterwards.
            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(referenceArg.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Period.From();
        #endregion
    }
}
