using System;

namespace BraneRix.SignalProcessing.IPP
{
    /// <summary>
    /// Functionality for converting signals to other forms, such as the frequency domain (fft).
    /// </summary>
    public class Transform
    {
        public Transform()
        {
        }

        /// <summary>
        /// Hint option
        /// </summary>
        public enum IppsTransformHint
        {
            /// <summary>
            /// The values 0, 1 and 2 match the order of the private HintOp in Statistics.
            /// </summary>
            ippAlgHintNone,
            ippAlgHintFast,
            ippAlgHintAccurate
        }

        /// <summary>
        /// Transform flags
        /// </summary>
        [Flags]
        public enum IppsTransformFlags
        {
            /// <summary>
            /// These are single-bit values. The Flags attribute allows them to be combined with a
            /// bitwise OR, such as DivideForwardByN | DivideInverseByN, which equals 3.
            /// </summary>
            DivideForwardByN = 1,
            DivideInverseByN = 2,
            DivideForwAndInvWithSquareRootN = 4,
            NoScaling = 8
        };
    }
}
