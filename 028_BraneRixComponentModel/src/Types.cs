/*
 * Catalog of well-known marker type names used to build filters and comparisons. Most entries are
 * properties that construct a fresh TypeName on every read. Apnea and Hypopnea are static fields
 * created once and shared by all callers. Because instances can differ per access, code should
 * compare names through == or Matches rather than by reference.
 */
namespace BraneRix.ComponentModel
{
    public sealed class Types
    {
        /// <summary>
        /// All members are static, so an instance carries no state.
        /// </summary>
        public Types() {}

        /// <summary>
        /// A new object each time: ReferenceEquals(Types.Activity, Types.Activity) is false, and
        /// changes to one returned object do not reach later reads.
        /// </summary>
        public static TypeName Activity
        {
            get { return new TypeName("Activity"); }
        }

        /// <summary>
        /// Initialised once, so every reader receives the same object, and anything done to it is
        /// seen by all later users.
        /// </summary>
        public static TypeName Apnea = new TypeName("Apnea");

        public static TypeName Arousal
        {
            get { return new TypeName("Arousal"); }
        }

        public static TypeName Arrhythmia
        {
            get { return new TypeName("Arrhythmia"); }
        }

        public static TypeName BioCalibration
        {
            get { return new TypeName("BioCalibration"); }
        }

        public static TypeName Breath
        {
            get { return new TypeName("Breath"); }
        }

        public static TypeName Breathing
        {
            get { return new TypeName("Breathing"); }
        }

        public static TypeName Bruxism
        {
            get { return new TypeName("Bruxism"); }
        }

        public static TypeName Flowgenerator
        {
            get { return new TypeName("Flowgenerator"); }
        }

        /// <summary>
        /// Like Apnea, this is a single shared instance rather than one built per read.
        /// </summary>
        public static TypeName Hypopnea = new TypeName("Hypopnea");

        public static TypeName LimbMovement
        {
            get { return new TypeName("LimbMovement"); }
        }

        public static TypeName OxygenSaturation
        {
            get { return new TypeName("OxygenSaturation"); }
        }

        public static TypeName Period
        {
            get { return new TypeName("Period"); }
        }

        public static TypeName Position
        {
            get { return new TypeName("Position"); }
        }

        public static TypeName RERA
        {
            get { return new TypeName("RERA"); }
        }

        public static TypeName Signal
        {
            get { return new TypeName("Signal"); }
        }

        public static TypeName Sleep
        {
            get { return new TypeName("Sleep"); }
        }

        public static TypeName Snore
        {
            get { return new TypeName("Snore"); }
        }

        public static TypeName Technician
        {
            get { return new TypeName("Technician"); }
        }

        public static TypeName Ventilation
        {
            get { return new TypeName("Ventilation"); }
        }
    }
}
