/*
 * Maps each input name a detector asks for to a small factory that builds an
 * InputSourceDescription for that input, given whether it is required. The static constructor
 * fills one shared dictionary once, in four stages: the hand-written creators, then streams named
 * after themselves, then the sleep-scoring channels with fixed signal types, then untyped names
 * the user binds. Describe is the only public entry point. It invokes the stored creator, so every
 * call yields a new description. Names are matched exactly by the dictionary's default comparer.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel.Resources;

namespace Lorvitor.ComponentModel
{
    public static class KnownInputs
    {
        /// <summary>
        /// Signature every table entry shares; each creator forwards the required flag unchanged as
        /// the last constructor argument of the description it builds.
        /// </summary>
        private delegate InputSourceDescription CreateInputSourceDelegate(bool required);

        /// <summary>
        /// Written only by the static constructor and read afterwards only through Describe, so
        /// after type initialisation the table does not change.
        /// </summary>
        private static Dictionary<string, CreateInputSourceDelegate> _inputCreators;

        /// <summary>
        /// Runs once, before the first use of KnownInputs. An entry assigned later replaces an
        /// earlier one with the same key, except in the first loop below, which checks ContainsKey
        /// and leaves an existing entry in place.
        /// </summary>
        static KnownInputs()
        {
            _inputCreators = new Dictionary<string, CreateInputSourceDelegate>();
            // In this block each key equals the name its creator writes into the description. For
            // example, key "CannulaFlow" maps to Airflow, which also names its description
            // "CannulaFlow".
            _inputCreators["Activity"] = Activity;
            _inputCreators["EMG"] = EMG;
            _inputCreators["EOG"] = EOG;
            _inputCreators["Theta"] = Theta;
            _inputCreators["Cortical"] = Cortical;
            _inputCreators["CannulaFlow"] = Airflow;
            _inputCreators["EEG"] = EEG;
            _inputCreators["LeftLeg"] = LeftLeg;
            _inputCreators["RightLeg"] = RightLeg;
            _inputCreators["EitherLeg"] = EitherLeg;
            _inputCreators["X"] = PositionX;
            _inputCreators["Y"] = PositionY;
            _inputCreators["Z"] = PositionZ;
            _inputCreators["Phase"] = Phase;
            _inputCreators["Snore"] = Snore;
            _inputCreators["Saturation"] = Saturation;
            _inputCreators["HeartRate"] = HeartRate;
            _inputCreators["RespRate"] = RespRate;
            _inputCreators["Pulse"] = Pulse;
            _inputCreators["Pleth"] = Pleth;
            _inputCreators["Thorax"] = Thorax;
            _inputCreators["Abdomen"] = Abdomen;
            _inputCreators["RIPSumOnly"] = RIPSumOnly;
            _inputCreators["RIPFlowOnly"] = RIPFlowOnly;
            _inputCreators["Position"] = Position;
            _inputCreators["DiscretePosition"] = DiscretePosition;
            _inputCreators["Elevation"] = Elevation;
            _inputCreators["PTT"] = PTT;
            _inputCreators["Thermistor"] = Thermistor;
            _inputCreators["CannulaOnly"] = CannulaOnly;
            _inputCreators["Cheek"] = Cheek;
            _inputCreators["Audio"] = Audio;
            _inputCreators["AudioVolume_dB"] = AudioVolume_dB;
            _inputCreators["PulseWave"] = PulseWave;

            // Channel-specific EEG and EMG sources
            // E3 - EOG
            _inputCreators["E3"] = EOG_E3;
            // Key spelling is not uniform: E3 has an underscore before Only ("E3_Only") while the
            // others have none ("E4Only", "AF3Only"), so a caller must use the exact form.
            _inputCreators["E3_Only"] = EOG_E3_Only;
            _inputCreators["E3_Imp"] = EOG_E3_Imp;
            _inputCreators["E4"] = EOG_E4;
            _inputCreators["E4Only"] = EOG_E4_Only;
            _inputCreators["E4_Imp"] = EOG_E4_Imp;

            // AF3 - EEG
            _inputCreators["AF3"] = EEG_AF3;
            _inputCreators["AF3Only"] = EEG_AF3_Only;
            _inputCreators["AF3_Imp"] = EEG_AF3_Imp;
            _inputCreators["AF4"] = EEG_AF4;
            _inputCreators["AF4Only"] = EEG_AF4_Only;
            _inputCreators["AF4_Imp"] = EEG_AF4_Imp;
            _inputCreators["AF7"] = EEG_AF7;
            _inputCreators["AF7Only"] = EEG_AF7_Only;
            _inputCreators["AF7_Imp"] = EEG_AF7_Imp;
            _inputCreators["AF8"] = EEG_AF8;
            _inputCreators["AF8Only"] = EEG_AF8_Only;
            _inputCreators["AF8_Imp"] = EEG_AF8_Imp;
            _inputCreators["C3"] = EEG_C3;
            _inputCreators["C3Only"] = EEG_C3_Only;
            _inputCreators["C3_Imp"] = EEG_C3_Imp;
            _inputCreators["C4"] = EEG_C4;
            _inputCreators["C4Only"] = EEG_C4_Only;
            _inputCreators["C4_Imp"] = EEG_C4_Imp;
            _inputCreators["F3"] = EEG_F3;
            _inputCreators["F3Only"] = EEG_F3_Only;
            _inputCreators["F3_Imp"] = EEG_F3_Imp;
            _inputCreators["F4"] = EEG_F4;
            _inputCreators["F4Only"] = EEG_F4_Only;
            _inputCreators["F4_Imp"] = EEG_F4_Imp;
            _inputCreators["O1"] = EEG_O1;
            _inputCreators["O1Only"] = EEG_O1_Only;
            _inputCreators["O1_Imp"] = EEG_O1_Imp;
            _inputCreators["O2"] = EEG_O2;
            _inputCreators["O2Only"] = EEG_O2_Only;
            _inputCreators["O2_Imp"] = EEG_O2_Imp;
            // M1 and M2 are registered only in their Only form; there is no bare or impedance key
            // for either.
            _inputCreators["M1Only"] = EEG_M1_Only;
            _inputCreators["M2Only"] = EEG_M2_Only;

            // EMG
            _inputCreators["Submental"] = EMG_Submental;
            // The Submental keys carry no Only suffix, although the creators behind 1, 2 and F are
            // the typed Only kind.
            _inputCreators["Submental_1"] = EMG_Submental_1_Only;
            _inputCreators["Submental_2"] = EMG_Submental_2_Only;
            _inputCreators["Submental_F"] = EMG_Submental_F_Only;
            _inputCreators["Submental_Imp"] = EMG_Submental_Imp;

            // E1 E2 - EOG
            _inputCreators["E1"] = EOG_E1;
            _inputCreators["E1Only"] = EOG_E1_Only;
            _inputCreators["E1_Imp"] = EOG_E1_Imp;
            _inputCreators["E2"] = EOG_E2;
            _inputCreators["E2Only"] = EOG_E2_Only;
            _inputCreators["E2_Imp"] = EOG_E2_Imp;
            // "E2-M1" with a hyphen is a different key from "E2_M1" with an underscore, which is
            // registered further down; both exist and give different description names and types.
            _inputCreators["E2-M1"] = EOG_E2_M1;

            // The inputs the newer detectors name and no entry above has: each is a stream of its
            // own name, matched by a signal type of that name.
            foreach (var name in new[] { ECG, LM, LM2, PLM, AMG, ACC,
                "NasalPressure", "flow_press.flow_press", "PositionIndex", "UprightActigraphy",
                "PolysomnogramSelection", "PulseArtifactFinalSignal", "RipBreathingCorrected", "RipBreathingCorrectedThorax",
                "RipExhalationStart", "Snores", "FineMovementDetectorNuisanceFlags", "CoarseMovementDetectorPositiveFlags",
                "CoarseMovementDetectorNegativeFlags", "PlethChannel", "PulseWaveThresholdingSignalChannel", "PlethSignalTypeChannel",
                "EKG", "EOGx", "EOGy", "ECG", "Thermal", "AUX", "MIC", "C3-A2", "C3-LER", "C3-M2", "C4-A1",
                "Chest RIP AC", "Chest RIP DC", "Abdomen RIP AC", "Abdomen RIP DC", "Inductance AC", "Inductance DC",
                "Nasal pressure AC", "Nasal pressure DC",
                "FREQUENCY_EEG_MUSCLE", "FREQUENCY_ECG_MUSCLE", "FREQUENCY_MENTALIS", "FREQUENCY_INTERCOSTAL_LEFT_LOWER",
                "FREQUENCY_INTERCOSTAL_LEFT_UPPER", "FREQUENCY_INTERCOSTAL_RIGHT_LOWER", "FREQUENCY_INTERCOSTAL_RIGHT_UPPER",
                "FREQUENCY_AIRFLOW_ORAL", "FREQUENCY_AIRFLOW_NASAL", "FREQUENCY_SNORE", "FREQUENCY_INTERCOSTAL_RIGHT",
                "FREQUENCY_INTERCOSTAL_LEFT", "FREQUENCY_SPO2" })
            {
                // The lambda captures this local, so each stored creator describes its own name.
                // For example, Describe("Snores", false) yields name, label and signal type all
                // "Snores", with empty third and fifth arguments. The constant ECG adds the key
                // "Heart Rate", and the literal "ECG" adds a separate key.
                string input = name;
                // Skips a name already in the table, so an earlier creator keeps it rather than
                // being replaced by a plain stream.
                if (!_inputCreators.ContainsKey(input))
                    _inputCreators[input] = required => new InputSourceDescription(input, input, string.Empty, input, string.Empty, required);
            }

            // the sleep-scoring channels, under the names its feature calculator reads them by, matched by the
            // program's signal types (EEG F4-M1 or F4-M2, EOG E1-M2 and E2-M1, the two submental EMG electrodes).
            foreach (var (name, type) in new[] { ("PZ_F4_M1", SignalTypes.EEG_F4_M1.ToString()), ("PZ_F4_M2", "EEG-F4-M2"),
                ("E1_M2", SignalTypes.EOG_E1_M2.ToString()), ("E2_M1", SignalTypes.EOG_E2_M1.ToString()),
                ("LChin_M2", SignalTypes.EMG_1.ToString()), ("RChin_M1", SignalTypes.EMG_2.ToString()) })
                _inputCreators[name] = required => new InputSourceDescription(name, name, string.Empty, type, string.Empty, required);

            // Names the older detectors ask for that no description came with (EMG activity, the large-animal
            // staging): a source of that name and label, of no fixed type or group, whose signal the user picks.
            foreach (string name in new[] { "ChannelVariance", "SomeEMGChannel1", "SomeEMGChannel2", "SomeEMGChannel3", "SomeAccel", "Sample 1" /* 075 */ })
                _inputCreators[name] = required => new InputSourceDescription(name, name, string.Empty, string.Empty, string.Empty, required);
        }

        // Input names the newer detectors ask for by member.
        public const string ECG = "Heart Rate";
        /// <summary>
        /// Its value is the key the Saturation creator is registered under, so Describe(SpO2, ...)
        /// returns that creator's description. ECG, by contrast, is "Heart Rate", not "HeartRate",
        /// so it reaches a plain stream from the first loop rather than the HeartRate creator.
        /// </summary>
        public const string SpO2 = "Saturation";
        /// <summary>
        /// LM, LM2, PLM, AMG and ACC are also fed to the first loop, so each becomes a stream whose
        /// name, label and signal type all equal the constant's value.
        /// </summary>
        public const string LM = "LM";
        public const string LM2 = "LM2";
        public const string PLM = "PLM";
        public const string AMG = "AMG";
        public const string ACC = "ACC";

        /// <summary>
        /// Looks the name up and calls its creator with required. An unknown name throws
        /// KeyNotFoundException and a null name ArgumentNullException, both from the dictionary
        /// indexer. Nothing is cached, so two calls return two distinct objects.
        /// </summary>
        public static InputSourceDescription Describe(string name, bool required)
        {
            return _inputCreators[name].Invoke(required);
        }

        #region Channel-specific EEG and EMG sources
        #region EEG_M1
        /// <summary>
        /// The Only creators set the fourth argument, the signal type, to one SignalTypes member's
        /// text and leave the fifth empty. The label drops the suffix, so name "M1Only" gets label
        /// "M1".
        /// </summary>
        private static InputSourceDescription EEG_M1_Only(bool required)
        {
            return new InputSourceDescription("M1Only", "M1", string.Empty, SignalTypes.EEG_M1.ToString(), string.Empty, required);
        }
        #endregion EEG_M1
        #region EEG_M2
        private static InputSourceDescription EEG_M2_Only(bool required)
        {
            return new InputSourceDescription("M2Only", "M2", string.Empty, SignalTypes.EEG_M2.ToString(), string.Empty, required);
        }
        #endregion M2

        #region E3
        /// <summary>
        /// Bare electrode creators are the reverse of the Only kind: an empty signal type, with the
        /// electrode name, here "E3", as the fifth argument. Each electrode family below repeats
        /// this bare, Only and impedance triple.
        /// </summary>
        private static InputSourceDescription EOG_E3(bool required)
        {
            return new InputSourceDescription("E3", "E3", string.Empty, string.Empty, "E3", required);
        }

        /// <summary>
        /// The description name "E3_Only" matches its key and keeps the underscore that the other
        /// Only names leave out.
        /// </summary>
        private static InputSourceDescription EOG_E3_Only(bool required)
        {
            return new InputSourceDescription("E3_Only", "E3", string.Empty, SignalTypes.EOG_E3.ToString(), string.Empty, required);
        }
        /// <summary>
        /// Impedance creators build the type as "Imp." followed by a SignalTypes member's text, and
        /// append " (impedance)" to the label.
        /// </summary>
        private static InputSourceDescription EOG_E3_Imp(bool required)
        {
            return new InputSourceDescription("E3_Imp", "E3 (impedance)", string.Empty, "Imp." + SignalTypes.EOG_E3?.ToString(), string.Empty, required);
        }
        #endregion E3

        #region E4
        private static InputSourceDescription EOG_E4(bool required)
        {
            return new InputSourceDescription("E4", "E4", string.Empty, string.Empty, "E4", required);
        }
        /// <summary>
        /// The name "E4Only" has no underscore, unlike E3_Only, and equals its key.
        /// </summary>
        private static InputSourceDescription EOG_E4_Only(bool required)
        {
            return new InputSourceDescription("E4Only", "E4", string.Empty, SignalTypes.EOG_E4.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EOG_E4_Imp(bool required)
        {
            return new InputSourceDescription("E4_Imp", "E4 (impedance)", string.Empty, "Imp." + SignalTypes.EOG_E4?.ToString(), string.Empty, required);
        }
        #endregion E4

        #region AF7
        /// <summary>
        /// The order of these methods differs from the order of registration. This has no effect,
        /// because lookup is by key only.
        /// </summary>
        private static InputSourceDescription EEG_AF7(bool required)
        {
            return new InputSourceDescription("AF7", "AF7", string.Empty, string.Empty, "AF7", required);
        }
        private static InputSourceDescription EEG_AF7_Only(bool required)
        {
            return new InputSourceDescription("AF7Only", "AF7", string.Empty, SignalTypes.EEG_AF7.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EEG_AF7_Imp(bool required)
        {
            // For the AF, E3 and E4 families the impedance type uses the same member as the Only
            // creator, here EEG_AF7, giving "Imp." plus that member's text.
            return new InputSourceDescription("AF7_Imp", "AF7 (impedance)", string.Empty, "Imp." + SignalTypes.EEG_AF7?.ToString(), string.Empty, required);
        }
        #endregion AF7

        #region AF4
        private static InputSourceDescription EEG_AF4(bool required)
        {
            return new InputSourceDescription("AF4", "AF4", string.Empty, string.Empty, "AF4", required);
        }
        private static InputSourceDescription EEG_AF4_Only(bool required)
        {
            return new InputSourceDescription("AF4Only", "AF4", string.Empty, SignalTypes.EEG_AF4.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EEG_AF4_Imp(bool required)
        {
            return new InputSourceDescription("AF4_Imp", "AF4 (impedance)", string.Empty, "Imp." + SignalTypes.EEG_AF4?.ToString(), string.Empty, required);
        }
        #endregion AF4

        #region AF3
        private static InputSourceDescription EEG_AF3(bool required)
        {
            return new InputSourceDescription("AF3", "AF3", string.Empty, string.Empty, "AF3", required);
        }
        private static InputSourceDescription EEG_AF3_Only(bool required)
        {
            return new InputSourceDescription("AF3Only", "AF3", string.Empty, SignalTypes.EEG_AF3.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EEG_AF3_Imp(bool required)
        {
            return new InputSourceDescription("AF3_Imp", "AF3 (impedance)", string.Empty, "Imp." + SignalTypes.EEG_AF3?.ToString(), string.Empty, required);
        }
        #endregion AF3

        #region AF8
        private static InputSourceDescription EEG_AF8(bool required)
        {
            return new InputSourceDescription("AF8", "AF8", string.Empty, string.Empty, "AF8", required);
        }
        private static InputSourceDescription EEG_AF8_Only(bool required)
        {
            return new InputSourceDescription("AF8Only", "AF8", string.Empty, SignalTypes.EEG_AF8.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EEG_AF8_Imp(bool required)
        {
            return new InputSourceDescription("AF8_Imp", "AF8 (impedance)", string.Empty, "Imp." + SignalTypes.EEG_AF8?.ToString(), string.Empty, required);
        }
        #endregion AF8

        #region C3
        private static InputSourceDescription EEG_C3(bool required)
        {
            return new InputSourceDescription("C3", "C3", string.Empty, string.Empty, "C3", required);
        }
        private static InputSourceDescription EEG_C3_Only(bool required)
        {
            return new InputSourceDescription("C3Only", "C3", string.Empty, SignalTypes.EEG_C3.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EEG_C3_Imp(bool required)
        {
            // Unlike the AF ones, the C, F and O impedance types use the referenced derivation
            // member, here EEG_C3_M2, not the EEG_C3 member that C3Only uses. The odd-numbered
            // channels C3, F3 and O1 take M2; the even-numbered C4, F4 and O2 take M1.
            return new InputSourceDescription("C3_Imp", "C3 (impedance)", string.Empty, "Imp." + SignalTypes.EEG_C3_M2?.ToString(), string.Empty, required);
        }
        #endregion C3

        #region C4
        private static InputSourceDescription EEG_C4(bool required)
        {
            return new InputSourceDescription("C4", "C4", string.Empty, string.Empty, "C4", required);
        }
        private static InputSourceDescription EEG_C4_Only(bool required)
        {
            return new InputSourceDescription("C4Only", "C4", string.Empty, SignalTypes.EEG_C4.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EEG_C4_Imp(bool required)
        {
            return new InputSourceDescription("C4_Imp", "C4 (impedance)", string.Empty, "Imp." + SignalTypes.EEG_C4_M1?.ToString(), string.Empty, required);
        }
        #endregion C4

        #region F3
        private static InputSourceDescription EEG_F3(bool required)
        {
            return new InputSourceDescription("F3", "F3", string.Empty, string.Empty, "F3", required);
        }
        private static InputSourceDescription EEG_F3_Only(bool required)
        {
            return new InputSourceDescription("F3Only", "F3", string.Empty, SignalTypes.EEG_F3.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EEG_F3_Imp(bool required)
        {
            return new InputSourceDescription("F3_Imp", "F3 (impedance)", string.Empty, "Imp." + SignalTypes.EEG_F3_M2?.ToString(), string.Empty, required);
        }
        #endregion F3

        #region F4
        private static InputSourceDescription EEG_F4(bool required)
        {
            return new InputSourceDescription("F4", "F4", string.Empty, string.Empty, "F4", required);
        }
        private static InputSourceDescription EEG_F4_Only(bool required)
        {
            return new InputSourceDescription("F4Only", "F4", string.Empty, SignalTypes.EEG_F4.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EEG_F4_Imp(bool required)
        {
            return new InputSourceDescription("F4_Imp", "F4 (impedance)", string.Empty, "Imp." + SignalTypes.EEG_F4_M1?.ToString(), string.Empty, required);
        }
        #endregion F4

        #region O1
        private static InputSourceDescription EEG_O1(bool required)
        {
            return new InputSourceDescription("O1", "O1", string.Empty, string.Empty, "O1", required);
        }
        private static InputSourceDescription EEG_O1_Only(bool required)
        {
            return new InputSourceDescription("O1Only", "O1", string.Empty, SignalTypes.EEG_O1.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EEG_O1_Imp(bool required)
        {
            return new InputSourceDescription("O1_Imp", "O1 (impedance)", string.Empty, "Imp." + SignalTypes.EEG_O1_M2?.ToString(), string.Empty, required);
        }
        #endregion O1

        #region O2
        private static InputSourceDescription EEG_O2(bool required)
        {
            return new InputSourceDescription("O2", "O2", string.Empty, string.Empty, "O2", required);
        }
        private static InputSourceDescription EEG_O2_Only(bool required)
        {
            return new InputSourceDescription("O2Only", "O2", string.Empty, SignalTypes.EEG_O2.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EEG_O2_Imp(bool required)
        {
            return new InputSourceDescription("O2_Imp", "O2 (impedance)", string.Empty, "Imp." + SignalTypes.EEG_O2_M1?.ToString(), string.Empty, required);
        }
        #endregion O2

        #region Submental
        /// <summary>
        /// The bare Submental creator uses the label "EMG Submental" and the fifth argument
        /// "Submental". Unlike the electrode families it has three typed variants, one for each EMG
        /// member 1, 2 and F.
        /// </summary>
        private static InputSourceDescription EMG_Submental(bool required)
        {
            return new InputSourceDescription("Submental", "EMG Submental", string.Empty, string.Empty, "Submental", required);
        }
        private static InputSourceDescription EMG_Submental_2_Only(bool required)
        {
            return new InputSourceDescription("Submental_2", "EMG Submental 2", string.Empty, SignalTypes.EMG_2.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EMG_Submental_F_Only(bool required)
        {
            return new InputSourceDescription("Submental_F", "EMG Submental F", string.Empty, SignalTypes.EMG_F.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EMG_Submental_1_Only(bool required)
        {
            return new InputSourceDescription("Submental_1", "EMG Submental 1", string.Empty, SignalTypes.EMG_1.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EMG_Submental_Imp(bool required)
        {
            // The impedance type comes from EMG_F, the same member that Submental_F uses.
            return new InputSourceDescription("Submental_Imp", "EMG Submental (impedance)", string.Empty, "Imp." + SignalTypes.EMG_F?.ToString(), string.Empty, required);
        }
        #endregion Submental

        #region EOG_E1
        private static InputSourceDescription EOG_E1(bool required)
        {
            // The bare eye creators set the fifth argument to "Left Eye" and "Right Eye" rather
            // than the electrode name, unlike E3 and E4.
            return new InputSourceDescription("E1", "E1", string.Empty, string.Empty, "Left Eye", required);
        }
        private static InputSourceDescription EOG_E1_Only(bool required)
        {
            return new InputSourceDescription("E1Only", "E1", string.Empty, SignalTypes.EOG_E1.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EOG_E1_Imp(bool required)
        {
            // E1 takes its impedance type from EOG_E1_M2 and E2 from EOG_E2_M1, not from the plain
            // EOG_E1 and EOG_E2 members that the Only creators use.
            return new InputSourceDescription("E1_Imp", "E1 (impedance)", string.Empty, "Imp." + SignalTypes.EOG_E1_M2?.ToString(), string.Empty, required);
        }
        #endregion EOG_E1

        #region EOG_E2
        private static InputSourceDescription EOG_E2(bool required)
        {
            return new InputSourceDescription("E2", "E2", string.Empty, string.Empty, "Right Eye", required);
        }
        private static InputSourceDescription EOG_E2_Only(bool required)
        {
            return new InputSourceDescription("E2Only", "E2", string.Empty, SignalTypes.EOG_E2.ToString(), string.Empty, required);
        }
        private static InputSourceDescription EOG_E2_Imp(bool required)
        {
            return new InputSourceDescription("E2_Imp", "E2 (impedance)", string.Empty, "Imp." + SignalTypes.EOG_E2_M1?.ToString(), string.Empty, required);
        }
        #endregion EOG_E2

        #region EOG_E2_M1
        private static InputSourceDescription EOG_E2_M1(bool required)
        {
            // Typed like an Only creator, but keeps the derivation, hyphen included, as both its
            // name and its label.
            return new InputSourceDescription("E2-M1", "E2-M1", string.Empty, SignalTypes.EOG_E2_M1.ToString(), string.Empty, required);
        }
        #endregion EOG_E2_M1
        #endregion

        /// <summary>
        /// The label comes from CommonStrings rather than the Strings class the other creators use.
        /// The type is PlethAmplitude even though the key is "PulseWave".
        /// </summary>
        private static InputSourceDescription PulseWave(bool required)
        {
            return new InputSourceDescription("PulseWave", Lorvitor.CommonStrings.Strings.PulseWave, string.Empty, SignalTypes.PlethAmplitude.ToString(), string.Empty, required);
        }

        /// <summary>
        /// Most creators from here on take their label from Strings, leave the type empty and set a
        /// fifth argument, so they carry no fixed signal type.
        /// </summary>
        private static InputSourceDescription Activity(bool required)
        {
            return new InputSourceDescription("Activity", Strings.SignalLabelActivity, string.Empty, string.Empty, "Activity", required);
        }

        private static InputSourceDescription EMG(bool required)
        {
            // The key "EMG" gives the fifth argument "NeckEMG", which is separate from the
            // Submental family.
            return new InputSourceDescription("EMG", Strings.SignalLabelEMG, string.Empty, string.Empty, "NeckEMG", required);
        }

        private static InputSourceDescription EOG(bool required)
        {
            return new InputSourceDescription("EOG", Strings.EOG, string.Empty, string.Empty, "EOG", required);
        }

        private static InputSourceDescription Theta(bool required)
        {
            // Theta and Cortical are both EEG inputs but are told apart by the fifth arguments
            // "ThetaEEG" and "CorticalEEG".
            return new InputSourceDescription("Theta", Strings.SignalLabelTheta, string.Empty, string.Empty, "ThetaEEG", required);
        }

        private static InputSourceDescription Cortical(bool required)
        {
            return new InputSourceDescription("Cortical", Strings.SignalLabelCortical, string.Empty, string.Empty, "CorticalEEG", required);
        }

        private static InputSourceDescription Airflow(bool required)
        {
            // The method is named Airflow, but its key, description name and fifth argument are
            // all "CannulaFlow". Its typed counterpart is CannulaOnly.
            return new InputSourceDescription("CannulaFlow", Strings.SignalLabelFlow, string.Empty, string.Empty, "CannulaFlow", required);
        }

        private static InputSourceDescription EEG(bool required)
        {
            return new InputSourceDescription("EEG", Strings.SignalLabelEEG, string.Empty, string.Empty, "EEG", required);
        }

        private static InputSourceDescription LeftLeg(bool required)
        {
            // LeftLeg, RightLeg and EitherLeg map to the fifth arguments LimbMovementLeft,
            // LimbMovementRight and LimbMovement.
            return new InputSourceDescription("LeftLeg", Strings.SignalLabelLeftLeg, string.Empty, string.Empty, "LimbMovementLeft", required);
        }

        private static InputSourceDescription RightLeg(bool required)
        {
            return new InputSourceDescription("RightLeg", Strings.SignalLabelRightLeg, string.Empty, string.Empty, "LimbMovementRight", required);
        }

        private static InputSourceDescription EitherLeg(bool required)
        {
            return new InputSourceDescription("EitherLeg", Strings.SignalLabelEitherLeg, string.Empty, string.Empty, "LimbMovement", required);
        }

        private static InputSourceDescription Position(bool required)
        {
            return new InputSourceDescription("Position", Strings.SignalLabelPosition, string.Empty, string.Empty, "Position", required);
        }

        private static InputSourceDescription DiscretePosition(bool required)
        {
            return new InputSourceDescription("DiscretePosition", Strings.SignalLabelDiscretePosition, string.Empty, string.Empty, "DiscretePosition", required);
        }

        private static InputSourceDescription Elevation(bool required)
        {
            return new InputSourceDescription("Elevation", Strings.SignalLabelElevation, string.Empty, string.Empty, "Elevation", required);
        }

        private static InputSourceDescription PositionX(bool required)
        {
            // The axis inputs use single-letter names, X, Y and Z, with the fifth arguments XAxis,
            // YAxis and ZAxis.
            return new InputSourceDescription("X", Strings.SignalLabelPositionX, string.Empty, string.Empty, "XAxis", required);
        }

        private static InputSourceDescription PositionY(bool required)
        {
            return new InputSourceDescription("Y", Strings.SignalLabelPositionY, string.Empty, string.Empty, "YAxis", required);
        }

        private static InputSourceDescription PositionZ(bool required)
        {
            return new InputSourceDescription("Z", Strings.SignalLabelPositionZ, string.Empty, string.Empty, "ZAxis", required);
        }

        private static InputSourceDescription Phase(bool required)
        {
            return new InputSourceDescription("Phase", Strings.SignalLabelPhase, string.Empty, string.Empty, "Phase", required);
        }

        private static InputSourceDescription Snore(bool required)
        {
            // The key "Snore" gives the fifth argument "Snoring". It is distinct from the plain
            // stream "Snores" added by the first loop.
            return new InputSourceDescription("Snore", Strings.SignalLabelSnoring, string.Empty, string.Empty, "Snoring", required);
        }

        private static InputSourceDescription Saturation(bool required)
        {
            // The label is read from the SignalLabelDesaturation resource; this is the entry that
            // SpO2 resolves to.
            return new InputSourceDescription("Saturation", Strings.SignalLabelDesaturation, string.Empty, string.Empty, "Saturation", required);
        }

        private static InputSourceDescription HeartRate(bool required)
        {
            return new InputSourceDescription("HeartRate", Strings.SignalLabelHeartRate, string.Empty, string.Empty, "HeartRate", required);
        }

        private static InputSourceDescription RespRate(bool required)
        {
            // RespRate and Pulse are the only creators here that set both a signal type and a
            // fifth argument. RespRate's label is a literal, while Pulse's comes from Strings.
            return new InputSourceDescription("RespRate", "Resp Rate", string.Empty, SignalTypes.RespRate.ToString(), "RespRate", required);
        }

        private static InputSourceDescription Pulse(bool required)
        {
            return new InputSourceDescription("Pulse", Strings.SignalLabelPulse, string.Empty, SignalTypes.Pulse.ToString(), "Pulse", required);
        }

        private static InputSourceDescription Pleth(bool required)
        {
            // Plain "Pleth" has no type. Typed pleth amplitude is PulseWave, and "PlethChannel" is
            // a separate plain stream from the first loop.
            return new InputSourceDescription("Pleth", "Pleth", string.Empty, string.Empty, "Pleth", required);
        }

        private static InputSourceDescription Thorax(bool required)
        {
            // Thorax and Abdomen are the only two creators that carry the UsedToClassifyApneas
            // description. The "" they pass for the type is the same value as string.Empty.
            return new InputSourceDescription("Thorax", Strings.SignalLabelThorax, Strings.UsedToClassifyApneas, "", "Thorax", required);
        }

        private static InputSourceDescription Abdomen(bool required)
        {
            return new InputSourceDescription("Abdomen", Strings.SignalLabelAbdomen, Strings.UsedToClassifyApneas, "", "Abdomen", required);
        }

        private static InputSourceDescription RIPSumOnly(bool required)
        {
            // Typed-only, with literal labels; both the key and the description name keep the Only
            // suffix.
            return new InputSourceDescription("RIPSumOnly", "RIP Sum", string.Empty, SignalTypes.RIPSum.ToString(), string.Empty, required);
        }

        private static InputSourceDescription RIPFlowOnly(bool required)
        {
            return new InputSourceDescription("RIPFlowOnly", "RIP Flow", string.Empty, SignalTypes.RIPFlow.ToString(), string.Empty, required);
        }

        private static InputSourceDescription PTT(bool required)
        {
            return new InputSourceDescription("PTT", Strings.PTT, string.Empty, string.Empty, "PTT", required);
        }

        private static InputSourceDescription Thermistor(bool required)
        {
            // Carries the UsedForApneaDetection description along with an untyped fifth argument.
            return new InputSourceDescription("Thermistor", Strings.Thermistor, Strings.UsedForApneaDetection, string.Empty, "Thermistor", required);
        }

        private static InputSourceDescription CPAPPressure(bool required)
        {
            return new InputSourceDescription("CPAPPressure", Strings.CPAPPressure, string.Empty, string.Empty, "CPAPPressure", required);
        }

        private static InputSourceDescription CannulaOnly(bool required)
        {
            // Typed to CannulaFlow, with the UsedForArtifactDetection description. The untyped
            // "CannulaFlow" key belongs to the Airflow creator.
            return new InputSourceDescription("CannulaOnly", Strings.CannulaFlow, Strings.UsedForArtifactDetection, SignalTypes.CannulaFlow.ToString(), string.Empty, required);
        }

        private static InputSourceDescription Cheek(bool required)
        {
            // Literal label, no type, fifth argument "CheekEMG".
            return new InputSourceDescription("Cheek", "Cheek", string.Empty, string.Empty, "CheekEMG", required);
        }

        private static InputSourceDescription Audio(bool required)
        {
            // Audio and AudioVolume_dB are typed-only, with literal labels. The key keeps the _dB
            // spelling, while the SignalTypes member is AudioVolumeDB.
            return new InputSourceDescription("Audio", "Audio", string.Empty, SignalTypes.Audio.ToString(), string.Empty, required);
        }

        private static InputSourceDescription AudioVolume_dB(bool required)
        {
            return new InputSourceDescription("AudioVolume_dB", "Audio Volume (dB)", string.Empty, SignalTypes.AudioVolumeDB.ToString(), string.Empty, required);
        }
    }
}
