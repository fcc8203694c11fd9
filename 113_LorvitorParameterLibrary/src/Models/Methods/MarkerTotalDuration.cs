/*
 * Sets up a marker-type calculation whose result is a duration, built on the period total-duration
 * method. ApplyMethodArguments sets the marker types, trimming at boundaries, the overlap relation
 * and the reference period from the stored arguments. It uses the same argument pair and early
 * return as MarkerShortestDuration, with two extra filter settings. Clone copies the arguments
 * only.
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
    public class MarkerTotalDuration : MethodModel
    {
        #region Constructors

        public MarkerTotalDuration() : this(new MethodArguments(Methods.MarkerTotalDuration)) { }

        public MarkerTotalDuration(MethodArguments arguments) : base(arguments) { }
        #endregion

        #region Properties

        public override MethodModel Clone() => new MarkerTotalDuration(Arguments.Clone());

        public override MethodOutputType OutputType => MethodOutputType.Duration;

        public override MethodModelType Type => MethodModelType.Marker;

        public override string Label => Strings.ParameterMethodTotalDurationOfEventsLabel;

        public override string Example => Strings.ParameterMethodTotalDurationOfEventsExample;

        protected override string BaseDescription => Strings.ParameterMethodTotalDurationOfEventsDefinitionFormat;

        #endregion

        #region Methods

        protected override void ApplyMethodArguments()
        {
            // Get the arguments
            var markerArg = Arguments[Uid, Args.Markers];
            var referenceArg = Arguments[Uid, Args.ReferencePeriods];
            // Markers and reference periods are both required. When either is missing, trimming
            // and the overlap relation stay as the base method built them.
            if (markerArg == null || referenceArg == null)
            {
                return;
            }
            // Warning: Order of listing the markers matters, they should be assigned in the same order as in argument definition
            Method.Filter.Marker.Types.By(markerArg.Values);
            // Together with the Overlaps relation on the next line, this configures how markers
            // that cross the reference period's edges are handled. MarkerShortestDuration sets
            // neither flag.
            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Filter.Marker.PeriodRelation = MarkerBasedFilter.Relation.Overlaps;
            Method.Reference.Periods.Names.By(referenceArg.Values[0]);
        }

        /// <summary>
        /// Same builder call as PeriodTotalDuration. This class differs only in the marker type
        /// filter and overlap settings applied above.
        /// </summary>
        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Period.TotalDuration();
        #endregion
    }
}
