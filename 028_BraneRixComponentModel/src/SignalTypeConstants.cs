/*
 * Defines the signal-type names as string constants, grouped into one nested class per signal
 * category. Each category has a Main value. Most categories also have dotted names built as Main,
 * a period and a qualifier, plus Sub_ values that carry no category prefix. Nothing here joins or
 * checks these strings, and several values repeat across categories. Code that matches on the text
 * alone cannot tell which category a value came from.
 */
using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Every member is a const, so the C# compiler copies each value into any assembly that uses
    /// it. Changing a string here only takes effect elsewhere once those assemblies are rebuilt.
    /// The nested classes only group the names and hold no state.
    /// </summary>
    public sealed class SignalTypeConstants
    {
        #region Activity
        /// <summary>
        /// Sub_Gravity holds the same text as Gravity.Main, so the two are equal strings despite
        /// sitting in different categories.
        /// </summary>
        public sealed class Activity
        {
            public const string Main = "Activity";
            /// <summary>
            /// Dotted names follow the pattern Main + "." + qualifier: "Activity" and "Gravity"
            /// give "Activity.Gravity", and "Activity" and "Rotation" give "Activity.Rotation".
            /// </summary>
            public const string Gravity = "Activity.Gravity";
            public const string Rotation = "Activity.Rotation";

            /// <summary>
            /// Sub_ constants are bare qualifiers without the "Activity." prefix, so Sub_Gravity is
            /// "Gravity", not "Activity.Gravity".
            /// </summary>
            public const string Sub_Gravity = "Gravity";
            public const string Sub_Video = "Video";
        }
        #endregion

        #region Audio
        public sealed class Audio
        {
            public const string Main = "Audio";
            /// <summary>
            /// "Audio.dB" is also the value of Snore.Sub_AudioDB, so the same text serves as a full
            /// Audio type here and as a Snore sub-type there.
            /// </summary>
            public const string dB = "Audio.dB";

            public const string Sub_Respiratory = "Respiratory";
        }
        #endregion

        #region Blood Pressure
        public sealed class BloodPressure
        {
            public const string Main = "BloodPressure";
        }
        #endregion

        #region Capno
        public sealed class CO2
        {
            /// <summary>
            /// "CO2" is also the value of Pulsation.Sub_CO2, Pulse.Sub_CO2 and SpO2.Sub_CO2, so a
            /// bare "CO2" can be this Main value or any of those sub-types.
            /// </summary>
            public const string Main = "CO2";
            public const string EndTidal = "CO2.EndTidal";
            public const string Inspiration = "CO2.Inspiration";
            public const string Waveform = "CO2.Waveform";
            public const string Transcutaneous = "CO2.Transcutaneous";
            public const string Power = "CO2.Power";
            public const string Temperature = "CO2.Temperature";

            /// <summary>
            /// The only Sub_ value in this category; it has no dotted counterpart among the
            /// Main-based names above.
            /// </summary>
            public const string Sub_Pascal = "Pascal";
        }
        #endregion

        #region Calibration
        public sealed class Calibration
        {
            /// <summary>
            /// Holds "Voltage", the same text as Voltage.Main, so Calibration.Main and Voltage.Main
            /// compare equal as strings.
            /// </summary>
            public const string Main = "Voltage";
        }
        #endregion

        #region Device
        public sealed class Device
        {
            /// <summary>
            /// Device has only a Main value, with no dotted names or sub-types.
            /// </summary>
            public const string Main = "Device";
        }
        #endregion

        #region EEG
        /// <summary>
        /// EEG defines a Main value and Sub_ values only, with no dotted "EEG." names.
        /// </summary>
        public sealed class EEG
        {
            public const string Main = "EEG";

            /// <summary>
            /// Letter case is part of each value, so under ordinal comparison "Cz" and "CZ" are
            /// different strings, as are "Fp1" and "FP1".
            /// </summary>
            public const string Sub_C3 = "C3";
            public const string Sub_C4 = "C4";
            public const string Sub_Cz = "Cz";
            public const string Sub_F3 = "F3";
            public const string Sub_F4 = "F4";
            public const string Sub_F7 = "F7";
            public const string Sub_F8 = "F8";
            public const string Sub_Fz = "Fz";
            public const string Sub_Fp1 = "Fp1";
            public const string Sub_Fp2 = "Fp2";
            public const string Sub_Fpz = "Fpz";
            public const string Sub_T3 = "T3";
            public const string Sub_T4 = "T4";
            public const string Sub_T5 = "T5";
            public const string Sub_T6 = "T6";
            public const string Sub_P3 = "P3";
            public const string Sub_P4 = "P4";
            public const string Sub_Pz = "Pz";
            public const string Sub_O1 = "O1";
            public const string Sub_O2 = "O2";
            public const string Sub_Oz = "Oz";
            /// <summary>
            /// Sub_A1, Sub_A2, Sub_M1 and Sub_M2 have the same text as the EOG constants of the
            /// same names, so these values alone do not show whether the channel is EEG or EOG.
            /// </summary>
            public const string Sub_A1 = "A1";
            public const string Sub_A2 = "A2";
            public const string Sub_M1 = "M1";
            public const string Sub_M2 = "M2";
            /// <summary>
            /// The combined values "M1M2" and "A1A2" are their own strings and do not equal either
            /// single value.
            /// </summary>
            public const string Sub_M1M2 = "M1M2";
            public const string Sub_A1A2 = "A1A2";
            public const string Sub_REF = "REF";
            /// <summary>
            /// "GND" is also EKG.Sub_GND.
            /// </summary>
            public const string Sub_GND = "GND";
        }
        #endregion

        #region EKG
        /// <summary>
        /// Like EEG, EKG has a Main value and Sub_ values only.
        /// </summary>
        public sealed class EKG
        {
            public const string Main = "EKG";

            public const string Sub_V1 = "V1";
            public const string Sub_V2 = "V2";
            public const string Sub_V3 = "V3";
            public const string Sub_V4 = "V4";
            public const string Sub_V5 = "V5";
            public const string Sub_V6 = "V6";
            public const string Sub_V1c = "V1c";
            public const string Sub_V2c = "V2c";
            public const string Sub_V3c = "V3c";
            public const string Sub_V4c = "V4c";
            public const string Sub_V5c = "V5c";
            public const string Sub_V6c = "V6c";
            /// <summary>
            /// "I", "II" and "III" are distinct strings. Ordinal comparison never treats one as a
            /// prefix match for another, but a StartsWith test would match "I" against all three.
            /// </summary>
            public const string Sub_I = "I";
            public const string Sub_II = "II";
            public const string Sub_III = "III";
            public const string Sub_E = "E";
            public const string Sub_C = "C";
            public const string Sub_A = "A";
            public const string Sub_H = "H";
            public const string Sub_M = "M";
            public const string Sub_R = "R";
            public const string Sub_L = "L";
            /// <summary>
            /// The single letters here repeat elsewhere: "F" is also EMG.Sub_F, and "X", "Y", "Z"
            /// are also Position.Sub_X, Sub_Y and Sub_Z.
            /// </summary>
            public const string Sub_F = "F";
            public const string Sub_X = "X";
            public const string Sub_Y = "Y";
            public const string Sub_Z = "Z";
            public const string Sub_aVR = "aVR";
            public const string Sub_aVL = "aVL";
            public const string Sub_aVF = "aVF";
            public const string Sub_LF = "LF";
            public const string Sub_RF = "RF";
            public const string Sub_LA = "LA";
            public const string Sub_RA = "RA";
            /// <summary>
            /// "AS" is also Position.Sub_ApneaScreen.
            /// </summary>
            public const string Sub_ES = "ES";
            public const string Sub_AS = "AS";
            public const string Sub_AI = "AI";
            public const string Sub_GND = "GND";
        }
        #endregion

        #region EMG
        public sealed class EMG
        {
            public const string Main = "EMG";
            /// <summary>
            /// Each dotted EMG name starts with "EMG.". The Envelope variants are separate strings
            /// from their base names, e.g. "EMG.Tibialis" versus "EMG.TibialisEnvelope".
            /// </summary>
            public const string Submental = "EMG.Submental";
            public const string Tibialis = "EMG.Tibialis";
            public const string TibialisEnvelope = "EMG.TibialisEnvelope";
            public const string Peripheral = "EMG.Peripheral";
            public const string PeripheralEnvelope = "EMG.PeripheralEnvelope";
            public const string Nuckal = "EMG.Nuckal";
            public const string Intercostal = "EMG.Intercostal";

            public const string Sub_Chin = "Chin";
            public const string Sub_Leg = "Leg";
            /// <summary>
            /// Some sub-type values contain a period themselves, e.g. "Leg.Left". So a period in a
            /// value does not by itself mark a category prefix; splitting on the first period would
            /// yield "Leg", not a category.
            /// </summary>
            public const string Sub_Leg_Left = "Leg.Left";
            public const string Sub_Leg_Right = "Leg.Right";
            public const string Sub_Arm = "Arm";
            public const string Sub_Arm_Left = "Arm.Left";
            public const string Sub_Arm_Right = "Arm.Right";
            /// <summary>
            /// "1" and "2" are numeric text, not numbers, and compare as strings.
            /// </summary>
            public const string Sub_1 = "1";
            public const string Sub_2 = "2";
            public const string Sub_F = "F";
        }
        #endregion

        #region EOG
        public sealed class EOG
        {
            public const string Main = "EOG";

            /// <summary>
            /// EOG sub-types mix electrode labels with plain side names "Left" and "Right". Those
            /// two values are not prefixed and so differ from EMG's "Leg.Left" or "Arm.Right".
            /// </summary>
            public const string Sub_E1 = "E1";
            public const string Sub_E2 = "E2";
            public const string Sub_A1 = "A1";
            public const string Sub_A2 = "A2";
            public const string Sub_M1 = "M1";
            public const string Sub_M2 = "M2";
            public const string Sub_LOC = "LOC";
            public const string Sub_ROC = "ROC";
            public const string Sub_Left = "Left";
            public const string Sub_Right = "Right";
        }
        #endregion

        #region FiO2
        public sealed class FiO2
        {
            /// <summary>
            /// FiO2 has only a Main value.
            /// </summary>
            public const string Main = "FiO2";
        }
        #endregion

        #region Gravity
        public sealed class Gravity
        {
            public const string Main = "Gravity";
            /// <summary>
            /// Member names GravityX, GravityY and GravityZ map to "Gravity.X", "Gravity.Y" and
            /// "Gravity.Z". The name has no period, but the value does.
            /// </summary>
            public const string GravityX = "Gravity.X";
            public const string GravityY = "Gravity.Y";
            public const string GravityZ = "Gravity.Z";

            /// <summary>
            /// Sub_LeftLeg has the value "Leg.Left", the same text as EMG.Sub_Leg_Left, although
            /// the member names order the words differently.
            /// </summary>
            public const string Sub_LeftLeg = "Leg.Left";
            public const string Sub_RightLeg = "Leg.Right";
            public const string Sub_Thorax = "Thorax";
        }
        #endregion

        #region HeartRate
        public sealed class HeartRate
        {
            public const string Main = "HeartRate";
            /// <summary>
            /// All dotted HeartRate names start with "HeartRate.". RRInterval is stored as
            /// "HeartRate.RR", so its suffix differs from the member name.
            /// </summary>
            public const string Averaged = "HeartRate.Averaged";
            public const string BeatBeat = "HeartRate.BeatBeat";
            public const string Variability = "HeartRate.Variability";
            public const string RRInterval = "HeartRate.RR";

            /// <summary>
            /// "EKG" is the same text as EKG.Main.
            /// </summary>
            public const string Sub_EKG = "EKG";
        }
        #endregion

        #region Impedance
        public sealed class Impedance
        {
            /// <summary>
            /// The value is "Imp", not the class name spelled out.
            /// </summary>
            public const string Main = "Imp";
        }
        #endregion

        #region Luminance
        public sealed class Luminance
        {
            public const string Main = "Luminance";
            /// <summary>
            /// Illuminance is stored as plain "Illuminance", without the "Luminance." prefix the
            /// pattern elsewhere would give.
            /// </summary>
            public const string Illuminance = "Illuminance";
        }
        #endregion

        #region Oxygen
        public sealed class O2
        {
            public const string Main = "O2";
            public const string Transcutaneous = "O2.Transcutaneous";
        }
        #endregion

        #region pH
        public sealed class PH
        {
            /// <summary>
            /// The value starts with a lower-case "p", unlike the class name PH; ordinal comparison
            /// with "PH" fails.
            /// </summary>
            public const string Main = "pH";

            /// <summary>
            /// Each catheter site is written as "Catheter." plus the site, giving four values that
            /// share the "Catheter" stem.
            /// </summary>
            public const string Sub_CatheterProximal = "Catheter.Proximal";
            public const string Sub_CatheterDistal = "Catheter.Distal";
            public const string Sub_CatheterGastral = "Catheter.Gastral";
            public const string Sub_CatheterEsophageal = "Catheter.Esophageal";
        }
        #endregion

        #region PTT
        public sealed class PTT
        {
            public const string Main = "PTT";
            /// <summary>
            /// Stored as "PTT.Diff", shorter than the member name Difference.
            /// </summary>
            public const string Difference = "PTT.Diff";
        }
        #endregion

        #region Photic
        public sealed class Photic
        {
            public const string Main = "Photic";
            public const string Sync = "Photic.Sync";

            public const string Sub_T1 = "T1";
        }
        #endregion

        #region Plethismogram
        public sealed class Plethismogram
        {
            /// <summary>
            /// Main holds the short form "Pleth" and MainFull the long form "Plethismogram". Peak
            /// is built on the short form as "Pleth.Peak", and Pulse.Plethismogram also uses
            /// "Pleth" as "Pulse.Pleth".
            /// </summary>
            public const string Main = "Pleth";
            public const string MainFull = "Plethismogram";
            public const string Peak = "Pleth.Peak";

            public const string Sub_Amplitude = "Amplitude";
        }
        #endregion

        #region Position
        public sealed class Position
        {
            /// <summary>
            /// Position uses "Pos" as its stem. PolarAngle and PolarAmplitude add a second level,
            /// "Pos.Polar." plus "Angle" or "Ampl".
            /// </summary>
            public const string Main = "Pos";

            public const string Gravity = "Pos.Gravity";
            public const string PolarAngle = "Pos.Polar.Angle";
            public const string PolarAmplitude = "Pos.Polar.Ampl";
            public const string Discrete = "Pos.Discreet";
            public const string Elevation = "Pos.Elevation";
            public const string Angle = "Pos.Angle";

            public const string Sub_X = "X";
            public const string Sub_Y = "Y";
            public const string Sub_Z = "Z";
            /// <summary>
            /// "Gravity" is also Gravity.Main and Activity.Sub_Gravity.
            /// </summary>
            public const string Sub_Gravity = "Gravity";
            public const string Sub_XSU = "XSU";
            public const string Sub_Thorax = "Thorax";
            /// <summary>
            /// Sub_ApneaScreen is stored as "AS", the same text as EKG.Sub_AS.
            /// </summary>
            public const string Sub_ApneaScreen = "AS";
        }
        #endregion

        #region Pressure
        public sealed class Pressure
        {
            public const string Main = "Pressure";
            /// <summary>
            /// "Pressure.Esophageal" sits under the Pressure stem, while Resp.Pressure is
            /// "Resp.Pressure"; the two do not overlap.
            /// </summary>
            public const string Esophageal = "Pressure.Esophageal";
        }
        #endregion

        #region Pulsation
        public sealed class Pulsation
        {
            public const string Main = "Pulsation";
            public const string Index = "Pulsation.Index";

            public const string Sub_CO2 = "CO2";
        }
        #endregion

        #region Pulse
        public sealed class Pulse
        {
            public const string Main = "Pulse";
            public const string Averaged = "Pulse.Averaged";
            /// <summary>
            /// Uses the short "Pleth" form, matching Plethismogram.Main rather than MainFull.
            /// </summary>
            public const string Plethismogram = "Pulse.Pleth";

            public const string Sub_Probe = "Probe";
            /// <summary>
            /// The probe variants are written as "Probe." plus a suffix, so "Probe.RD" and
            /// "Probe.IR" share a stem with Sub_Probe.
            /// </summary>
            public const string Sub_ProbeRD = "Probe.RD";
            public const string Sub_ProbeIR = "Probe.IR";
            public const string Sub_Quality = "Quality";
            public const string Sub_CO2 = "CO2";
        }
        #endregion

        #region Resp
        public sealed class Resp
        {
            public const string Main = "Resp";
            /// <summary>
            /// Every name from here through Powerloss is "Resp." plus a qualifier. Some member
            /// names put the words in another order than the value, e.g. PressureAuto is
            /// "Resp.AutoPressure".
            /// </summary>
            public const string Flow = "Resp.Flow";
            public const string FlowCal = "Resp.FlowCal";
            public const string K = "Resp.K";
            public const string FlowTemp = "Resp.FlowTemp";
            public const string Pressure = "Resp.Pressure";
            public const string PressureAuto = "Resp.AutoPressure";
            public const string PressureCPAP = "Resp.CPAPPressure";
            public const string PressureManual = "Resp.ManualPressure";
            public const string PressureSnore = "Resp.SnorePressure";
            public const string PressureFlattening = "Resp.FlatteningPressure";
            public const string Movement = "Resp.Movement";
            public const string Inductance = "Resp.Inductance";
            public const string MovementCal = "Resp.MovementCal";
            public const string Effort = "Resp.Effort";
            public const string Snore = "Resp.Snore";
            /// <summary>
            /// SnoreEnvelope is "Resp.SnoreEnvelope", a different string from Snore.Envelope
            /// ("Snore.Envelope").
            /// </summary>
            public const string SnoreEnvelope = "Resp.SnoreEnvelope";
            public const string ThermistorSnore = "Resp.ThermistorSnore";
            public const string Leak = "Resp.Leak";
            public const string LeakFiltered = "Resp.LeakFiltered";
            public const string TidalVolume = "Resp.TidalVolume";
            public const string MinuteVentilation = "Resp.MinuteVentilation";
            public const string Flattening = "Resp.Flattening";
            public const string FlatteningBB = "Resp.FlatteningBB";
            /// <summary>
            /// "Resp.EtCO2" differs from Sub_EtCO2 below ("EtCO2"), which has no prefix.
            /// </summary>
            public const string EtCO2 = "Resp.EtCO2";
            public const string MaskData = "Resp.MaskData";
            public const string Rate = "Resp.Rate";
            public const string Rate2 = "Resp.Rate2";
            public const string RMI = "Resp.RMI";
            public const string Phase = "Resp.Phase";
            public const string Sum = "Resp.Sum";
            public const string SumCal = "Resp.SumCal";
            public const string SumAbs = "Resp.SumAbs";
            public const string Volume = "Resp.Volume";
            public const string ExpirationPressure = "Resp.ExpirationPressure";
            public const string InspirationPressure = "Resp.InspirationPressure";
            public const string SetPressure = "Resp.SetPressure";
            public const string AlveolarVentilation = "Resp.AlveolarVentilation";
            public const string Contribution = "Resp.Contribution";
            public const string ParadoxCal = "Resp.ParadoxCal";
            public const string Powerloss = "Resp.Powerloss";

            /// <summary>
            /// Sensor sub-types come as a bare form and dotted site forms. For example,
            /// "Thermistor" goes with "Thermistor.Nasal", "Thermistor.Oral" and
            /// "Thermistor.NasalOral".
            /// </summary>
            public const string Sub_CannulaNasal = "Cannula.Nasal";
            public const string Sub_CannulaNasalOral = "Cannula.NasalOral";
            public const string Sub_Thermistor = "Thermistor";
            public const string Sub_ThermistorNasal = "Thermistor.Nasal";
            public const string Sub_ThermistorOral = "Thermistor.Oral";
            public const string Sub_ThermistorNasalOral = "Thermistor.NasalOral";
            public const string Sub_Thermocouple = "Thermocouple";
            public const string Sub_ThermocoupleNasal = "Thermocouple.Nasal";
            public const string Sub_ThermocoupleOral = "Thermocouple.Oral";
            public const string Sub_ThermocoupleNasalOral = "Thermocouple.NasalOral";
            public const string Sub_Mask = "Mask";
            public const string Sub_Piezo = "Piezo";
            public const string Sub_PiezoNeck = "Piezo.Neck";
            public const string Sub_PiezoAbdomen = "Piezo.Abdomen";
            public const string Sub_PiezoThorax = "Piezo.Thorax";
            public const string Sub_PneumoFlow = "PneumoFlow";
            public const string Sub_Inductive = "Inductive";
            public const string Sub_InductiveAbdomen = "Inductive.Abdomen";
            public const string Sub_InductiveThorax = "Inductive.Thorax";
            public const string Sub_XSU = "XSU";
            public const string Sub_FlowGenerator = "FlowGenerator";
            public const string Sub_Generic = "Generic";
            public const string Sub_RIP = "RIP";
            public const string Sub_EtCO2 = "EtCO2";
            /// <summary>
            /// "Thorax" is also Gravity.Sub_Thorax and Position.Sub_Thorax.
            /// </summary>
            public const string Sub_Abdomen = "Abdomen";
            public const string Sub_Thorax = "Thorax";

            /// <summary>
            /// These five values have neither the "Resp." prefix nor the Sub_ member naming, so
            /// they match neither pattern used above.
            /// </summary>
            public const string TargetVentilation = "TargetVentilation";
            public const string TriggerCycle = "TriggerCycle";
            public const string InspiratoryTime = "InspiratoryTime";
            public const string ExpiratoryTime = "ExpiratoryTime";
            public const string IEPercent = "IEPercent";
        }
        #endregion

        #region Snore
        public sealed class Snore
        {
            public const string Main = "Snore";
            /// <summary>
            /// "Snore.Envelope" belongs to this class, while the related Resp name is
            /// "Resp.SnoreEnvelope".
            /// </summary>
            public const string Envelope = "Snore.Envelope";

            public const string Sub_Audio = "Audio";
			/// <summary>
			/// The audio sub-types use "Audio." plus a suffix. Sub_AudioDB ("Audio.dB") equals
			/// Audio.dB, a full Audio type name.
			/// </summary>
			public const string Sub_AudioLeft = "Audio.Left";
			public const string Sub_AudioDB = "Audio.dB";
            public const string Sub_AudioRight = "Audio.Right";
            public const string Sub_Pressure = "Pressure";
            public const string Sub_Flow = "Flow";
            public const string Sub_Piezo = "Piezo";
        }
        #endregion

        #region SpO2
        public sealed class SpO2
        {
            public const string Main = "SpO2";
            public const string Averaged = "SpO2.Averaged";
            public const string BeatBeat = "SpO2.BeatBeat";

            /// <summary>
            /// "Quality" and "Probe" are also Pulse.Sub_Quality and Pulse.Sub_Probe.
            /// </summary>
            public const string Sub_Quality = "Quality";
            public const string Sub_Probe = "Probe";
            public const string Sub_CO2 = "CO2";
        }
        #endregion

        #region Status
        public sealed class Status
        {
            public const string Main = "Status";
            /// <summary>
            /// "Status.Voltage" differs from Voltage.Main, which is plain "Voltage".
            /// </summary>
            public const string Voltage = "Status.Voltage";

            /// <summary>
            /// "Battery" is also Voltage.Sub_Battery.
            /// </summary>
            public const string Sub_Battery = "Battery";
        }
        #endregion

        #region Temperature
        public sealed class Temperature
        {
            /// <summary>
            /// The value is "Temp", not "Temperature".
            /// </summary>
            public const string Main = "Temp";

            public const string Sub_Skin = "Skin";
            /// <summary>
            /// "Core" is also Voltage.Sub_Core.
            /// </summary>
            public const string Sub_Core = "Core";
            public const string Sub_Ambient = "Ambient";
            public const string Sub_Infrared = "Infrared";
        }
        #endregion

        #region Voltage
        public sealed class Voltage
        {
            /// <summary>
            /// Same text as Calibration.Main, so a "Voltage" string matches both categories.
            /// </summary>
            public const string Main = "Voltage";

            public const string Sub_Bluetooth = "Bluetooth";
            public const string Sub_Analog = "Analog";
            public const string Sub_Core = "Core";
            public const string Sub_Battery = "Battery";
        }
        #endregion

    }
}
