using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.Statistics
{
    /// <summary>
    /// Pairs one signal with a predicate on double values.
    /// </summary>
    internal sealed class SignalFilter
    {
        private ISignal Signal;
        private System.Func<double, bool> Func;
        public SignalFilter(ISignal signal,
            System.Func<double, bool> func)
        {
            this.Signal = signal;
            this.Func = func;
        }

        /// <summary>
        /// The times within the periods where the signal's values pass the predicate (written from
        /// MarkerStatistics, the caller).
        /// </summary>
        public Lorvitor.ComponentModel.Periods FindMarkedEpochs(Lorvitor.ComponentModel.Periods periods) => Signal.FindPeriodsIn(periods, Func);
    }
}
