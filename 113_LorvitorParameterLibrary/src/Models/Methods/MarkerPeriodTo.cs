using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;

using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using MarkerBasedFilter = BraneRix.ParameterLibrary.Core.MarkerBasedFilter;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Marker method that reports the end time of the named period, filtered by the chosen marker
    /// types.
    /// </summary>
    public class MarkerPeriodTo : MethodModel
    {

        // Attempts to mirror definition in DB
        //
        //  reference
        //    period
        //      names:    [period_name]
        //      collapse: true
        //      to:       {}

        // Runtime definition:
        // * operation is period end time
        // * operation item matches periods using name
        // * filter options:
        //   - marker types

        // UI definition:
        // * only present DateTime
        // * only use name or label to match periods


        #region Construction

        public MarkerPeriodTo() : this(new MethodArguments(1091619584))
        {

        }

        public MarkerPeriodTo(MethodArguments arguments) : base(arguments)
        {

        }

        public override MethodModel Clone()
        {
            // The copy gets its own cloned arguments rather than sharing this instance's.
            return new MarkerPeriodTo(Arguments.Clone());
        }

        #endregion

        /// <summary>
        /// Output is a point in time, so it is shown as a DateTime rather than a number.
        /// </summary>
        public override MethodOutputType OutputType => MethodOutputType.DateTime;

        public override MethodModelType Type => MethodModelType.Marker;

        public override string Label => Strings.ParameterMethodPeriodToLabel;

        public override string Example => Strings.ParameterMethodPeriodToExample;

        protected override string BaseDescription => Strings.ParameterMethodPeriodToDefinitionFormat;

        protected override void ApplyMethodArguments()
        {
            // Both arguments must be present; otherwise the base method is left without a period
            // name or marker type filter.
            var mt = Arguments[Uid, 1091614548];
            var pn = Arguments[Uid, 1091623881];

            // Early exit if fixed method values are not set
            if (mt == null || pn == null) return;

            // Guaranteed fixed values
            Method.Filter.Marker.Types.By(mt.Values);
            // Only the first period name value is used; any further names in the argument are
            // ignored.
            Method.Reference.Periods.Names.By(pn.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Period.To();

    }
}
