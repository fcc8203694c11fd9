/*
 * Classifies body position from a rotation angle in degrees and an elevation value, returning
 * Upright unless the elevation falls below a threshold set from a minimum upright angle.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class PositionCalculator
    {
        readonly double minElevationLength;

        public PositionCalculator(double minimumUprightAngle)
        {
            // cos(90° − a) equals sin(a); for a minimum upright angle of 30° the threshold is 0.5.
            minElevationLength = Math.Cos((90 - minimumUprightAngle) * Math.PI / 180);
        }

        public MarkerType Calculate(double rotationAngle, double elevationLength)
        {
            var result = FullTypes.Position.Upright;

            if (elevationLength < minElevationLength)
            {
                // Below -0.9 the result is Supine whatever the rotation; otherwise the rotation
                // picks the side, and values at or beyond ±135 fall to Prone.
                if (elevationLength < -0.9)
                {
                    result = FullTypes.Position.Supine;
                }
                else if (rotationAngle <= 45 && rotationAngle >= -45)
                {
                    result = FullTypes.Position.Supine;
                }
                else if (rotationAngle > 45 && rotationAngle < 135)
                {
                    result = FullTypes.Position.Left;
                }
                else if (rotationAngle < -45 && rotationAngle > -135)
                {
                    result = FullTypes.Position.Right;
                }
                else
                {
                    result = FullTypes.Position.Prone;
                }
            }

            return result;
        }
    }
}
