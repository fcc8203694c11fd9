/*
 * Names the four spectral processing methods an export can use.
 */
using BraneRix.ComponentModel;

namespace BraneRix.SpectrumExport
{
    public enum ProcessingMethod 
    {
        FFT,
        DFT,
        Periodogram,
        ARSpectrum,
    }
}
