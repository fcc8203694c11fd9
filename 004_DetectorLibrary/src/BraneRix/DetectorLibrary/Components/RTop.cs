/*
 * Mutable record of one detected range: start and stop positions, the position and value of its
 * extreme, a computed value, the interval length in two forms, and flags for validity and sequence
 * boundaries. Every property is a plain get/set with no checks. Beyond its two constructors the
 * class has no behavior.
 */
using System;

namespace BraneRix.DetectorLibrary.Components
{
    public class RTop
    {
        double start; // Start of Sequence (e.g., beginning of flat, beginning of peak)
        double stop; // End of Sequence (e.g., end of flat, end of peak)
        double extremePosition; // Extreme Position (e.g., maximum value for peak)
        double extremeValue; // Value of Extreme Position (e.g., maximum value for peak)
        double computedValue; // To Be Computed (e.g., diff for flat, product for peak)
        /// <summary>
        /// Interval length as a double beside the integer intervalLength; nothing in this class
        /// keeps the two consistent.
        /// </summary>
        double intervalLengthDuration;
        int intervalLength;

        bool tTopChecked;
        bool valid; // Indicates that range is usable
        bool validComputedValue; // To Be Computed Range Information Valid Flag

        /// <summary>
        /// Sequence-boundary flags; both start false, and nothing here stops both being true at
        /// once.
        /// </summary>
        bool startOfSequence;
        bool endOfSequence;

        /// <summary>
        /// Every numeric field starts at -1 and every flag at false, so a new instance is neither
        /// Valid nor has a ValidComputedValue until a caller sets them.
        /// </summary>
        public RTop()
        {
            Start = -1;
            Stop = -1;
            ExtremePosition = -1;
            ExtremeValue = -1;
            ComputedValue = -1;
            IntervalLengthDuration = -1;
            IntervalLength = -1;
            TTopChecked = false;
            Valid = false;
            ValidComputedValue = false;
            StartOfSequence = false;
            EndOfSequence = false;
        }

        /// <summary>
        /// Copies every field through the properties; all fields are value types, so the copy
        /// shares nothing with other.
        /// </summary>
        public RTop(RTop other)
        {
            Start = other.Start;
            Stop = other.Stop;
            ExtremePosition = other.ExtremePosition;
            ExtremeValue = other.ExtremeValue;
            ComputedValue = other.ComputedValue;
            IntervalLengthDuration = other.IntervalLengthDuration;
            IntervalLength = other.IntervalLength;
            TTopChecked = other.TTopChecked;
            Valid = other.Valid;
            ValidComputedValue = other.ValidComputedValue;
            StartOfSequence = other.StartOfSequence;
            EndOfSequence = other.EndOfSequence;
        }

        /// <summary>
        /// No range checks in any property: any value, including the -1 default, is stored as
        /// given.
        /// </summary>
        public double Start
        {
            get
            {
                return start;
            }
            set
            {
                start = value;
            }
        }

        public double Stop
        {
            get
            {
                return stop;
            }
            set
            {
                stop = value;
            }
        }

        public double ExtremePosition
        {
            get
            {
                return extremePosition;
            }
            set
            {
                extremePosition = value;
            }
        }

        public double ExtremeValue
        {
            get
            {
                return extremeValue;
            }
            set
            {
                extremeValue = value;
            }
        }

        public double ComputedValue
        {
            get
            {
                return computedValue;
            }
            set
            {
                computedValue = value;
            }
        }

        public double IntervalLengthDuration
        {
            get
            {
                return intervalLengthDuration;
            }
            set
            {
                intervalLengthDuration = value;
            }
        }

        public int IntervalLength
        {
            get
            {
                return intervalLength;
            }
            set
            {
                intervalLength = value;
            }
        }

        /// <summary>
        /// Like the other flags, TTopChecked has no effect inside this class; only callers read and
        /// set it.
        /// </summary>
        public bool TTopChecked
        {
            get
            {
                return tTopChecked;
            }
            set
            {
                tTopChecked = value;
            }
        }

        public bool Valid
        {
            get
            {
                return valid;
            }
            set
            {
                valid = value;
            }
        }

        public bool ValidComputedValue
        {
            get
            {
                return validComputedValue;
            }
            set
            {
                validComputedValue = value;
            }
        }

        public bool StartOfSequence
        {
            get
            {
                return startOfSequence;
            }
            set
            {
                startOfSequence = value;
            }
        }

        public bool EndOfSequence
        {
            get
            {
                return endOfSequence;
            }
            set
            {
                endOfSequence = value;
            }
        }
    }
}
