using Lorvitor.ComponentModel;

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
    }
}
