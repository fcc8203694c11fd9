using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;

using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using MarkerBasedFilter = BraneRix.ParameterLibrary.Core.MarkerBasedFilter;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Marker method that reports what share of a named period is covered by markers of the chosen
    /// types, computed from the period duration percentage builder.
    /// </summary>
    public class MarkerDurationPercentage : MethodModel
    {

        // Attempts to mirror definition in DB
        //
        //  reference
        //    period
        //      names:              [period_name]
        //      collapse:           true
        //      durationPercentage: {}

        // Runtime definition:
        // * operation is percentage of overlap duration over period in seconds
        // * operation item matches periods using name
        // * filter options:
        //   - marker types contributing to overlap

        // UI definition:
        // * only present overlap duration in percent
        // * only use name or label to match periods
        // * only apply marker types to period duration contribution


        #region Construction

        public MarkerDurationPercentage() : this(new MethodArguments(1091622545))
        {

        }

        public MarkerDurationPercentage(MethodArguments arguments) : base(arguments)
        {

        }

        public override MethodModel Clone()
        {
            // Arguments are cloned so the copy does not share argument state with this instance.
            return new MarkerDurationPercentage(Arguments.Clone());
        }

        #endregion

        public override MethodOutputType OutputType => MethodOutputType.Percentage;

        public override MethodModelType Type => MethodModelType.Marker;

        public override string Label => Strings.ParameterMethodEventDurationPercentageLabel;

        public override string Example => Strings.ParameterMethodEventDurationPercentageExample;

        protected override string BaseDescription => Strings.ParameterMethodEventDurationPercentageDefinitionFormat;

        protected override void ApplyMethodArguments()
        {
            // Both arguments are looked up under this method's Uid; the fixed values below are
            // applied only when both are present.
            var mt = Arguments[Uid, 1091614548];
            var pn = Arguments[Uid, 1091623881];

            // Early exit if fixed method values are not set
            if (mt == null || pn == null) return;

            // Guaranteed fixed values
            Method.Reference.Periods.Names.By(pn.Values[0]);
            // All selected marker type values are applied, while only the first period name value
            // is used.
            Method.Filter.Marker.Types.By(mt.Values);
            // Trimming keeps marker time outside the period from counting, so the covered share
            // cannot exceed the period itself.
            Method.Filter.Marker.TrimAtBoundaries = true;
            // Markers that only partly overlap the period still contribute, with just their
            // overlapping part counted once trimmed.
            Method.Filter.Marker.PeriodRelation = MarkerBasedFilter.Relation.Overlaps;
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.DurationPercentage();
        }

    }
}
