/*
 * Counts the non-NaN samples in each epoch of the source and returns one value per requested
 * epoch. The value is a raw count, or, when relative, the percentage of samples that are not NaN.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using BraneRix.DataEngine.DerivedSignals.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals;

namespace BraneRix.DataEngine.DerivedSignals {
  internal class GoodPointsSession : DerivedEpochSession {

    private bool _relative;

    public GoodPointsSession(ISession session, TimeSpan epochSize, bool relative, bool hasInvalidValues)
      : base(session, epochSize, hasInvalidValues) {
      _relative = relative;
    }

    public override double[] ReadSamples(long index, long length, ReadOptions options) {

      List<double> results = new List<double>();

      //Read out remainder of data points
      for (long i = index; i < index + length; i++) {

        double[] data = base.ReadEpochSamples(i, 0);
        if (data.Length > 0) {
          int count = 0;
          foreach (double val in data) {
            if (Double.IsNaN(val)) {
              count++;
            }
          }
          if (_relative) {
            // Example: 5 NaN values in a 200-sample epoch give 97.5 when relative and 195
            // otherwise.
            results.Add(Math.Min(100, 100 * (1 - ((double)count / (double)(data.Length)))));
          }
          else {
            results.Add(data.Length - count);
          }
        }
        else {
          // An empty epoch adds 0, so the output always has length entries, one per epoch.
          results.Add(0);
        }
      }

      return results.ToArray();
    }
  }
}
