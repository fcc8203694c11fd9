using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;

using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using MarkerBasedFilter = BraneRix.ParameterLibrary.Core.MarkerBasedFilter;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Marker method that reports the duration in seconds of the longest matching period, using the
    /// longest duration builder.
    /// </summary>
    public class MarkerLongestDuration : MethodModel
    {

        // Attempts to mirror definition in DB
        //
        //  reference
        //    period
        //      names:              [period_name]
        //      collapse:           false
        //      sortDesc:           true
        //      takeOne:            true
        //      durationSeconds:    {}

        // Runtime definition:
        // * operation is duration in seconds
        // * operation item matches periods using name
        // * filter options:
        //   - marker types

        // UI definition:
        // * only present duration in seconds
        // * only use name or label to match periods
        // * only apply marker types to period duration contribution


        #region Construction

        public MarkerLongestDuration() : this(new MethodArguments(1091623036))
        {

        }

        /// <summary>
        /// Receives previously stored arguments, for example when cloning or restoring a saved
        /// method.
        /// </summary>
        public MarkerLongestDuration(MethodArguments arguments) : base(arguments)
        {

        }

        public override MethodModel Clone()
        {
            // Arguments are cloned so edits to the copy leave this method's arguments untouched.
            return new MarkerLongestDuration(Arguments.Clone());
        }

        #endregion


        public override MethodOutputType OutputType => MethodOutputType.Duration;

        public override MethodModelType Type => MethodModelType.Marker;

        public override string Label => Strings.ParameterMethodLongestDurationLabel;

        public override string Example => Strings.ParameterMethodLongestDurationExample;

        protected override string BaseDescription => Strings.ParameterMethodLongestDurationDefinitionFormat;


        protected override void ApplyMethodArguments()
        {
            // Same marker type and period name argument ids as the other marker methods; both must
            // be present before any filter is set.
            var mt = Arguments[Uid, 1091614548];
            var pn = Arguments[Uid, 1091623881];

            // Early exit if fixed method values are not set
            if (mt == null || pn == null) return;

            // Guaranteed fixed values
            Method.Filter.Marker.Types.By(mt.Values);
            // Only the first period name value is used, although several may be stored.
            Method.Reference.Periods.Names.By(pn.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Period.LongestDuration();

    }
}
