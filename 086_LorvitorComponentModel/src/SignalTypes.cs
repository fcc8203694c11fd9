/*
 * Collects the program's named signal types and a check that sorts them. A long run of static
 * readonly fields builds each SignalType once from a main type and, where given, one or two
 * further parts. The extension method IsUnipolarExGSignal compares a caller's type first against a
 * few of those fields and then against a list of main-type names. A two-entry dictionary pairs the
 * ECG and EKG fields so that looking up one yields the other. String constants, Named pairs of
 * plugin id and display text, and the NameValue reference names sit beside them for code that
 * matches signals by text. All fields are set during type initialization in the order written, and
 * the dictionary reads two earlier fields, so that order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Static so that its method can be an extension on SignalType. C# runs the field initializers
	/// below once, in textual order, before the class is first used. If any Parse call there
	/// throws, the runtime wraps it in a TypeInitializationException and every later use of the
	/// class fails as well.
	/// </summary>
	public static class SignalTypes
	{
		/// <summary>
		/// Decides from two lists whether a signal type counts as unipolar ExG. A fixed set of
		/// known types is excluded first. After that, a type passes only when its main type is one
		/// of the ExG names and its reference is blank. The static fields are read at call time, so
		/// the method works wherever it sits among them.
		/// </summary>
		public static bool IsUnipolarExGSignal(this SignalType signalType)
		{
			// A null type gives false instead of reaching the MainType and Reference reads below.
			if (signalType == null)
				return false;

			// Exclusion comes first, so a type equal to one of these returns false even when its
			// main type would match the next list. Matching goes through SignalType.Equals. A
			// fresh list, including the two Parse calls for temporalis Left and Right, is built on
			// every call.
			if (new List<SignalType>
			{
				SignalTypes.EKG, SignalTypes.EKGLegacy, SignalTypes.EOG, SignalTypes.EOGLeft, SignalTypes.EOGRight,
				SignalTypes.EEG, SignalTypes.LimbMovement, SignalTypes.LimbMovementLeft, SignalTypes.LimbMovementRight, SignalTypes.EMGSubmental,
				SignalType.Parse("EMG.Temporalis", "Left"), SignalType.Parse("EMG.Temporalis", "Right"),
			}.Any(st => st.Equals(signalType)))
				return false;

			// Main-type names are compared ignoring case under the current culture's casing rules,
			// so "eeg" matches "EEG". The list holds ECG but not EKG, so a type with main type EKG
			// that was not excluded above falls through to false. On a name match the answer is
			// whatever IsNullOrWhiteSpace gives for Reference. For example, main type EMG.Tibialis
			// turns on whether the reference is blank.
			if (new List<string>
			{
				"EEG", "EOG", "ECG", "EMG", "EMG.Submental", "EMG.Tibialis", "EMG.Peripheral", "EMG.Intercostal", "EMG.Temporalis"
			}.Any(mt => string.Equals(mt, signalType.MainType, StringComparison.CurrentCultureIgnoreCase)))
				return signalType.Reference.IsNullOrWhiteSpace();

			// A main type outside the list, such as Resp.Flow, ends here as false.
			return false;
		}



		/// <summary>
		/// Each field below is a shared SignalType built once by Parse from a main type, an
		/// optional second part and, for some, a third. Callers compare against these instead of
		/// parsing the strings again. Readonly stops the references from being reassigned; it says
		/// nothing about the objects they point to.
		/// </summary>
		public static readonly SignalType CannulaFlow = SignalType.Parse("Resp.Flow", "Cannula.Nasal");
		public static readonly SignalType CannulaPressure = SignalType.Parse("Resp.Pressure", "Cannula.Nasal");
		public static readonly SignalType DifferentialPressure = SignalType.Parse("Resp.Pressure", "Differential");
		public static readonly SignalType PneumoflowPressure = SignalType.Parse("Resp.Pressure", "PneumoFlow");
		public static readonly SignalType AbdomenBeltAC = SignalType.Parse("Resp.Movement", "Inductive.Abdomen");
		public static readonly SignalType ThoraxBeltAC = SignalType.Parse("Resp.Movement", "Inductive.Thorax");
		public static readonly SignalType AbdomenBeltDC = SignalType.Parse("Resp.Inductance", "Abdomen");
		public static readonly SignalType ThoraxBeltDC = SignalType.Parse("Resp.Inductance", "Thorax");
		public static readonly SignalType AbdomenBeltFast = SignalType.Parse("Resp.Movement", "Experiment.Abdomen");
		public static readonly SignalType ThoraxBeltFast = SignalType.Parse("Resp.Movement", "Experiment.Thorax");
		public static readonly SignalType AbdomenInductanceFast = SignalType.Parse("Resp.Inductance", "Experiment.Abdomen");
		public static readonly SignalType ThoraxInductanceFast = SignalType.Parse("Resp.Inductance", "Experiment.Thorax");
		public static readonly SignalType AbdomenBeltRaw = SignalType.Parse("Resp.RIPRaw", "Abdomen");
		public static readonly SignalType ThoraxBeltRaw = SignalType.Parse("Resp.RIPRaw", "Thorax");
		public static readonly SignalType Saturation = SignalType.Parse("SpO2.Averaged", "Probe");
		public static readonly SignalType Saturation_CO2 = SignalType.Parse("SpO2.Averaged", "CO2");
		public static readonly SignalType Pleth_CO2 = SignalType.Parse("Pleth", "CO2");
		public static readonly SignalType SaturationBB = SignalType.Parse("SpO2.BeatBeat", "Probe");
		public static readonly SignalType Pulse = SignalType.Parse("Pulse.Averaged", "Probe");
		public static readonly SignalType Pulse_CO2 = SignalType.Parse("Pulse.Averaged", "CO2");
		public static readonly SignalType Gravity_X = SignalType.Parse("Gravity.X", "Thorax");
		public static readonly SignalType Gravity_Y = SignalType.Parse("Gravity.Y", "Thorax");
		public static readonly SignalType Gravity_Z = SignalType.Parse("Gravity.Z", "Thorax");
		/// <summary>
		/// The magnetic field and angular velocity types pass only a main type, unlike the gravity
		/// types above, which also pass Thorax.
		/// </summary>
		public static readonly SignalType MagneticField_X = SignalType.Parse("MagneticField.X");
		public static readonly SignalType MagneticField_Y = SignalType.Parse("MagneticField.Y");
		public static readonly SignalType MagneticField_Z = SignalType.Parse("MagneticField.Z");
		public static readonly SignalType AngularVelocity_X = SignalType.Parse("AngularVelocity.X");
		public static readonly SignalType AngularVelocity_Y = SignalType.Parse("AngularVelocity.Y");
		public static readonly SignalType AngularVelocity_Z = SignalType.Parse("AngularVelocity.Z");
		/// <summary>
		/// Parsed from the same arguments as AudioVolume further down.
		/// </summary>
		public static readonly SignalType SnoreEnvelope = SignalType.Parse("Snore.Envelope", "Audio");
		public static readonly SignalType MaskPressure = SignalType.Parse("Resp.Pressure", "Mask");
		public static readonly SignalType RawPressure = SignalType.Parse("Resp.Pressure", "Raw");
		public static readonly SignalType RawNasalPressure = SignalType.Parse("Resp.Pressure", "Raw.Nasal");
		public static readonly SignalType RawMaskPressure = SignalType.Parse("Resp.Pressure", "Raw.Mask");
		public static readonly SignalType MaskPressure1 = SignalType.Parse("Resp.Pressure", "Mask.1");
		/// <summary>
		/// Parsed from the same arguments as FG_MaskPressure in the flow generator block.
		/// </summary>
		public static readonly SignalType FlowGeneratorPressure = SignalType.Parse("Resp.Pressure", "FlowGenerator");
		public static readonly SignalType Snore = SignalType.Parse("Resp.Snore", "Cannula.Nasal");
		/// <summary>
		/// Pleth, Plethismogram and Photoplethysmogram are parsed from three different strings, and
		/// each has its own field.
		/// </summary>
		public static readonly SignalType Pleth = SignalType.Parse("Pleth");
		public static readonly SignalType Plethismogram = SignalType.Parse("Plethismogram");
		public static readonly SignalType Photoplethysmogram = SignalType.Parse("Photoplethysmogram");
		public static readonly SignalType PlethAmplitude = SignalType.Parse("Pleth", "Amplitude");
		public static readonly SignalType Pleth2 = SignalType.Parse("Pulse.Pleth", "Probe.RD");
		public static readonly SignalType Thermocouple = SignalType.Parse("Resp.FlowTemp", "Thermocouple.Nasal");
		public static readonly SignalType Thermistor = SignalType.Parse("Resp.FlowTemp", "Thermistor.Nasal");
		public static readonly SignalType Audio = SignalType.Parse("Audio", "Respiratory");
		public static readonly SignalType AudioVolume = SignalType.Parse("Snore.Envelope", "Audio");
		public static readonly SignalType AudioVolumeLeft = SignalType.Parse("Snore.Envelope", "Audio.Left");
		public static readonly SignalType AudioVolumeDB = SignalType.Parse("Snore.Envelope", "Audio.dB");
		public static readonly SignalType AudioVolumeRight = SignalType.Parse("Snore.Envelope", "Audio.Right");
		public static readonly SignalType Phase = SignalType.Parse("Resp.Phase", "RIP");
		public static readonly SignalType Phase_Ebm = SignalType.Parse("Resp.Phase", "Inductive");
		public static readonly SignalType PTT = SignalType.Parse("PTT");
		/// <summary>
		/// The field names and parsed strings cross here: EKGLegacy parses "EKG" and EKG parses
		/// "ECG". Both are excluded in IsUnipolarExGSignal and paired in
		/// SignalTypeFallbackDictionary, which needs these two lines to run before it.
		/// </summary>
		public static readonly SignalType EKGLegacy = SignalType.Parse("EKG");
		public static readonly SignalType EKG = SignalType.Parse("ECG");
		public static readonly SignalType EKG_LA = SignalType.Parse("ECG", "LA");
		public static readonly SignalType EKG_RA = SignalType.Parse("ECG", "RA");
		public static readonly SignalType EKG_LF = SignalType.Parse("ECG", "LF");
		/// <summary>
		/// These lead types pass three parts: the main type, then two lead names such as LF and RA.
		/// The three types just above pass only one lead name.
		/// </summary>
		public static readonly SignalType EKG_LF_RA = SignalType.Parse("ECG", "LF", "RA");
		public static readonly SignalType EKG_LA_RA = SignalType.Parse("ECG", "LA", "RA");
		public static readonly SignalType EKG_LF_LA = SignalType.Parse("ECG", "LF", "LA");
		public static readonly SignalType EKG_LA_RF = SignalType.Parse("ECG", "LA", "RF");
		/// <summary>
		/// The _Legacy leads repeat three of the ECG lead pairs with main type "EKG". No legacy
		/// field matches LA with RF.
		/// </summary>
		public static readonly SignalType EKG_LF_RA_Legacy = SignalType.Parse("EKG", "LF", "RA");
		public static readonly SignalType EKG_LA_RA_Legacy = SignalType.Parse("EKG", "LA", "RA");
		public static readonly SignalType EKG_LF_LA_Legacy = SignalType.Parse("EKG", "LF", "LA");
		public static readonly SignalType HeartRate = SignalType.Parse("HeartRate.BeatBeat", "ECG");
		public static readonly SignalType HeartRate2 = SignalType.Parse("HeartRate", "ECG");
		public static readonly SignalType EtCO2 = SignalType.Parse("CO2.EndTidal");
		public static readonly SignalType EtCO2_Waveform = SignalType.Parse("CO2.Waveform");
		public static readonly SignalType EtCO2_RR = SignalType.Parse("Resp.Rate", "EtCO2");
		public static readonly SignalType TcCO2 = SignalType.Parse("CO2.Transcutaneous");
		public static readonly SignalType TcCO2_Pascal = SignalType.Parse("CO2.Transcutaneous", "Pascal");
		public static readonly SignalType TcO2_Pascal = SignalType.Parse("O2.Transcutaneous", "Pascal");
		public static readonly SignalType TcO2 = SignalType.Parse("O2.Transcutaneous");
		public static readonly SignalType CO2_Power = SignalType.Parse("CO2.Power");
		public static readonly SignalType CO2_Temperature = SignalType.Parse("CO2.Temperature");
		public static readonly SignalType CO2 = SignalType.Parse("CO2");
		public static readonly SignalType Flow_Phase_Inspiration = SignalType.Parse("Flow.Phase", "Inspiration");
		/// <summary>
		/// EOGLeft and EOGRight parse the same arguments as EOG_Left and EOG_Right further down.
		/// The exclusion list in IsUnipolarExGSignal names only these two.
		/// </summary>
		public static readonly SignalType EOGLeft = SignalType.Parse("EOG", "Left");
		public static readonly SignalType EOGRight = SignalType.Parse("EOG", "Right");
		public static readonly SignalType ThoraxPiezo = SignalType.Parse("Resp.Movement", "Piezo.Thorax");
		public static readonly SignalType AbdomenPiezo = SignalType.Parse("Resp.Movement", "Piezo.Abdomen");
		/// <summary>
		/// Listed in IsUnipolarExGSignal's exclusions, as are the three tibialis types below.
		/// </summary>
		public static readonly SignalType EMGSubmental = SignalType.Parse("EMG.Submental", "Chin");
		public static readonly SignalType SnorePiezo = SignalType.Parse("Resp.Snore", "Piezo");
		public static readonly SignalType RIPSum = SignalType.Parse("Resp.Sum", "RIP");
		public static readonly SignalType RIPFlow = SignalType.Parse("Resp.Flow", "RIP");
		public static readonly SignalType LimbMovement = SignalType.Parse("EMG.Tibialis", "Leg");
		public static readonly SignalType LimbMovementLeft = SignalType.Parse("EMG.Tibialis", "Leg.Left");
		public static readonly SignalType LimbMovementRight = SignalType.Parse("EMG.Tibialis", "Leg.Right");
		public static readonly SignalType PositionDiscrete = SignalType.Parse("Pos.Discreet", "Thorax");
		public static readonly SignalType Activity = SignalType.Parse("Activity", "Gravity");
		public static readonly SignalType Position = SignalType.Parse("Pos.Angle", "Gravity");
		public static readonly SignalType Elevation = SignalType.Parse("Pos.Elevation", "Gravity");
		public static readonly SignalType RespRate = SignalType.Parse("Resp.Rate");
		public static readonly SignalType RespRate_Ebm = SignalType.Parse("Resp.Rate", "Inductive");
		public static readonly SignalType Flattening = SignalType.Parse("Resp.Flattening", "Cannula.Nasal");
		public static readonly SignalType PhoticSyncT1 = SignalType.Parse("Photic.Sync", "T1");
		public static readonly SignalType VideoActivity = SignalType.Parse("Activity", "Video");
		public static readonly SignalType PulsationIndex = SignalType.Parse("Pulsation.Index", "CO2");
		public static readonly SignalType PulsationIndex_SpO2 = SignalType.Parse("Pulsation.Index", "SpO2");
		public static readonly SignalType K = SignalType.Parse("Resp.K", "RIP");
		public static readonly SignalType K2 = SignalType.Parse("K.2", "RIP");
		public static readonly SignalType AbdomenCal = SignalType.Parse("Resp.MovementCal", "Inductive.Abdomen");
		public static readonly SignalType RIPSumCal = SignalType.Parse("Resp.SumCal", "RIP");
		public static readonly SignalType RIPFlowCal = SignalType.Parse("Resp.FlowCal", "RIP");
		public static readonly SignalType RIPFlowCal2 = SignalType.Parse("Resp.FlowCal", "RIP.Fixed");
		public static readonly SignalType RIPParadoxCal = SignalType.Parse("Resp.ParadoxCal", "RIP");
		public static readonly SignalType RIPThoraxContribution = SignalType.Parse("Resp.Contribution", "Inductive.Thorax");
		public static readonly SignalType RIPPowerloss = SignalType.Parse("Resp.Powerloss", "RIP");
		public static readonly SignalType Light = SignalType.Parse("Luminance");
		public static readonly SignalType LightC1 = SignalType.Parse("Luminance", "C1");
		public static readonly SignalType VoltageBluetooth = SignalType.Parse("Voltage", "Bluetooth");
		public static readonly SignalType VoltageAnalog = SignalType.Parse("Voltage", "Analog");
		public static readonly SignalType VoltageCore = SignalType.Parse("Voltage", "Core");
		public static readonly SignalType VoltageBattery = SignalType.Parse("Voltage", "Battery");
		public static readonly SignalType DeviceCurrent = SignalType.Parse("Current", "Device");
		public static readonly SignalType MaskSetPressure = SignalType.Parse("Resp.SetPressure", "Mask");
		/// <summary>
		/// The first flow generator set passes FlowGenerator as the second part throughout.
		/// </summary>
		public static readonly SignalType FG_MaskPressure = SignalType.Parse("Resp.Pressure", "FlowGenerator");
		public static readonly SignalType FG_PatientFlow = SignalType.Parse("Resp.Flow", "FlowGenerator");
		public static readonly SignalType FG_InstantLeak = SignalType.Parse("Resp.Leak", "FlowGenerator");
		public static readonly SignalType FG_FilteredLeak = SignalType.Parse("Resp.LeakFiltered", "FlowGenerator");
		public static readonly SignalType FG_TidalVolume = SignalType.Parse("Resp.TidalVolume", "FlowGenerator");
		public static readonly SignalType FG_AutoPressure = SignalType.Parse("Resp.AutoPressure", "FlowGenerator");
		public static readonly SignalType FG_RespiratoryRate = SignalType.Parse("Resp.Rate", "FlowGenerator");
		public static readonly SignalType FG_MinuteVentilation = SignalType.Parse("Resp.MinuteVentilation", "FlowGenerator");
		public static readonly SignalType FG_CPAPSetPressure = SignalType.Parse("Resp.CPAPPressure", "FlowGenerator");
		public static readonly SignalType FG_SetPressure = SignalType.Parse("Resp.SetPressure", "FlowGenerator");
		public static readonly SignalType FG_ExpirationPressure = SignalType.Parse("Resp.ExpirationPressure", "FlowGenerator");
		public static readonly SignalType FG_InspirationPressure = SignalType.Parse("Resp.InspirationPressure", "FlowGenerator");
		public static readonly SignalType FG_AlveolarVentilation = SignalType.Parse("Resp.AlveolarVentilation", "FlowGenerator");
		public static readonly SignalType FG_FiO2 = SignalType.Parse("FiO2", "FlowGenerator");
		public static readonly SignalType FG_SpO2 = SignalType.Parse("SpO2", "FlowGenerator");
		public static readonly SignalType FG_PulseRate = SignalType.Parse("Pulse", "FlowGenerator");
		public static readonly SignalType FG_Snore = SignalType.Parse("Resp.Snore", "FlowGenerator");
		public static readonly SignalType FG_Flattening = SignalType.Parse("Resp.Flattening", "FlowGenerator");
		public static readonly SignalType FG_PressureManual = SignalType.Parse("Resp.ManualPressure", "FlowGenerator");
		public static readonly SignalType FG_PressureSnore = SignalType.Parse("Resp.SnorePressure", "FlowGenerator");
		public static readonly SignalType FG_PressureFlattening = SignalType.Parse("Resp.FlatteningPressure", "FlowGenerator");
		public static readonly SignalType FG_TargetVentilation = SignalType.Parse("TargetVentilation", "FlowGenerator");
		public static readonly SignalType FG_TriggerCycle = SignalType.Parse("TriggerCycle", "FlowGenerator");
		public static readonly SignalType FG_InspiratoryTime = SignalType.Parse("InspiratoryTime", "FlowGenerator");
		public static readonly SignalType FG_ExpiratoryTime = SignalType.Parse("ExpiratoryTime", "FlowGenerator");
		public static readonly SignalType FG_IEPercent = SignalType.Parse("IEPercent", "FlowGenerator");
		public static readonly SignalType FG_MaxPressure = SignalType.Parse("Resp.MaxPressure", "FlowGenerator");
		public static readonly SignalType FG_MinPressure = SignalType.Parse("Resp.MinPressure", "FlowGenerator");
		/// <summary>
		/// The second set passes FlowGenerator2 instead. Only some of the first set's types have a
		/// counterpart here.
		/// </summary>
		public static readonly SignalType FG_SetPressure2 = SignalType.Parse("Resp.SetPressure", "FlowGenerator2");
		public static readonly SignalType FG_ExpirationPressure2 = SignalType.Parse("Resp.ExpirationPressure", "FlowGenerator2");
		public static readonly SignalType FG_InspirationPressure2 = SignalType.Parse("Resp.InspirationPressure", "FlowGenerator2");
		public static readonly SignalType FG_FilteredLeak2 = SignalType.Parse("Resp.LeakFiltered", "FlowGenerator2");
		public static readonly SignalType FG_MaskPressure2 = SignalType.Parse("Resp.Pressure", "FlowGenerator2");
		public static readonly SignalType FG_PatientFlow2 = SignalType.Parse("Resp.Flow", "FlowGenerator2");
		public static readonly SignalType FG_RespiratoryRate2 = SignalType.Parse("Resp.Rate", "FlowGenerator2");
		public static readonly SignalType FG_MinuteVentilation2 = SignalType.Parse("Resp.MinuteVentilation", "FlowGenerator2");
		public static readonly SignalType FG_RawLeak2 = SignalType.Parse("Resp.Leak", "FlowGenerator2");
		public static readonly SignalType FG_TargetMinuteVentilation2 = SignalType.Parse("TargetVentilation", "FlowGenerator2");
		public static readonly SignalType FG_TidalVolume2 = SignalType.Parse("Resp.TidalVolume", "FlowGenerator2");
		public static readonly SignalType Device = SignalType.Parse("Device");
		/// <summary>
		/// EEG with no further part is one of the types IsUnipolarExGSignal excludes. The EEG types
		/// after it add a site and, in this first block, a second part such as A1, M2 or M1M2.
		/// </summary>
		public static readonly SignalType EEG = SignalType.Parse("EEG");
		public static readonly SignalType EEG_C4_A1 = SignalType.Parse("EEG", "C4", "A1");
		public static readonly SignalType EEG_F4_A1 = SignalType.Parse("EEG", "F4", "A1");
		public static readonly SignalType EEG_Fp2_A1 = SignalType.Parse("EEG", "Fp2", "A1");
		public static readonly SignalType EEG_P4_A1 = SignalType.Parse("EEG", "P4", "A1");
		public static readonly SignalType EEG_O2_A1 = SignalType.Parse("EEG", "O2", "A1");
		public static readonly SignalType EEG_C3_A2 = SignalType.Parse("EEG", "C3", "A2");
		public static readonly SignalType EEG_F4_A2 = SignalType.Parse("EEG", "F3", "A2");
		public static readonly SignalType EEG_Fp1_A2 = SignalType.Parse("EEG", "Fp1", "A2");
		public static readonly SignalType EEG_P3_A2 = SignalType.Parse("EEG", "P3", "A2");
		public static readonly SignalType EEG_O1_A2 = SignalType.Parse("EEG", "O1", "A2");
		public static readonly SignalType EEG_C4_M1 = SignalType.Parse("EEG", "C4", "M1");
		public static readonly SignalType EEG_F4_M1 = SignalType.Parse("EEG", "F4", "M1");
		public static readonly SignalType EEG_Fp2_M1 = SignalType.Parse("EEG", "Fp2", "M1");
		public static readonly SignalType EEG_P4_M1 = SignalType.Parse("EEG", "P4", "M1");
		public static readonly SignalType EEG_O2_M1 = SignalType.Parse("EEG", "O2", "M1");
		public static readonly SignalType EEG_C3_M2 = SignalType.Parse("EEG", "C3", "M2");
		public static readonly SignalType EEG_F3_M2 = SignalType.Parse("EEG", "F3", "M2");
		public static readonly SignalType EEG_Fp1_M2 = SignalType.Parse("EEG", "Fp1", "M2");
		public static readonly SignalType EEG_P3_M2 = SignalType.Parse("EEG", "P3", "M2");
		public static readonly SignalType EEG_O1_M2 = SignalType.Parse("EEG", "O1", "M2");
		public static readonly SignalType EEG_M1M2 = SignalType.Parse("EEG", "M1M2");
		public static readonly SignalType EEG_A1A2 = SignalType.Parse("EEG", "A1A2");
		public static readonly SignalType EEG_Cz_M1M2 = SignalType.Parse("EEG", "Cz", "M1M2");
		public static readonly SignalType EEG_Cz_A1A2 = SignalType.Parse("EEG", "Cz", "A1A2");
		public static readonly SignalType EEG_Fz_M1M2 = SignalType.Parse("EEG", "Fz", "M1M2");
		public static readonly SignalType EEG_Fz_A1A2 = SignalType.Parse("EEG", "Fz", "A1A2");
		public static readonly SignalType EEG_Pz_M1M2 = SignalType.Parse("EEG", "Pz", "M1M2");
		public static readonly SignalType EEG_Pz_A1A2 = SignalType.Parse("EEG", "Pz", "A1A2");
		public static readonly SignalType EEG_Oz_M1M2 = SignalType.Parse("EEG", "Oz", "M1M2");
		public static readonly SignalType EEG_Oz_A1A2 = SignalType.Parse("EEG", "Oz", "A1A2");
		public static readonly SignalType EEG_F7_A2 = SignalType.Parse("EEG", "F7", "A2");
		public static readonly SignalType EEG_T3_A2 = SignalType.Parse("EEG", "T3", "A2");
		public static readonly SignalType EEG_T5_A2 = SignalType.Parse("EEG", "T5", "A2");
		public static readonly SignalType EEG_F7_M2 = SignalType.Parse("EEG", "F7", "M2");
		public static readonly SignalType EEG_T3_M2 = SignalType.Parse("EEG", "T3", "M2");
		public static readonly SignalType EEG_T5_M2 = SignalType.Parse("EEG", "T5", "M2");
		public static readonly SignalType EEG_F8_A1 = SignalType.Parse("EEG", "F8", "A1");
		public static readonly SignalType EEG_T4_A1 = SignalType.Parse("EEG", "T4", "A1");
		public static readonly SignalType EEG_T6_A1 = SignalType.Parse("EEG", "T6", "A1");
		public static readonly SignalType EEG_F8_M1 = SignalType.Parse("EEG", "F8", "M1");
		public static readonly SignalType EEG_T4_M1 = SignalType.Parse("EEG", "T4", "M1");
		public static readonly SignalType EEG_T6_M1 = SignalType.Parse("EEG", "T6", "M1");
		/// <summary>
		/// None of these single-site EEG types is named in the exclusion list of
		/// IsUnipolarExGSignal. Their result there therefore rests on the main type and Reference
		/// that Parse gives them.
		/// </summary>
		public static readonly SignalType EEG_Fp1 = SignalType.Parse("EEG", "Fp1");
		public static readonly SignalType EEG_Fp2 = SignalType.Parse("EEG", "Fp2");
		public static readonly SignalType EEG_AF3 = SignalType.Parse("EEG", "AF3");
		public static readonly SignalType EEG_AF4 = SignalType.Parse("EEG", "AF4");
		public static readonly SignalType EEG_AF7 = SignalType.Parse("EEG", "AF7");
		public static readonly SignalType EEG_AF8 = SignalType.Parse("EEG", "AF8");
		public static readonly SignalType EEG_AFz = SignalType.Parse("EEG", "AFz");
		/// <summary>
		/// AF sites with E3E4 as the third part.
		/// </summary>
		public static readonly SignalType EEG_AF3_E3E4 = SignalType.Parse("EEG", "AF3", "E3E4");
		public static readonly SignalType EEG_AF4_E3E4 = SignalType.Parse("EEG", "AF4", "E3E4");
		public static readonly SignalType EEG_AF7_E3E4 = SignalType.Parse("EEG", "AF7", "E3E4");
		public static readonly SignalType EEG_AF8_E3E4 = SignalType.Parse("EEG", "AF8", "E3E4");
		public static readonly SignalType EEG_A1 = SignalType.Parse("EEG", "A1");
		public static readonly SignalType EEG_A2 = SignalType.Parse("EEG", "A2");
		public static readonly SignalType EEG_F3 = SignalType.Parse("EEG", "F3");
		public static readonly SignalType EEG_F4 = SignalType.Parse("EEG", "F4");
		public static readonly SignalType EEG_C3 = SignalType.Parse("EEG", "C3");
		public static readonly SignalType EEG_C4 = SignalType.Parse("EEG", "C4");
		public static readonly SignalType EEG_P3 = SignalType.Parse("EEG", "P3");
		public static readonly SignalType EEG_P4 = SignalType.Parse("EEG", "P4");
		public static readonly SignalType EEG_O1 = SignalType.Parse("EEG", "O1");
		public static readonly SignalType EEG_O2 = SignalType.Parse("EEG", "O2");
		public static readonly SignalType EEG_F7 = SignalType.Parse("EEG", "F7");
		public static readonly SignalType EEG_F8 = SignalType.Parse("EEG", "F8");
		public static readonly SignalType EEG_T3 = SignalType.Parse("EEG", "T3");
		public static readonly SignalType EEG_T4 = SignalType.Parse("EEG", "T4");
		public static readonly SignalType EEG_T5 = SignalType.Parse("EEG", "T5");
		public static readonly SignalType EEG_T6 = SignalType.Parse("EEG", "T6");
		public static readonly SignalType EEG_M1 = SignalType.Parse("EEG", "M1");
		public static readonly SignalType EEG_M2 = SignalType.Parse("EEG", "M2");
		public static readonly SignalType EEG_Fz = SignalType.Parse("EEG", "Fz");
		public static readonly SignalType EEG_Cz = SignalType.Parse("EEG", "Cz");
		public static readonly SignalType EEG_Pz = SignalType.Parse("EEG", "Pz");
		/// <summary>
		/// Plain EOG, like plain EEG and ECG, is excluded in IsUnipolarExGSignal.
		/// </summary>
		public static readonly SignalType EOG = SignalType.Parse("EOG");
		public static readonly SignalType EOG_E1 = SignalType.Parse("EOG", "E1");
		public static readonly SignalType EOG_E2 = SignalType.Parse("EOG", "E2");
		public static readonly SignalType EOG_E3 = SignalType.Parse("EOG", "E3");
		public static readonly SignalType EOG_E4 = SignalType.Parse("EOG", "E4");
		public static readonly SignalType EOG_E3E4 = SignalType.Parse("EOG", "E3E4");
		public static readonly SignalType EOG_E1_A2 = SignalType.Parse("EOG", "E1", "A2");
		public static readonly SignalType EOG_E1_E4 = SignalType.Parse("EOG", "E1", "E4");
		public static readonly SignalType EOG_E2_A1 = SignalType.Parse("EOG", "E2", "A1");
		public static readonly SignalType EOG_E1_M2 = SignalType.Parse("EOG", "E1", "M2");
		public static readonly SignalType EOG_E2_M1 = SignalType.Parse("EOG", "E2", "M1");
		public static readonly SignalType EOG_E2_E3 = SignalType.Parse("EOG", "E2", "E3");
		/// <summary>
		/// The LOC and ROC types pair with A2, A1, M2 or M1 the same way the E1 and E2 types above
		/// do.
		/// </summary>
		public static readonly SignalType EOG_LOC_A2 = SignalType.Parse("EOG", "LOC", "A2");
		public static readonly SignalType EOG_ROC_A1 = SignalType.Parse("EOG", "ROC", "A1");
		public static readonly SignalType EOG_LOC_M2 = SignalType.Parse("EOG", "LOC", "M2");
		public static readonly SignalType EOG_ROC_M1 = SignalType.Parse("EOG", "ROC", "M1");
		public static readonly SignalType EOG_Left_A2 = SignalType.Parse("EOG", "Left", "A2");
		public static readonly SignalType EOG_Right_A1 = SignalType.Parse("EOG", "Right", "A1");
		public static readonly SignalType EOG_Left_M2 = SignalType.Parse("EOG", "Left", "M2");
		public static readonly SignalType EOG_Right_M1 = SignalType.Parse("EOG", "Right", "M1");
		public static readonly SignalType EOG_Right = SignalType.Parse("EOG", "Right");
		public static readonly SignalType EOG_Left = SignalType.Parse("EOG", "Left");
		public static readonly SignalType EOG_E3_AFZ = SignalType.Parse("EOG", "E3", "AFz");
		public static readonly SignalType EOG_E2_AFZ = SignalType.Parse("EOG", "E2", "AFz");
		/// <summary>
		/// The submental types first pair the sites 1, 2 and F, then name each site alone. None of
		/// them is in the exclusion list, which names only EMGSubmental.
		/// </summary>
		public static readonly SignalType EMG_1_2 = SignalType.Parse("EMG.Submental", "1", "2");
		public static readonly SignalType EMG_1_F = SignalType.Parse("EMG.Submental", "1", "F");
		public static readonly SignalType EMG_2_F = SignalType.Parse("EMG.Submental", "2", "F");
		public static readonly SignalType EMG_1 = SignalType.Parse("EMG.Submental", "1");
		public static readonly SignalType EMG_2 = SignalType.Parse("EMG.Submental", "2");
		public static readonly SignalType EMG_F = SignalType.Parse("EMG.Submental", "F");

		/// <summary>
		/// Maps EKG to EKGLegacy and back, so a lookup with either yields the other. Lookup uses
		/// SignalType's Equals and GetHashCode. The indexer throws KeyNotFoundException for any
		/// other key, while TryGetValue returns false. The initializer reads two fields declared
		/// above it; moved above them, it would read them before they are set.
		/// </summary>
		public static readonly Dictionary<SignalType, SignalType> SignalTypeFallbackDictionary = new Dictionary<SignalType, SignalType>
		{
			{ SignalTypes.EKG, SignalTypes.EKGLegacy },
			{ SignalTypes.EKGLegacy, SignalTypes.EKG }
		};

		// Names the standard derived signals use (no part gives their values; chosen after the types above).
		public const string GroupPressure = "Resp.Pressure";
		/// <summary>
		/// Same string as the temporalis main type in IsUnipolarExGSignal. Together with
		/// NameValue.EMGTemporalisLeft or EMGTemporalisRight, it gives the two argument pairs that
		/// method passes to Parse.
		/// </summary>
		public const string GroupEmg = "EMG.Temporalis";
		/// <summary>
		/// Same string as the main type passed for Flattening and FG_Flattening.
		/// </summary>
		public const string GroupSummary = "Resp.Flattening";
		/// <summary>
		/// Plain text with a space, not in the dotted form the Parse calls use.
		/// </summary>
		public const string SET_PRESSURE_NAME = "Set Pressure";
		// Names the single body source tool reads (no part gives them; chosen): the PPI signal's type and the signal groups
		// of the left and right raw impedance signals.
		public const string PPI = "PPI";
		public const string LeftImpedanceRaw = "LeftImpedanceRaw";
		public const string RightImpedanceRaw = "RightImpedanceRaw";
		/// <summary>
		/// Flow and Pressure pass only a main type: the same first string that CannulaFlow and the
		/// Resp.Pressure fields pass with a second part. Whether they equal those fields depends on
		/// SignalType.Equals.
		/// </summary>
		public static readonly SignalType Flow = SignalType.Parse("Resp.Flow");
		public static readonly SignalType Pressure = SignalType.Parse("Resp.Pressure");
		/// <summary>
		/// Named pairs hold plain strings, not SignalTypes. In some, the plugin id and the text are
		/// the same string, as here.
		/// </summary>
		public static readonly Named RESPIRATIONRATE = new Named("Resp.Rate.RIP", "Resp.Rate.RIP");
		public static readonly Named RIPThorax = new Named("Resp.Movement.Thorax", "Resp.Movement.Thorax");
		/// <summary>
		/// Text here is a display label with a unit, while the plugin id keeps the dotted form.
		/// </summary>
		public static readonly Named TRANSCUTANEOUS_O2_PASCAL = new Named("O2.Transcutaneous.Pascal", "TcO2 (Pa)");
		public static readonly Named TRANSCUTANEOUS_CO2_PASCAL = new Named("CO2.Transcutaneous.Pascal", "TcCO2 (Pa)");
		/// <summary>
		/// The plugin id equals the main type string RIPFlowCal is parsed with. RIPSum_CALIBRATED
		/// and BREATH_EFFORT_ABDOMEN do the same for RIPSumCal and AbdomenCal.
		/// </summary>
		public static readonly Named RIP_FLOW_CALIBRATED = new Named("Resp.FlowCal", "RIP Flow Calibrated");
		public static readonly Named RIPSum_CALIBRATED = new Named("Resp.SumCal", "RIP Sum Calibrated");
		public static readonly Named BREATH_EFFORT_ABDOMEN = new Named("Resp.MovementCal", "Abdomen Calibrated");
		public static readonly Named THORAX_INDUCTANCE_BUFFERED = new Named("Resp.Inductance.Thorax", "Resp.Inductance.Thorax");
		public static readonly Named ABDOMEN_INDUCTANCE_BUFFERED = new Named("Resp.Inductance.Abdomen", "Resp.Inductance.Abdomen");

		/// <summary>A signal name with the id of the plugin that derives it.</summary>
		public sealed class Named
		{
			/// <summary>
			/// Stores both strings as given, with no checks, so null or empty values pass through.
			/// </summary>
			public Named(string pluginId, string text) { PluginId = pluginId; Text = text; }
			/// <summary>
			/// Get-only, so both values are fixed once the constructor returns. Sealed, so no
			/// subclass can add state.
			/// </summary>
			public string PluginId { get; }
			public string Text { get; }
		}

		/// <summary>Reference names of the groups above.</summary>
		public static class NameValue
		{
			/// <summary>
			/// No Parse call in this class uses Tracheal.
			/// </summary>
			public const string Tracheal = "Tracheal";
			/// <summary>
			/// Same string as the second part that Flattening and CannulaFlow are parsed with.
			/// </summary>
			public const string Flattening = "Cannula.Nasal";
			/// <summary>
			/// Left and Right are the second parts the exclusion list passes with EMG.Temporalis;
			/// EOGLeft and EOGRight are parsed with the same strings.
			/// </summary>
			public const string EMGTemporalisLeft = "Left";
			public const string EMGTemporalisRight = "Right";
		}
	}
}
