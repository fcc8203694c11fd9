/*
 * Computes a K-weighted derivative of a thorax/abdomen mix. The session counts as online only when
 * every source session is. ReadSamples reads count + 1 thorax and abdomen samples and fetches the
 * matching stretch of the K session by time. Each derivative of 0.7·thorax + 0.3·abdomen, scaled
 * by the rounded sampling rate, is then multiplied by Correction applied to that sample's K value.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;

internal sealed partial class WeightedDifferenceSession : MultipleInputSession
{
    private readonly Lorvitor.ComponentModel.ISession _abdomenSession;
    private readonly Lorvitor.ComponentModel.ISession _calibrationK;

    public override bool IsOnline
    {
        get
        {
            return this.SourceSessions.All(_ => _.IsOnline);
        }
    }
    #region Constructor

    public WeightedDifferenceSession(Lorvitor.ComponentModel.ISession thoraxSession, Lorvitor.ComponentModel.ISession abdomenSession, Lorvitor.ComponentModel.ISession K)
        : base(new Lorvitor.ComponentModel.ISession[] { thoraxSession, abdomenSession, K })
    {
        _abdomenSession = abdomenSession;
        _calibrationK = K;
    }

    #endregion

    #region Methods

    public override double[] ReadSamples(long position, long count, Lorvitor.ComponentModel.ReadOptions readOptions)
    {
        var tcoefft = 0.7;
        // Rounding the rate, e.g. 25 Hz to 25, turns a per-sample difference into a per-second
        // rate.
        var updateratio = Math.Round(this.SamplingRate);
        var tSample = base.GetSessionSamples(0, position, count + 1, readOptions);
        var abdomenSample = base.GetSessionSamples(1, position, count + 1, readOptions);
        var subSignalSample = 0.0;
        var inspCalibConstant = 1.0;
        int resamplingOffset = 0;
        double[] result = null;

        var n = Math.Min(abdomenSample.Length, tSample.Length);

        if (_calibrationK != null)
        {
            // The ratio is how many output samples fall on one K sample; e.g. 25 Hz over a 1 Hz K
            // gives 25. Without K it stays 1 and every sample uses Correction(0).
            inspCalibConstant = updateratio / _calibrationK.SamplingRate;
            // Positions are relative to this session's start, so they are turned into times
            // through the abdomen session's index of StartTime; those times then give the K
            // indices for position through position + n.
            var idxt = _abdomenSession.DateToIndex(this.StartTime);
            var tdatetime = _abdomenSession.IndexToDate(idxt + position);
            var tdatetime2 = _abdomenSession.IndexToDate(idxt + position + n);

            if (_calibrationK != null)
            {
                var preciseidx = _calibrationK.DateToPreciseIndex(tdatetime);
                var kStartIdx = _calibrationK.DateToIndex(tdatetime);
                var kEndIdx = (int)(_calibrationK.DateToIndex(tdatetime2) - kStartIdx);

                result = _calibrationK.ReadSamples(kStartIdx, kEndIdx + 1, readOptions);

                var lsample = preciseidx * inspCalibConstant;

                // The offset is the rounded scaled precise index modulo the ratio; e.g. precise
                // index 3.4 with ratio 25 gives 85 % 25 = 10, so output i uses K index floor((i +
                // 10) / 25) within the block read.
                resamplingOffset = (int)System.Math.Round(lsample) % (int)System.Math.Round(inspCalibConstant);
            }
        }

        if (n > 1)
        {
            var results = new double[n - 1];

            for (int i = 0; i < results.Length; i++)
            {
                subSignalSample = 0.0;

                if (result != null)
                {
                    var idx = (int)Math.Floor((i + resamplingOffset) / inspCalibConstant);

                    // Indices outside the K block leave the Correction input at 0.
                    if (idx >= 0 && idx < result.Length)
                    {
                        subSignalSample = result[idx];
                    }
                }

                var m = this.Correction(subSignalSample);

                // For example, thorax rising 1→2 and abdomen 0→1 at rate 25 give (1.7 − 0.7)·25 =
                // 25.
                var derivative = (((1 - tcoefft) * abdomenSample[i + 1]) + (tcoefft * tSample[i + 1]) - (((1 - tcoefft) * abdomenSample[i]) + (tcoefft * tSample[i]))) * updateratio;

                results[i] = m * derivative;
            }

            return results;
        }

        return new double[0];
    }
    #endregion
}
