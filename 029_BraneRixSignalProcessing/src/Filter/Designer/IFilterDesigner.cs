/*
 * Defines the choices for filter design, FIR or IIR and one of four cutoff shapes, plus a designer
 * whose Create and FilterSpecs both yield a read-only spec bundle. The bundle holds sampling and
 * cutoff frequencies, ripple, attenuation and transition targets, window, order, and numerator and
 * denominator coefficients.
 */
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Filter.Designer
{
    public enum FilterType
    {
        FIR,
        IIR,
    }
    
    public enum FilterCutoffType
    {
        LowPass,
        HighPass,
        BandPass,
        BandStop,
    }

    public interface IFilterDesigner
    {
        IFilterSpecs Create();
        IFilterSpecs FilterSpecs { get; }
    }

    public interface IFilterSpecs
    {
        double          SamplingFrequency       { get; }
        double          HighCutoffFrequency     { get; }
        double          LowCutoffFrequency      { get; }
        double          CutoffFrequency         { get; }
        double          PassbandRipples         { get; }
        double          StopBandAttenuation     { get; }
        double          TransitionBandwidth     { get; }
        
        FilterCutoffType CutoffType             { get; }
        FilterType      Type                    { get; }
        WindowType      Window                  { get; }
        int             Order                   { get; }
        /// <summary>
        /// The coefficients are plain arrays here, while IFilter exposes its own as DoubleVector.
        /// </summary>
        double[]        Numerator               { get; }
        double[]        Denumerator             { get; }
    }
}
