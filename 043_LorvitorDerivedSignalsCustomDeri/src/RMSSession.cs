/*
 * Turns a source into one value per epoch: the root mean square of that epoch's samples.
 * ReadSamples treats index and length as epoch numbers, reads each epoch through the base class
 * and reduces it with Maths.RMS.
 */
using System;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using System.Collections.Generic;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    class RMSSession : DerivedEpochSession
    {
        public RMSSession(ISession session, TimeSpan epochSize, bool hasInvalidValues)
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
                    values.Add(Maths.RMS(new DoubleVector(epoch)));
                }
                else if (i < NumberOfSamples)
                {
                    values.Add(double.NaN);
                }
            }

            // Empty epochs at or past NumberOfSamples add nothing, so the array can be shorter
            // than the requested length.
            return values.ToArray();
        }
    }
}
