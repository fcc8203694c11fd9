/*
 * Turns a source into one value per epoch: the minimum of that epoch's samples. ReadSamples treats
 * index and length as epoch numbers, reads each epoch through the base class and reduces it with
 * Maths.Min.
 */
using System;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using System.Collections.Generic;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    class MinSession : DerivedEpochSession
    {
        public MinSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> values = new List<double>();

            // Empty epochs before the session's end yield NaN, so each value keeps its epoch index.
            for (long i = index; i < index + length; i++)
            {
                double[] epoch = ReadEpochSamples(i, options);
                if (epoch.Length != 0)
                {
                    values.Add(Maths.Min(new DoubleVector(epoch)));
                }
                else if (i < NumberOfSamples)
                {
                    values.Add(double.NaN);
                }
            }

            // Empty epochs at or past NumberOfSamples add nothing, so the array can be shorter
            // than the requested length.
            double[] output = new double[values.Count];
            values.CopyTo(output);
            return output;
        }
    }
}
