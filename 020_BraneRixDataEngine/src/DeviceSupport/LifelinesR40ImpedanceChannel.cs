/*
 * Impedance channel that holds one epoch of raw samples and reports Amplitude as the Span of those
 * samples after a notch filter at the configured powerline frequency. Callers fill Data, and each
 * Amplitude read runs the whole array through the filter again.
 */
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using Maths = BraneRix.SignalProcessing.Maths;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class LifelinesR40ImpedanceChannel : ImpedanceValue
    {
        public LifelinesR40ImpedanceChannel(int channelNumber, string label, int epochSize, double samplingRate) : base(channelNumber, label)
        {
            // The buffer starts as zeros of epoch length; assigning a different array changes what
            // Amplitude measures.
            Data = new double[epochSize];

            _filter = NotchFilterDesigner.CreateNotchFilter(samplingRate, Constants.Settings.PowerlineFilter, 0.9);
        }

        private readonly IFilter _filter;

        public double[] Data
        { get; set; }

        public double Amplitude
        {
            get { return Maths.Span(FilteredData); }
        }

        private double[] FilteredData
        {
            get { return (double[])_filter.Process(Data); }
        }
    }
}
