using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    internal class PeriodogramPowerbandSession : DerivedEpochSession
    {
        private PowerbandInfo _info;
        private Powerbands _powerbands;

        private double _bandwidth = 1;

        /// <summary>
        /// Periodogram Powerband session
        /// </summary>
        /// <param name="session"></param>
        /// <param name="epochSize"></param>
        /// <param name="info"></param>
        /// <param name="fftOrder"></param>
        /// <param name="overlap"></param>
        /// <param name="windowType"></param>
        /// <param name="hasInvalidValues">Specifies if has invalid values.</param>
        public PeriodogramPowerbandSession(ISession session, TimeSpan epochSize, PowerbandInfo info, int fftOrder, double overlap, WindowType windowType, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
            _info = info;
            // The band limit is half the sampling rate, so 500 Hz gives 250 Hz.
            _bandwidth = session.SamplingRate / 2;
            // The epoch is split into FFT segments of 2 to the power fftOrder samples, overlapped
            // by the given fraction, before the band is estimated.
            _powerbands = new PeriodogramPowerbands(fftOrder, overlap, _bandwidth, windowType);
            _powerbands.AddPowerBand(info);
        }

        /// <summary>
        /// Read Powerband samples.
        /// </summary>
        /// <param name="index">Start index.</param>
        /// <param name="length">Read length.</param>
        /// <param name="options">Read options.</param>
        /// <returns>Session samples, else array if length zero.</returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> powerbands = new List<double>();

            for (long i = index; i < index + length; i++)
            {
                double[] buffer = ReadEpochSamples(i, options);

                // Only empty epochs are filtered here; too-short epochs are left to the
                // calculator, whose failures add NaN below.
                if (buffer.Length != 0)
                {
                    try
                    {
                        double[] values = _powerbands.Calculate(buffer);
                        if (_info.Relative)
                            powerbands.Add(values[0] * 100);
                        else
                            powerbands.Add(values[0]);
                    }
                    catch
                    {
                        powerbands.Add(double.NaN);
                    }
                }
            }
            double[] result = new double[powerbands.Count];
            powerbands.CopyTo(result);
            return result;
        }
    }
}
