/*
 * Three epoch-based derived sessions each reduce the samples of every epoch, as returned by the
 * base class's ReadEpochSamples, to one value: the mean, the maximum or the minimum. ReadSamples
 * treats index and length as epoch indices and walks epochs index to index+length-1.
 * AverageSession and MinSession drop empty epochs, so their result can be shorter than length and
 * later values shift left. MaxSession instead writes NaN for empty epochs below NumberOfSamples.
 * For example, reading epochs 10 to 12 with epoch 11 empty and NumberOfSamples 20 gives Max [m10,
 * NaN, m12] but Average [a10, a12].
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Calculates the average value of an epoch (1 second).
    /// </summary>
    public class AverageSession : DerivedEpochSession
    {
        public AverageSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            var epochs = new List<double>();

            for (var i = index; i < index + length; i++)
            {
                var datas = ReadEpochSamples(i, options);
                // An epoch with no samples adds nothing, so the output lines up with epoch indices
                // only until the first empty epoch.
                if (datas.Length != 0)
                {
                    epochs.Add(Maths.Mean(new DoubleVector(datas)));
                }
            }

            var dataList = new double[epochs.Count];
            epochs.CopyTo(dataList);

            return dataList;
        }
    }

    /// <summary>
    /// Calculates max values of an epoch (1 second).
    /// </summary>
    public class MaxSession : DerivedEpochSession
    {
        public MaxSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
        }

        /// <summary>
        /// Unlike AverageSession, empty epochs before the session's end yield NaN, so each value
        /// keeps its epoch index.
        /// </summary>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            var epochs = new List<double>();

            for (var i = index; i < index + length; i++)
            {
                var datas = ReadEpochSamples(i, options);
                if (datas.Length != 0)
                {
                    epochs.Add(Maths.Max(new DoubleVector(datas)));
                }
                else if (i < NumberOfSamples)
                {
                    // Epochs at or past NumberOfSamples are left out, so a read past the end still
                    // returns a shorter array.
                    epochs.Add(double.NaN);
                }
            }

            var dataList = new double[epochs.Count];
            epochs.CopyTo(dataList);

            return dataList;
        }
    }

    /// <summary>
    /// Calculates the min value of an epoch (1 second).
    /// </summary>
    public class MinSession : DerivedEpochSession
    {
        public MinSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            var epochs = new List<double>();

            for (var i = index; i < index + length; i++)
            {
                var datas = ReadEpochSamples(i, options);
                if (datas.Length != 0)
                {
                    // Min is only called after the emptiness check above, so Maths.Min never
                    // receives an empty vector.
                    epochs.Add(Maths.Min(new DoubleVector(datas)));
                }
            }

            var dataList = new double[epochs.Count];
            epochs.CopyTo(dataList);

            return dataList;
        }
    }
}
