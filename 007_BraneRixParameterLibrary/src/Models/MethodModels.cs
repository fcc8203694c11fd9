/*
 * Holds a fixed catalogue of method model instances, one for each kind of calculation, created
 * once in the constructor. Callers can enumerate the catalogue directly, take it in construction
 * order through List, or take it ordered by Label through ListSorted. All three paths hand out the
 * same instances held in the array. A caller that wants its own copy can use the Clone each model
 * provides, which wraps a clone of that model's arguments.
 */
using System.Collections;
using System.Collections.Generic;
using BraneRix.ParameterLibrary.Models.Methods;
using System.Linq;

namespace BraneRix.ParameterLibrary.Models
{
    public class MethodModels : IEnumerable<MethodModel>
    {
        /// <summary>
        /// Assigned only in the constructor. The order written there is the order that List and
        /// enumeration return.
        /// </summary>
        private readonly IEnumerable<MethodModel> _items;

        public MethodModels()
        {
            _items = new MethodModel[]
            {
                new MarkerAverageDuration(),
                new MarkerCount(),
                new MarkerCountPerHour(),
                new MarkerCountPercentageOfReference(),
                new MarkerCountPercentage(),
                new MarkerDurationPercentage(),
                new MarkerLongestDuration(),
                new MarkerTotalDuration(),
                new MarkerPeriodFrom(),
                new MarkerDurationFrom(),
                new MarkerPeriodTo(),
                new MarkerShortestDuration(),
                new PeriodTotalDuration(),
                new PeriodDurationPercentage(),
                new PeriodStartTime(),
                new PeriodStopTime(),
                new SignalAverageValue(),
                new SignalStdValue(),
                new SignalMedianValue(),
                new SignalCentileValue(),
                new SignalMinimumValue(),
                new SignalMaximumValue(),
                new SignalEpochAverageDrop(),
                new SignalEpochMaxDrop(),
                new SignalEpochMaxMax(),
                new SignalEpochMaxMin(),
                new SignalEpochMinDrop(),
                new SignalEpochMinMax(),
                new SignalEpochMinMin(),
                new SignalEpochAverageMax(),
                new SignalEpochAverageMin(),
                new SignalTotalDuration(),
                new SignalTotalDurationPercentage()
            };
        }

        /// <summary>
        /// OrderBy is deferred, so the sort runs each time the result is enumerated. It is also
        /// stable, so two models with equal labels keep their constructor order.
        /// </summary>
        public IEnumerable<MethodModel> ListSorted()
        {
            return List().OrderBy(m => m.Label);
        }

        public IEnumerable<MethodModel> List()
        {
            return _items;
        }
        public IEnumerator<MethodModel> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary>
        /// The non-generic IEnumerable member, which forwards to the generic enumerator above.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
