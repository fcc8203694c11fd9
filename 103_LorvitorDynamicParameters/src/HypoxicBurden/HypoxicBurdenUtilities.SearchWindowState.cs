namespace Lorvitor.DynamicParameters.HypoxicBurden
{
    public static partial class HypoxicBurdenUtilities
    {
        /// <summary>
        /// The other half of SearchWindowState, written from ComputeSearchWindow, its caller: a
        /// lower score wins, and double.MaxValue (which IndexOfMin skips) marks an index that
        /// cannot be chosen. The curve is centred on the event end (halfLength).
        /// </summary>
        private sealed partial class SearchWindowState
        {
            /// <summary>The trough (desaturation nadir) follows the event end.</summary>
            public bool IsTroughCandidate(int index) => index >= halfLength;

            /// <summary>The lowest saturation is the trough.</summary>
            public double TroughScore(int index) => filteredSignal[index];

            /// <summary>The highest peak before the trough starts the window.</summary>
            public double StartPeakScore(int index) => index < firstPeakIndex ? -filteredSignal[index] : double.MaxValue;

            /// <summary>The highest peak after the trough stops the window.</summary>
            public double StopPeakScore(int index) => index > firstPeakIndex ? -filteredSignal[index] : double.MaxValue;
        }
    }
}
