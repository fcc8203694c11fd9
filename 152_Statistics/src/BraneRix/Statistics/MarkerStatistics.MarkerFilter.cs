using System;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.Statistics
{
    public partial class MarkerStatistics
    {
        /// <summary>
        /// Keeps the markers the condition holds for (e.g. <c>y =&gt; y.SymbolData == "4"</c>). Runs with the other
        /// marker conditions, after the type, value, epoch and signal filters.
        /// </summary>
        public IMarkerStatistics this[Func<Marker, bool> condition] => ApplyCondition(new MarkerFilter(condition));

        private sealed class MarkerFilter : IFindResultProvider
        {
            private readonly Func<Marker, bool> _condition;

            public MarkerFilter(Func<Marker, bool> condition)
            {
                _condition = condition;
            }

            public void Locate(IMarkerQuery markers, ISignals signals, ref IFindResult result)
            {
                var condition = _condition;
                result.RemoveIf(m => !condition(m));
            }
        }
    }
}
