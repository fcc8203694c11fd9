/*
 * Groups the string tokens that name signal types, one nested class per kind of signal. In each
 * class, Main holds the main type token, Sub_ members hold sub-type tokens such as electrode,
 * sensor or site names, and most other members are dotted main-token variants like "Resp.Flow".
 * SignalTypeUtilities passes a main token and a sub token as the two arguments of
 * SignalType.Parse, so the two sets combine through that call rather than by joining strings by
 * hand. All members are const, so their values are copied into each assembly that uses them when
 * it is built, and changing a value means rebuilding every such assembly.
 */
namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// The outer class only gives the groups a common prefix and has no members of its own; tokens
	/// are read as SignalTypeConstants.Group.Member, e.g. SignalTypeConstants.EEG.Sub_C3 for "C3".
	/// </summary>
	public sealed class SignalTypeConstants
	{
		public sealed class Device
		{
			public const string Main = "Device";
		}

		public sealed class Impedance
		{
			public const string Main = "Imp";
		}

		public sealed class Oximeter
		{
			public const string Main = "Oximeter";
		}

		public sealed class EEG
		{
			public const string Main = "EEG";
			public const string Sub_AF3 = "AF3";
			public const string Sub_AF4 = "AF4";
			public const string Sub_AF7 = "AF7";
			public const string Sub_AF8 = "AF8";
			/// <summary>
			/// Values keep mixed case ("AFz", "Fp1", "Fpz"), so any case-sensitive comparison must
			/// use them exactly as written here.
			/// </summary>
			public const string Sub_AFz = "AFz";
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
			public const string Sub_A1 = "A1";
			public const string Sub_A2 = "A2";
			public const string Sub_M1 = "M1";
			public const string Sub_M2 = "M2";
			/// <summary>
			/// The combined tokens "M1M2" and "A1A2" name a paired reference as a single sub token;
			/// SignalTypeUtilities lists derivations against them, such as EEG_Cz_M1M2, and treats
			/// EEG_M1M2 and EEG_A1A2 as the standard baselines.
			/// </summary>
			public const string Sub_M1M2 = "M1M2";
			public const string Sub_A1A2 = "A1A2";
			public const string Sub_REF = "REF";
			public const string Sub_GND = "GND";
		}

		public sealed class EOG
		{
			public const string Main = "EOG";
			public const string Sub_E1 = "E1";
			public const string Sub_E2 = "E2";
			public const string Sub_E3 = "E3";
			public const string Sub_E4 = "E4";
			/// <summary>
			/// Sub_A1, Sub_A2, Sub_M1 and Sub_M2 hold the same strings as their EEG counterparts,
			/// so a sub token alone does not tell EOG from EEG; only the main token does.
			/// </summary>
			public const string Sub_A1 = "A1";
			public const string Sub_A2 = "A2";
			public const string Sub_M1 = "M1";
			public const string Sub_M2 = "M2";
			public const string Sub_E3E4 = "E3E4";
			public const string Sub_LOC = "LOC";
			public const string Sub_ROC = "ROC";
			/// <summary>
			/// "Left" and "Right" also appear as EMG.Sub_Left and EMG.Sub_Right, which again leaves
			/// the main token to tell the groups apart.
			/// </summary>
			public const string Sub_Left = "Left";
			public const string Sub_Right = "Right";
		}

		public sealed class EMG
		{
			public const string Main = "EMG";
			/// <summary>
			/// Submental through Temporalis are complete main tokens prefixed with "EMG.", not sub
			/// tokens. GetReferencableMainTypes lists "EMG.Submental" as a main type of its own,
			/// next to plain "EMG".
			/// </summary>
			public const string Submental = "EMG.Submental";
			public const string Tibialis = "EMG.Tibialis";
			public const string Peripheral = "EMG.Peripheral";
			public const string Intercostal = "EMG.Intercostal";
			public const string Temporalis = "EMG.Temporalis";
			public const string Sub_Chin = "Chin";
			public const string Sub_Leg = "Leg";
			/// <summary>
			/// Dotted sub tokens carry a side qualifier. Gravity.Sub_LeftLeg and
			/// Gravity.Sub_RightLeg hold the same "Leg.Left" and "Leg.Right" strings.
			/// </summary>
			public const string Sub_Leg_Left = "Leg.Left";
			public const string Sub_Leg_Right = "Leg.Right";
			public const string Sub_Arm = "Arm";
			public const string Sub_Arm_Left = "Arm.Left";
			public const string Sub_Arm_Right = "Arm.Right";
			public const string Sub_1 = "1";
			public const string Sub_2 = "2";
			public const string Sub_F = "F";
			public const string Sub_Left = "Left";
			public const string Sub_Right = "Right";
		}

		public sealed class EKG
		{
			/// <summary>
			/// Main is "ECG" while LegacyType keeps "EKG", so the class name and its Main value
			/// differ. Code that matches ECG signals has to accept both strings, as
			/// GetReferencableMainTypes does by listing "ecg" and "ekg".
			/// </summary>
			public const string Main = "ECG";
			public const string LegacyType = "EKG";
			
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
			public const string Sub_I = "I";
			public const string Sub_II = "II";
			public const string Sub_III = "III";
			/// <summary>
			/// Several sub tokens here are single letters that also occur in other groups (Sub_F in
			/// EMG, Sub_X, Sub_Y, Sub_Z in Position), so they only identify a signal together with
			/// the main token.
			/// </summary>
			public const string Sub_E = "E";
			public const string Sub_C = "C";
			public const string Sub_A = "A";
			public const string Sub_H = "H";
			public const string Sub_M = "M";
			public const string Sub_R = "R";
			public const string Sub_L = "L";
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
			public const string Sub_ES = "ES";
			public const string Sub_AS = "AS";
			public const string Sub_AI = "AI";
			public const string Sub_GND = "GND";
		}

		public sealed class Resp
		{
			public const string Main = "Resp";
			/// <summary>
			/// Members without the Sub_ prefix are complete main tokens made of "Resp." plus a
			/// qualifier. Member names and values do not always line up: PressureAuto is
			/// "Resp.AutoPressure" and PressureCPAP is "Resp.CPAPPressure". Look tokens up by their
			/// value, not by the member name.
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
			public const string SnoreEnvelope = "Resp.SnoreEnvelope";
			public const string ThermistorSnore = "Resp.ThermistorSnore";
			public const string Leak = "Resp.Leak";
			public const string LeakFiltered = "Resp.LeakFiltered";
			public const string TidalVolume = "Resp.TidalVolume";
			public const string MinuteVentilation = "Resp.MinuteVentilation";
			public const string Flattening = "Resp.Flattening";
			public const string FlatteningBB = "Resp.FlatteningBB";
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
			public const string MaxPressure = "Resp.MaxPressure";
			public const string MinPressure = "Resp.MinPressure";
			public const string AlveolarVentilation = "Resp.AlveolarVentilation";
			public const string Contribution = "Resp.Contribution";
			public const string ParadoxCal = "Resp.ParadoxCal";
			public const string Powerloss = "Resp.Powerloss";
			public const string RIPRaw = "Resp.RIPRaw";

			/// <summary>
			/// Sub tokens name the sensor or site, and dotted ones add a location, e.g.
			/// "Thermistor.Nasal". SignalType.Parse(Resp.Flow, Sub_CannulaNasal) in
			/// SignalTypeUtilities pairs "Resp.Flow" with "Cannula.Nasal".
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
			public const string Sub_Differential = "Differential";
			public const string Sub_Inductive = "Inductive";
			public const string Sub_InductiveAbdomen = "Inductive.Abdomen";
			public const string Sub_InductiveThorax = "Inductive.Thorax";
			public const string Sub_XSU = "XSU";
			public const string Sub_FlowGenerator = "FlowGenerator";
			public const string Sub_FlowGenerator2 = "FlowGenerator2";
			public const string Sub_Generic = "Generic";
			public const string Sub_RIP = "RIP";
			public const string Sub_EtCO2 = "EtCO2";
			public const string Sub_Abdomen = "Abdomen";
			public const string Sub_Thorax = "Thorax";

			/// <summary>
			/// These five values carry no "Resp." prefix and their member names no Sub_ prefix, so
			/// whether they act as main or sub tokens depends only on how callers pass them.
			/// </summary>
			public const string TargetVentilation = "TargetVentilation";
			public const string TriggerCycle = "TriggerCycle";
			public const string InspiratoryTime = "InspiratoryTime";
			public const string ExpiratoryTime = "ExpiratoryTime";
			public const string IEPercent = "IEPercent";
			public const string Sub_ExperimentAbdomen = "Experiment.Abdomen";
			public const string Sub_ExperimentThorax = "Experiment.Thorax";

			public const string Sub_Raw = "Raw";
			public const string Sub_RawNasal = "Raw.Nasal";
			public const string Sub_RawMask = "Raw.Mask";
		}

		public sealed class Temperature
		{
			/// <summary>
			/// Main is the short "Temp", which differs from the class name. CO2.Temperature is a
			/// separate dotted token, "CO2.Temperature", that does not start with this value.
			/// </summary>
			public const string Main = "Temp";
			public const string Sub_Skin = "Skin";
			public const string Sub_Core = "Core";
			public const string Sub_Ambient = "Ambient";
			public const string Sub_Infrared = "Infrared";
		}

		public sealed class Pressure
		{
			public const string Main = "Pressure";
			public const string Esophageal = "Pressure.Esophageal";
		}

		public sealed class BloodPressure
		{
			public const string Main = "BloodPressure";
		}

		public sealed class Position
		{
			/// <summary>
			/// Main is the short "Pos", and the dotted variants build on it ("Pos.Gravity").
			/// Schema.PositionType in SignalTypeUtilities is the different string "Position", which
			/// does not equal this Main.
			/// </summary>
			public const string Main = "Pos";
			public const string Gravity = "Pos.Gravity";
			/// <summary>
			/// PolarAngle and PolarAmplitude add a third segment, so a token can contain more than
			/// one dot.
			/// </summary>
			public const string PolarAngle = "Pos.Polar.Angle";
			public const string PolarAmplitude = "Pos.Polar.Ampl";
			public const string Discrete = "Pos.Discreet";
			public const string Elevation = "Pos.Elevation";
			public const string Angle = "Pos.Angle";

			public const string Sub_X = "X";
			public const string Sub_Y = "Y";
			public const string Sub_Z = "Z";
			public const string Sub_Gravity = "Gravity";
			public const string Sub_XSU = "XSU";
			public const string Sub_Thorax = "Thorax";
			/// <summary>
			/// Sub_ApneaScreen stores "AS", the same string as EKG.Sub_AS; the main token tells
			/// them apart.
			/// </summary>
			public const string Sub_ApneaScreen = "AS";
		}

		public sealed class Activity
		{
			public const string Main = "Activity";
			public const string Gravity = "Activity.Gravity";
			public const string Rotation = "Activity.Rotation";

			public const string Sub_Gravity = "Gravity";
			public const string Sub_Video = "Video";
		}

		public sealed class Luminance
		{
			public const string Main = "Luminance";
			/// <summary>
			/// Illuminance has no "Luminance." prefix, unlike the dotted variants in other groups,
			/// so as a string it stands on its own.
			/// </summary>
			public const string Illuminance = "Illuminance";

			public const string Sub_C1 = "C1";
		}

		public sealed class FiO2
		{
			public const string Main = "FiO2";
		}

		public sealed class SpO2
		{
			/// <summary>
			/// Main equals Schema.SpO2GroupName in SignalTypeUtilities, which parses it as plain
			/// "SpO2". Sub_Quality, Sub_Probe and Sub_CO2 repeat strings also defined under Pulse.
			/// </summary>
			public const string Main = "SpO2";
			public const string Averaged = "SpO2.Averaged";
			public const string BeatBeat = "SpO2.BeatBeat";

			public const string Sub_Quality = "Quality";
			public const string Sub_Probe = "Probe";
			public const string Sub_CO2 = "CO2";
		}

		public sealed class Pulse
		{
			public const string Main = "Pulse";
			public const string Averaged = "Pulse.Averaged";
			/// <summary>
			/// Plethismogram here is "Pulse.Pleth", built on Pulse.Main; it is a different token
			/// from Plethismogram.Main "Pleth".
			/// </summary>
			public const string Plethismogram = "Pulse.Pleth";

			public const string Sub_Probe = "Probe";
			public const string Sub_ProbeRD = "Probe.RD";
			public const string Sub_ProbeIR = "Probe.IR";
			public const string Sub_Quality = "Quality";
			public const string Sub_CO2 = "CO2";
		}

		public sealed class Pulsation
		{
			public const string Main = "Pulsation";
			public const string Index = "Pulsation.Index";

			public const string Sub_CO2 = "CO2";
			public const string Sub_SpO2 = "SpO2";
		}

		public sealed class Plethismogram
		{
			/// <summary>
			/// Main is the short "Pleth" and MainFull the long "Plethismogram"; these are different
			/// strings. Peak builds on the short form, as "Pleth.Peak".
			/// </summary>
			public const string Main = "Pleth";
			public const string MainFull = "Plethismogram";
			public const string Peak = "Pleth.Peak";

			public const string Sub_Amplitude = "Amplitude";
		}

		public sealed class Photoplethysmogram
		{
			public const string Main = "Photoplethysmogram";
		}

		public sealed class PTT
		{
			public const string Main = "PTT";
			public const string Difference = "PTT.Diff";
		}

		public sealed class HeartRate
		{
			public const string Main = "HeartRate";
			public const string Averaged = "HeartRate.Averaged";
			public const string BeatBeat = "HeartRate.BeatBeat";
			public const string Variability = "HeartRate.Variability";
			public const string RRInterval = "HeartRate.RR";

			/// <summary>
			/// Sub_EKG holds "ECG", equal to EKG.Main and not to EKG.LegacyType "EKG".
			/// </summary>
			public const string Sub_EKG = "ECG";
		}

		public sealed class CO2
		{
			public const string Main = "CO2";
			public const string EndTidal = "CO2.EndTidal";
			public const string Inspiration = "CO2.Inspiration";
			public const string Waveform = "CO2.Waveform";
			public const string Transcutaneous = "CO2.Transcutaneous";
			public const string Power = "CO2.Power";
			public const string Temperature = "CO2.Temperature";
			public const string Sub_Pascal = "Pascal";
		}

		public sealed class O2
		{
			public const string Main = "O2";
			public const string Transcutaneous = "O2.Transcutaneous";
		}

		public sealed class PH
		{
			/// <summary>
			/// Main is "pH" with a lowercase first letter, so it only matches case-sensitive
			/// lookups written the same way.
			/// </summary>
			public const string Main = "pH";

			public const string Sub_CatheterProximal = "Catheter.Proximal";
			public const string Sub_CatheterDistal = "Catheter.Distal";
			public const string Sub_CatheterGastral = "Catheter.Gastral";
			public const string Sub_CatheterEsophageal = "Catheter.Esophageal";
		}

		public sealed class Status
		{
			public const string Main = "Status";
			public const string Voltage = "Status.Voltage";
			public const string Sub_Battery = "Battery";
		}

		public sealed class Calibration
		{
			/// <summary>
			/// Calibration.Main is "Voltage", the same string as Voltage.Main. A token with this
			/// main value cannot be told apart as calibration or voltage from the string alone.
			/// </summary>
			public const string Main = "Voltage";
		}

		public sealed class Gravity
		{
			public const string Main = "Gravity";
			/// <summary>
			/// GravityX, GravityY and GravityZ are dotted main tokens, one per axis, while the Sub_
			/// members name the body site. MagneticField and AngularVelocity below follow the same
			/// per-axis pattern without sub tokens.
			/// </summary>
			public const string GravityX = "Gravity.X";
			public const string GravityY = "Gravity.Y";
			public const string GravityZ = "Gravity.Z";

			public const string Sub_LeftLeg = "Leg.Left";
			public const string Sub_RightLeg = "Leg.Right";
			public const string Sub_Thorax = "Thorax";
		}

		public sealed class MagneticField
		{
			public const string Main = "MagneticField";
			public const string X = "MagneticField.X";
			public const string Y = "MagneticField.Y";
			public const string Z = "MagneticField.Z";
		}

		public sealed class AngularVelocity
		{
			public const string Main = "AngularVelocity";
			public const string X = "AngularVelocity.X";
			public const string Y = "AngularVelocity.Y";
			public const string Z = "AngularVelocity.Z";
		}

		public sealed class Snore
		{
			public const string Main = "Snore";
			public const string Envelope = "Snore.Envelope";

			public const string Sub_Audio = "Audio";
			public const string Sub_AudioLeft = "Audio.Left";
			/// <summary>
			/// Sub_AudioDB holds "Audio.dB", the same string that Audio.dB uses as a main token;
			/// here it serves as a sub token under Snore.
			/// </summary>
			public const string Sub_AudioDB = "Audio.dB";
			public const string Sub_AudioRight = "Audio.Right";
			public const string Sub_Pressure = "Pressure";
			public const string Sub_Flow = "Flow";
			public const string Sub_Piezo = "Piezo";
		}

		public sealed class Audio
		{
			public const string Main = "Audio";
			public const string dB = "Audio.dB";

			public const string Sub_Respiratory = "Respiratory";
		}

		public sealed class Photic
		{
			public const string Main = "Photic";
			public const string Sync = "Photic.Sync";

			public const string Sub_T1 = "T1";
		}

		public sealed class Voltage
		{
			public const string Main = "Voltage";
			public const string Sub_Bluetooth = "Bluetooth";
			public const string Sub_Analog = "Analog";
			/// <summary>
			/// Sub_Core and Sub_Battery repeat strings from Temperature.Sub_Core and
			/// Status.Sub_Battery.
			/// </summary>
			public const string Sub_Core = "Core";
			public const string Sub_Battery = "Battery";
		}

		public sealed class Current
		{
			public const string Main = "Current";
			/// <summary>
			/// Sub_Device holds "Device", equal to Device.Main.
			/// </summary>
			public const string Sub_Device = "Device";
		}
	}
}
