/*
 * Sets up a marker-type calculation whose result is a duration. The parameterless constructor
 * fills the arguments from the MarkerShortestDuration definition, and CreateBaseMethod supplies
 * the shortest-duration period method. ApplyMethodArguments then narrows that Method by marker
 * types and by the reference period read from the arguments. Clone copies only the arguments, so
 * the copy gets its Method state from those arguments.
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
    public class MarkerShortestDuration : MethodModel
    {
        #region Constructors

        /// <summary>
        /// Chains to the arguments constructor, so both constructors end in the same base call.
        /// </summary>
        public MarkerShortestDuration() : this(new MethodArguments(Methods.MarkerShortestDuration)) { }

        public MarkerShortestDuration(MethodArguments arguments) : base(arguments) { }
        #endregion

        #region Properties

        public override MethodModel Clone() => new MarkerShortestDuration(Arguments.Clone());

        public override MethodOutputType OutputType => MethodOutputType.Duration;

        public override MethodModelType Type => MethodModelType.Marker;

        public override string Label => Strings.ParameterMethodShortestDurationLabel;

        public override string Example => Strings.ParameterMethodShortestDurationExample;

        protected override string BaseDescription => Strings.ParameterMethodShortestDurationDefinitionFormat;

        #endregion

        #region Methods

        protected override void ApplyMethodArguments()
        {
            // Get the arguments
            var markerArg = Arguments[Uid, Args.Markers];
            var referenceArg = Arguments[Uid, Args.ReferencePeriods];
            // Both arguments are required. If either is missing, the method returns before
            // touching Method, so no half-set filter is left behind.
            if (markerArg == null || referenceArg == null)
            {
                return;
            }
            // Warning: Order of listing the markers matters, they should be assigned in the same order as in argument definition
            Method.Filter.Marker.Types.By(markerArg.Values);
            // Every marker value goes to the type filter, but only the first reference-period
            // value is used. No trimming or period relation is set, unlike MarkerTotalDuration.
            Method.Reference.Periods.Names.By(referenceArg.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod() => MethodDefBuilder.Period.ShortestDuration();
        #endregion
    }
}
