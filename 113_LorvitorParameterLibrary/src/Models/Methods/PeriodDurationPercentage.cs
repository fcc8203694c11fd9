/*
 * Sets up a period-type calculation that returns a percentage, starting from the
 * duration-percentage period method. The only argument it reads is the reference period, which
 * names the period the method works on. No marker types, trimming or signal location are set here.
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
    public class PeriodDurationPercentage : MethodModel
    {
        #region Constructors

        /// <summary>
        /// The arguments object is built from the PeriodDurationPercentage definition as the
        /// argument expression, before the base constructor runs.
        /// </summary>
        public PeriodDurationPercentage() : this(new MethodArguments(Methods.PeriodDurationPercentage)) { }

        public PeriodDurationPercentage(MethodArguments arguments) : base(arguments) { }
        #endregion

        #region Properties

        public override MethodModel Clone() => new PeriodDurationPercentage(Arguments.Clone());

        public override MethodOutputType OutputType => MethodOutputType.Percentage;

        public override MethodModelType Type => MethodModelType.Period;

        public override string Label => Strings.ParameterMethodDurationPercentageLabel;

        public override string Example => Strings.ParameterMethodDurationPercentageExample;

        protected override string BaseDescription => Strings.ParameterMethodDurationPercentageDefinitionFormat;

        #endregion

        #region Methods

        protected override void ApplyMethodArguments()
        {
            // Get the arguments
            var referenceArg = Arguments[Uid, Args.ReferencePeriods];
            // Without a reference-period argument, the method keeps the definition
            // CreateBaseMethod produced.
            if (referenceArg == null)
            {
                return;
            }
            // Only the first value is used, even if several reference periods are listed. Unlike
            // the other period methods, TrimAtBoundaries is left unset.
            Method.Reference.Periods.Names.By(referenceArg.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Period.DurationPercentage();
        #endregion
    }
}
