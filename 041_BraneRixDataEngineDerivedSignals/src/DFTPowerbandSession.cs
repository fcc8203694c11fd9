/*
 * Computes one DFT band-power value per epoch for a single band. The constructor builds a
 * DFTPowerbands calculator up to half the sampling rate and adds the band. ReadSamples then runs
 * each long enough epoch through that calculator.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine.DerivedSignals {
  internal class DFTPowerbandSession : DerivedEpochSession {

    private double _bandwidth = 1;
    private PowerbandInfo _info;
    private Powerbands _powerbands;

    public DFTPowerbandSession(ISession session, TimeSpan epochSize,
      PowerbandInfo info, WindowType windowType, bool hasInvalidValues)
      : base(session, epochSize, hasInvalidValues) {

      _info = info;

      // Half the sampling rate; for example, 256 Hz gives 128 Hz as the calculator's upper
      // frequency.
      _bandwidth = (session.SamplingRate / 2);
      _powerbands = new DFTPowerbands(_bandwidth, windowType, true);
      _powerbands.AddPowerBand(info);
    }

    public override double[] ReadSamples(long index, long length, ReadOptions options) {
      List<double> values = new List<double>();

      for (long i = index; i < index + length; i++) {

        double[] data = base.ReadEpochSamples(i, options);

        // Epochs below the calculator's minimum size, and epochs whose calculation throws, add
        // nothing, so the result can hold fewer than length values.
        if (data.Length >= _powerbands.MinimumSampleSize) {
          try {
            double[] results = _powerbands.Calculate(data);

            if (_info.Relative) {
              // results[0] is the one band added in the constructor; relative values are
              // multiplied by 100 to give a percentage.
              values.Add(results[0] * 100);
            }
            else {
              values.Add(results[0]);
            }
          }
          catch {
          }
        }
      }
      double[] resultData = new double[values.Count];
      values.CopyTo(resultData);
      return resultData;
    }
  }
}
