/*
 * Builds a discrete body-position stream from three gravity input sessions. Each read takes the
 * same index range from x, y and z, each offset so that index 0 falls at this session's start
 * time. The result is cut to the shortest of the three reads. Each sample becomes a code: 0
 * ambiguous, 1 right, 2 left, 3 supine, 4 prone or 5 back down. The code is chosen from the angle
 * of x/y and from a value combining the sign of z with the x/y magnitude.
 */
using System;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer.CommandLineHandlers.WmCommandLine
{
    class WatermarkGravityPositionSession : MultipleInputSession
    {
        private readonly ISession _xSession;
        private readonly ISession _ySession;
        private readonly ISession _zSession;
        private readonly long _xStartIndex;
        private readonly long _yStartIndex;
        private readonly long _zStartIndex;

        public WatermarkGravityPositionSession(ISession xSession, ISession ySession, ISession zSession)
            : base(new[] { xSession, ySession, zSession })
        {
            _xSession = xSession;
            _ySession = ySession;
            _zSession = zSession;

            // Each input may start at a different time. These offsets map index 0 of this session
            // to the same instant in every input.
            _xStartIndex = _xSession.DateToIndex(this.StartTime);
            _yStartIndex = _ySession.DateToIndex(this.StartTime);
            _zStartIndex = _zSession.DateToIndex(this.StartTime);
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            double[] xSamples = _xSession.ReadSamples(_xStartIndex + index, length, options);
            double[] ySamples = _ySession.ReadSamples(_yStartIndex + index, length, options);
            double[] zSamples = _zSession.ReadSamples(_zStartIndex + index, length, options);

            // If any input returns nothing, length2 is 0 and an empty array is returned.
            int length2 = Math.Min(Math.Min(xSamples.Length, ySamples.Length), zSamples.Length);
            if (length2 > 0)
            {
                double[] samples = new double[length2];
                for (int i = 0; i < samples.Length; i++)
                {
                    double y = ySamples[i];
                    double x = xSamples[i];
                    double wm = zSamples[i];

                    // Only the sign of z is used. Example: x=0.05, y=0 and z<0 give -1*(1-0.05) =
                    // -0.95, which is back down. With x=0, y=-1 the magnitude is 1, so sign is 0
                    // and the angle decides.
                    double sign = Math.Sign(wm) * (1 - Math.Sqrt(Math.Pow(y, 2) + Math.Pow(x, 2)));

                    // Gravity angle shifted by 90 degrees and wrapped into the range -180..180
                    double degree = Math.Atan2(y, x) * 180 / Math.PI + 90;
                    // Atan2 yields (-180,180], so after adding 90 the value lies in (-90,270]; the
                    // wrap brings it back to (-180,180]. Examples: x=0,y=-1 gives 0 (right);
                    // x=1,y=0 gives 90 (left); x=-1,y=0 gives 270, wrapped to -90 (supine);
                    // x=0,y=1 gives 180 (prone).
                    if (degree > 180)
                        degree = degree - 360;

                    // Don't use gravity if it's ambiguous
                    double pos = 0;
                    // Samples with sign of 0.7 or more keep pos 0. For example, x=y=0.1 with
                    // positive z gives 1-0.141 = 0.859.
                    if (sign < 0.7)
                    {
                        // Back down if sign is less than -0.9
                        if (sign < -0.9)
                        {
                            pos = 5; // Back Down
                        }

                        // Right if angle is around 0 degree (+/- 45)
                        else if (degree <= 45 && degree >= -45)
                        {
                            pos = 1; // Right
                        }

                        // Left if angle is around +90 degree (+/- 45)
                        else if (degree > 45 && degree < 135)
                        {
                            pos = 2; // Left
                        }

                        // Supine if angle is around -90 degree (+/- 45)
                        else if (degree < -45 && degree > -135)
                        {
                            pos = 3; // Supine
                        }

                        // Prone if angle is around +/-180 degree (+/- 45)
                        else
                        {
                            pos = 4; // Prone
                        }
                    }
                    samples[i] = pos;
                }
                return samples;
            }
            return new double[0];
        }
    }
}
