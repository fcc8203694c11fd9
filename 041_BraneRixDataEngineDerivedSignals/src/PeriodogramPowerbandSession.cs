/*
 * Computes one periodogram band power for each epoch of a source session. The constructor builds a
 * PeriodogramPowerbands whose bandwidth is half the sampling rate and adds the single band
 * described by info. ReadSamples reads each epoch in turn and keeps the first element of
 * Calculate's result, multiplied by 100 when the band is relative. An epoch whose calculation
 * throws contributes NaN.
 */
using System;
using System.Collections.Generic;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DataEngine.DerivedSignals
{
    class PeriodogramPowerbandSession : DerivedEpochSession
    {
        PowerbandInfo _info;
        Powerbands _powerbands;
        double _bandwidth = 1.0;

        public PeriodogramPowerbandSession(ISession session, TimeSpan epochSize, PowerbandInfo info, int fftOrder,double overlap, WindowType windowType, bool hasInvalidValues)
            : base(session,epochSize,hasInvalidValues)
        {
            _info = info;
            // Replaces the initial 1.0 with half the sampling rate. For example, a 256 Hz source
            // gives 128.
            _bandwidth = session.SamplingRate / 2.0;

            _powerbands = new PeriodogramPowerbands(fftOrder, overlap, _bandwidth, windowType);
            _powerbands.AddPowerBand(info);
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> output = new List<double>();

            for (long n = index; n < index + length; n++)
            {
                // Read epoch of data
                double[] samples = this.ReadEpochSamples(n, options);

                // Empty epochs add nothing, so the output can be shorter than length.
                if (samples.Length > 0)
                {
                    try
                    {
                        double[] result = _powerbands.Calculate(samples);

                        if (_info.Relative)
                            output.Add(result[0] * 100);
                        else
                            output.Add(result[0]);
                    }
                    catch
                    { 
                        // A failed epoch still takes its slot as NaN, so the values after it keep
                        // their positions.
                        output.Add(double.NaN);
                    }
                }
            }

            double[] array = new double[output.Count];
            output.CopyTo(array);
            return array;
        }
    }
}
