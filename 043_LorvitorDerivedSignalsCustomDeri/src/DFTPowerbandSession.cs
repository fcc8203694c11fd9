/*
 * Turns each epoch of a source session into one power value for a single frequency band. The
 * constructor builds a DFT band calculator covering zero up to half the sampling rate and
 * registers the one band. ReadSamples then reads epoch by epoch, computes that band and scales
 * relative results to percent.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    internal class DFTPowerbandSession : DerivedEpochSession
    {
        private PowerbandInfo _info;
        private Powerbands _powerbands;
        private double _bandwidth = 1;

        /// <summary>
        /// DFT Powerband session
        /// </summary>
        /// <param name="session"></param>
        /// <param name="epochSize"></param>
        /// <param name="info"></param>
        /// <param name="windowType"></param>
        /// <param name="hasInvalidValues">Specifies if has invalid values.</param>
        public DFTPowerbandSession(ISession session, TimeSpan epochSize, PowerbandInfo info, WindowType windowType, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
            _info = info;
            // The upper frequency limit is half the sampling rate, e.g. a 256 Hz source gives 128.
            _bandwidth = session.SamplingRate / 2;
            _powerbands = new FFTPowerbands(_bandwidth, windowType, true);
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
                // Epochs too short for the calculator, empty ones included, add nothing, so the
                // result can hold fewer values than length asks for.
                if (buffer.Length >= _powerbands.MinimumSampleSize)
                {
                   
                    try
                    {
                        // Only one band was registered, so its result sits at index 0; a relative
                        // value of 0.25 is stored as 25.
                        double[] values = _powerbands.Calculate(buffer);
                        if (_info.Relative)
                            powerbands.Add(values[0] * 100);
                        else
                            powerbands.Add(values[0]);
                    }
                    catch
                    {
                        // A failed calculation still fills the epoch's slot, with NaN.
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
