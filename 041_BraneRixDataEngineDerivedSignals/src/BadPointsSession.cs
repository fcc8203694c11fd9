/*
 * Counts the NaN samples in each epoch of the source and returns one value per requested epoch.
 * The value is a raw count, or, when relative, the percentage of the epoch's samples that are NaN.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using BraneRix.DataEngine.DerivedSignals.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals;

namespace BraneRix.DataEngine.DerivedSignals {
  internal class BadPointsSession : DerivedEpochSession {

    private bool _relative;

    public BadPointsSession(ISession session, TimeSpan epochSize, bool relative, bool hasInvalidValues)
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
          // Example: 5 NaN values in a 200-sample epoch give 2.5 when relative and 5 otherwise;
          // Math.Min caps the percentage at 100.
          if (_relative) {
            results.Add(Math.Min(100, 100 * ((double)count / (double)(data.Length))));
          }
          else {
            results.Add(count);
          }
        }
        else {
          // An empty epoch still adds a 0, so the result always has length entries.
          results.Add(0);
        }
      }

      return results.ToArray();
    }
  }
}
