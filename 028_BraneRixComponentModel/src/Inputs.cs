/*
 * Shared string constants naming signal main types and individual channels, so code compares
 * against one spelling instead of repeated literals. Electrode channels come in pairs, each with a
 * matching name that carries an _Imp suffix, and only Pleth stands alone.
 */
namespace BraneRix.ComponentModel
{

    ///<summary>Class containing global definitions of signals (name and logical grouping)</summary>
    public static class Inputs
    {
        // Define MainType groups (Epoch, EEG, EOG, EMG, Cortical etc)
        public const string Activity = "Activity";
        /// <summary>
        /// Every main-type value equals its field name, apart from PositionX and PositionY below.
        /// </summary>
        public const string EMG = "EMG";
        public const string EOG = "EOG";
        public const string Theta = "Theta";
        public const string Cortical = "Cortical";
        public const string EEG = "EEG";
        public const string LeftLeg = "LeftLeg";
        public const string RightLeg = "RightLeg";
        public const string EitherLeg = "EitherLeg";
        /// <summary>
        /// Field name and value differ here: PositionX is the string "X" and PositionY is "Y", so
        /// search by value, not by field name, when matching stored text.
        /// </summary>
        public const string PositionX = "X"; 
        public const string PositionY = "Y";
        public const string Position = "Position";
        public const string DiscretePosition = "DiscretePosition";
        public const string Elevation = "Elevation";
        public const string Phase = "Phase";
        public const string Snore = "Snore";
        public const string Saturation = "Saturation";
        public const string CannulaFlow = "CannulaFlow";
        public const string HeartRate = "HeartRate";
        public const string Pulse = "Pulse";
        public const string Thorax = "Thorax";
        public const string Abdomen = "Abdomen";
        public const string PTT = "PTT";
        public const string CPAPPressure = "CPAPPressure";
        public const string Thermistor = "Thermistor";
        public const string CannulaOnly = "CannulaOnly";
        public const string Cheek = "Cheek";
        public const string Audio = "Audio";
        public const string AudioVolume_dB = "AudioVolume_dB";
        public const string PulseWave = "PulseWave";

        // Define channels (EEG group)
        public const string EEG_C3 = "C3";
        /// <summary>
        /// Channel values drop the group prefix of the field name, so EEG_C3 is just "C3", and the
        /// paired name adds _Imp, giving "C3_Imp"; the same pattern holds for every EEG, EOG and
        /// EMG channel here.
        /// </summary>
        public const string EEG_C3_Imp = "C3_Imp";
        public const string EEG_C4 = "C4";
        public const string EEG_C4_Imp = "C4_Imp";
        public const string EEG_F3 = "F3";
        public const string EEG_F3_Imp = "F3_Imp";
        public const string EEG_F4 = "F4";
        public const string EEG_F4_Imp = "F4_Imp";
        public const string EEG_O1 = "O1";
        public const string EEG_O1_Imp = "O1_Imp";
        public const string EEG_O2 = "O2";
        public const string EEG_O2_Imp = "O2_Imp";

        // Define channels (EOG group)
        public const string EOG_E1 = "E1";
        /// <summary>
        /// The EOG channels E1 and E2 follow the same pairing.
        /// </summary>
        public const string EOG_E1_Imp = "E1_Imp";
        public const string EOG_E2 = "E2";
        public const string EOG_E2_Imp = "E2_Imp";

        // Define channels (EMG group)
        public const string EMG_Submental = "Submental";
        public const string EMG_Submental_Imp = "Submental_Imp";

        // Define channels (Misc)
        public const string Pleth = "Pleth";
    }
}
