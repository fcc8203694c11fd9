// Written from its callers: the pulse handler of PulseWaveAmplitudeSignal's processing state, worked out from its
// fields and caller: each pulse the locator finds
// carries its amplitude (peak minus trough); the output holds the mean of the last three amplitudes from the
// previous pulse up to this one, at the source's rate.
using System.Linq;
using BraneRix.DetectorLibrary.SignalProcessors;

internal sealed partial class PulseWaveAmplitudeSignal
{
    private sealed partial class PulseProcessingState
    {
        private int amplitudes;

        public void HandlePlethFound(object sender, PlethLocator.PlethLocatorEventArgs e)
        {
            shortHistory.AddData(e.Value);
            amplitudes = System.Math.Min(amplitudes + 1, shortHistory.Length);
            lastValue = shortHistory.Array.Skip(shortHistory.Length - amplitudes).Average();
            if (e.Index > startIndex)
            {
                owner.WriteSamples(Enumerable.Repeat(lastValue, (int)(e.Index - startIndex)).ToArray());
                startIndex = e.Index;
            }
        }
    }
}
