/*
 * Defines a fixed catalogue of named SignalType values, each built once by SignalType.Parse from
 * one, two or three strings. The fields are static readonly, so their references are fixed after
 * type initialization. Code such as FindInGroup and Contains in SignalsExtensions can take them to
 * look up signals through the ISignals indexer. Related entries share a first or second string,
 * and a few fields pass exactly the same arguments, so they are alternative names for one entry.
 */
namespace BraneRix.ComponentModel
{
  /// <summary>
  /// The class has no static constructor, so the field initializers run in textual order when the
  /// type is initialized. If any Parse call throws, initialization fails and every later access to
  /// any field of this class throws TypeInitializationException, so a single bad argument breaks
  /// the whole catalogue.
  /// </summary>
  public static class SignalTypes
  {
    #region CPAP Signal Types

    /// <summary>
    /// Two-string entries: CannulaFlow and CannulaPressure share the second string CANNULA and
    /// differ in the first. CannulaPressure and DiffPressure share the first string PRESSURE and
    /// differ in the second, so it takes both strings together to tell the entries apart.
    /// </summary>
    public static readonly SignalType CannulaFlow = SignalType.Parse("AIRFLOW", "CANNULA");
    public static readonly SignalType CannulaPressure = SignalType.Parse("PRESSURE", "CANNULA");
    public static readonly SignalType DiffPressure = SignalType.Parse("PRESSURE", "DIFF");

    #endregion

    #region Generic Signal Types

    /// <summary>
    /// The AC belt entries use GENERIC as their first string, while the DC belt entries use BELT.
    /// The AC and DC pairs therefore differ in both strings, not just in the AC/DC prefix of the
    /// second. The AC.ABDOMEN and AC.THORAX strings reappear below in AbdomenCal and
    /// RIPThoraxContribution.
    /// </summary>
    public static readonly SignalType AbdomenBeltAC = SignalType.Parse("GENERIC", "AC.ABDOMEN");
    public static readonly SignalType ThoraxBeltAC = SignalType.Parse("GENERIC", "AC.THORAX");
    public static readonly SignalType AbdomenBeltDC = SignalType.Parse("BELT", "DC.ABDOMEN");
    public static readonly SignalType ThoraxBeltDC = SignalType.Parse("BELT", "DC.THORAX");
    /// <summary>
    /// Saturation and Saturation_CO2 share the first string OXYGEN. Pleth_CO2, Pulse_CO2 and
    /// PulsationIndex reuse the CO2 second string with other first strings.
    /// </summary>
    public static readonly SignalType Saturation = SignalType.Parse("OXYGEN", "SATURATION");
    public static readonly SignalType Saturation_CO2 = SignalType.Parse("OXYGEN", "CO2");
    public static readonly SignalType Pleth_CO2 = SignalType.Parse("PPG", "CO2");

    /// <summary>
    /// The first string may itself contain a dot, as in OXYGEN.BB, and is passed as one argument.
    /// SaturationBB keeps the SATURATION second string used by Saturation and Pulse.
    /// </summary>
    public static readonly SignalType SaturationBB = SignalType.Parse("OXYGEN.BB", "SATURATION");
    public static readonly SignalType Pulse = SignalType.Parse("PULSE", "SATURATION");
    public static readonly SignalType Pulse_CO2 = SignalType.Parse("PULSE", "CO2");

    /// <summary>
    /// Gravity_X, Gravity_Y and Gravity_Z differ only in the dotted first string. They share the
    /// DC.THORAX second string with ThoraxBeltDC and PositionDiscrete.
    /// </summary>
    public static readonly SignalType Gravity_X = SignalType.Parse("RADAR.X", "DC.THORAX");
    public static readonly SignalType Gravity_Y = SignalType.Parse("RADAR.Y", "DC.THORAX");
    public static readonly SignalType Gravity_Z = SignalType.Parse("RADAR.Z", "DC.THORAX");

    /// <summary>
    /// SnoreEnvelope passes exactly the same two strings as AudioVolume below, so the two fields
    /// name one entry. Changing the strings of only one of them makes them diverge.
    /// </summary>
    public static readonly SignalType SnoreEnvelope = SignalType.Parse("AUDIOVOLUME", "AUDIO");
    /// <summary>
    /// MaskPressure and MaskPressure1 use mixed-case second strings, unlike most entries here.
    /// MaskSetPressure repeats the exact spelling MaskPressure, so keep spellings identical
    /// wherever they are meant to match.
    /// </summary>
    public static readonly SignalType MaskPressure = SignalType.Parse("PRESSURE", "MaskPressure");
    public static readonly SignalType MaskPressure1 = SignalType.Parse("PRESSURE", "MaskPressure1");
    /// <summary>
    /// FlowGeneratorPressure passes the same strings as FG_MaskPressure in the flow-generator block
    /// below, so both fields name one entry.
    /// </summary>
    public static readonly SignalType FlowGeneratorPressure = SignalType.Parse("PRESSURE", "FlowGenerator");
    public static readonly SignalType Snore = SignalType.Parse("SNORE", "CANNULA");
    /// <summary>
    /// One-string form: Pleth parses PPG alone, while PlethAmplitude and Pleth_CO2 add a second
    /// string to the same first string. Plethismogram and Pleth2 use different first strings
    /// altogether.
    /// </summary>
    public static readonly SignalType Pleth = SignalType.Parse("PPG");
    public static readonly SignalType Plethismogram = SignalType.Parse("PLETHISMOGRAM");
    public static readonly SignalType PlethAmplitude = SignalType.Parse("PPG", "AMPLITUDE");
    public static readonly SignalType Pleth2 = SignalType.Parse("PLETH", "2");
    public static readonly SignalType Thermocouple = SignalType.Parse("AIRFLOW", "THERMOCOUPLE");
    public static readonly SignalType Thermistor = SignalType.Parse("AIRFLOW", "THERMISTOR");
    public static readonly SignalType Audio = SignalType.Parse("AUDIO", "RAW");
    public static readonly SignalType AudioVolume = SignalType.Parse("AUDIOVOLUME", "AUDIO");
    public static readonly SignalType AudioVolumeLeft = SignalType.Parse("AUDIOVOLUME", "LEFT");
    public static readonly SignalType AudioVolumeDB = SignalType.Parse("AUDIOVOLUME", "DB");
    public static readonly SignalType AudioVolumeRight = SignalType.Parse("AUDIOVOLUME", "RIGHT");

    public static readonly SignalType Phase = SignalType.Parse("RIP", "PHASE");
    public static readonly SignalType Phase_Ebm = SignalType.Parse("RIP", "EBM");
    public static readonly SignalType PTT = SignalType.Parse("PTT");
    public static readonly SignalType EKG = SignalType.Parse("EKG");
    /// <summary>
    /// HeartRate and HeartRate2 share the EKG second string but differ in the first (HEARTRATE
    /// against HEART), so they are separate entries. EKG itself uses the one-string form.
    /// </summary>
    public static readonly SignalType HeartRate = SignalType.Parse("HEARTRATE", "EKG");
    public static readonly SignalType HeartRate2 = SignalType.Parse("HEART", "EKG");

    /// <summary>
    /// EtCO2_Waveform, CO2_Power and CO2_Temperature each pass one dotted string rather than two
    /// arguments. EtCO2_RR differs by putting ETCO2 second, after RESPRATE.
    /// </summary>
    public static readonly SignalType EtCO2 = SignalType.Parse("ETCO2");
    public static readonly SignalType EtCO2_Waveform = SignalType.Parse("ETCO2.CO2");
    public static readonly SignalType EtCO2_RR = SignalType.Parse("RESPRATE", "ETCO2");
    public static readonly SignalType TcCO2 = SignalType.Parse("TCCO2");
    public static readonly SignalType TcCO2_Pascal = SignalType.Parse("TCCO2", "PASCAL");
    public static readonly SignalType TcO2_Pascal = SignalType.Parse("TCO2", "PASCAL");
    public static readonly SignalType TcO2 = SignalType.Parse("TCO2");
    public static readonly SignalType CO2_Power = SignalType.Parse("CO2.POWER");
    public static readonly SignalType CO2_Temperature = SignalType.Parse("CO2.CO2TEMP");

    /// <summary>
    /// Left and Right are mixed case here, and again in the three-string EOG_Left and EOG_Right
    /// entries of the EEG region.
    /// </summary>
    public static readonly SignalType EOGLeft = SignalType.Parse("EOG", "Left");
    public static readonly SignalType EOGRight = SignalType.Parse("EOG", "Right");

    public static readonly SignalType ThoraxPiezo = SignalType.Parse("GENERIC", "THORAX");
    public static readonly SignalType AbdomenPiezo = SignalType.Parse("GENERIC", "ABDOMEN");
    public static readonly SignalType EMGSubmental = SignalType.Parse("EMG", "SUBMENTAL");
    public static readonly SignalType SnorePiezo = SignalType.Parse("SNORE", "PIEZO");
    public static readonly SignalType RIPSum = SignalType.Parse("RIPSUM", "PHASE");
    public static readonly SignalType RIPFlow = SignalType.Parse("AIRFLOW", "PHASE");

    public static readonly SignalType LimbMovementLeft = SignalType.Parse("LIMBMOVEMENT", "LEFT");
    public static readonly SignalType LimbMovementRight = SignalType.Parse("LIMBMOVEMENT", "RIGHT");

    public static readonly SignalType PositionDiscrete = SignalType.Parse("POSITION.DISCRETE", "DC.THORAX");

    public static readonly SignalType Activity = SignalType.Parse("ACTIVITY.VOLT", "RADAR");
    public static readonly SignalType Position = SignalType.Parse("POSITION", "RADAR");
    public static readonly SignalType Elevation = SignalType.Parse("ELEVATION", "RADAR");

    /// <summary>
    /// RespRate passes RESPRATE alone. RespRate_Ebm, EtCO2_RR and FG_RespiratoryRate pair the same
    /// first string with EBM, ETCO2 and FlowGenerator.
    /// </summary>
    public static readonly SignalType RespRate = SignalType.Parse("RESPRATE");
    public static readonly SignalType RespRate_Ebm = SignalType.Parse("RESPRATE", "EBM");

    public static readonly SignalType Flattening = SignalType.Parse("FLATTENING", "CANNULA");
    public static readonly SignalType PhoticSyncT1 = SignalType.Parse("PHOTICSYNC", "TRIGGERT1");
    public static readonly SignalType VideoActivity = SignalType.Parse("ACTIVITY.VOLT", "VIDEO");

    public static readonly SignalType PulsationIndex = SignalType.Parse("PULSATION", "CO2");
    public static readonly SignalType K = SignalType.Parse("K", "PHASE");
    public static readonly SignalType K2 = SignalType.Parse("K.2", "PHASE");
    public static readonly SignalType AbdomenCal = SignalType.Parse("K", "AC.ABDOMEN");
    /// <summary>
    /// RIPSumCal and RIPFlowCal pass the same strings as K above, so all three fields name one
    /// entry. RIPFlowCal2, AbdomenCal and RIPParadoxCal each vary one of the two strings.
    /// </summary>
    public static readonly SignalType RIPSumCal = SignalType.Parse("K", "PHASE");
    public static readonly SignalType RIPFlowCal = SignalType.Parse("K", "PHASE");
    public static readonly SignalType RIPFlowCal2 = SignalType.Parse("K", "EBM");
    public static readonly SignalType RIPParadoxCal = SignalType.Parse("K.PARADOX", "PHASE");
    public static readonly SignalType RIPThoraxContribution = SignalType.Parse("CONTRIBUTION", "AC.THORAX");
    public static readonly SignalType RIPPowerloss = SignalType.Parse("POWERLOSS", "PHASE");
    public static readonly SignalType Light = SignalType.Parse("LIGHT");
    /// <summary>
    /// The four voltage entries share the first string VOLTAGE and differ only in the second.
    /// </summary>
    public static readonly SignalType VoltageBluetooth = SignalType.Parse("VOLTAGE", "BLUETOOTH");
    public static readonly SignalType VoltageAnalog = SignalType.Parse("VOLTAGE", "ANALOG");
    public static readonly SignalType VoltageCore = SignalType.Parse("VOLTAGE", "CORE");
    public static readonly SignalType VoltageBattery = SignalType.Parse("VOLTAGE", "BATTERY");

    /// <summary>
    /// MaskSetPressure and FG_SetPressure share the first string PRESSURE.SET and differ only in
    /// the second: MaskPressure against FlowGenerator.
    /// </summary>
    public static readonly SignalType MaskSetPressure = SignalType.Parse("PRESSURE.SET", "MaskPressure");
    /// <summary>
    /// Each FG_ entry uses the second string FlowGenerator, so within this block the first string
    /// alone tells them apart. Several of these first strings, such as RESPRATE, PULSE, SNORE and
    /// FLATTENING, also appear above with other second strings.
    /// </summary>
    public static readonly SignalType FG_MaskPressure = SignalType.Parse("PRESSURE", "FlowGenerator");
    public static readonly SignalType FG_PatientFlow = SignalType.Parse("AIRFLOW", "FlowGenerator");
    public static readonly SignalType FG_InstantLeak = SignalType.Parse("LEAK", "FlowGenerator");
    public static readonly SignalType FG_FilteredLeak = SignalType.Parse("LEAK.FILTERED", "FlowGenerator");
    public static readonly SignalType FG_TidalVolume = SignalType.Parse("TIDALVOLUME", "FlowGenerator");
    public static readonly SignalType FG_AutoPressure = SignalType.Parse("PRESSURE.AUTO", "FlowGenerator");
    public static readonly SignalType FG_RespiratoryRate = SignalType.Parse("RESPRATE", "FlowGenerator");
    public static readonly SignalType FG_MinuteVentilation = SignalType.Parse("MINUTEVENTILATION", "FlowGenerator");
    public static readonly SignalType FG_CPAPSetPressure = SignalType.Parse("PRESSURE.CPAP", "FlowGenerator");
    public static readonly SignalType FG_SetPressure = SignalType.Parse("PRESSURE.SET", "FlowGenerator");
    public static readonly SignalType FG_ExpirationPressure = SignalType.Parse("PRESSURE.EXPIRATION", "FlowGenerator");
    public static readonly SignalType FG_InspirationPressure = SignalType.Parse("PRESSURE.INHALE", "FlowGenerator");
    public static readonly SignalType FG_AlveolarVentilation = SignalType.Parse("ALVEOLARVENTILATION", "FlowGenerator");
    public static readonly SignalType FG_FiO2 = SignalType.Parse("FIO2", "FlowGenerator");
    public static readonly SignalType FG_SpO2 = SignalType.Parse("SPO2", "FlowGenerator");
    public static readonly SignalType FG_PulseRate = SignalType.Parse("PULSE", "FlowGenerator");
    public static readonly SignalType FG_Snore = SignalType.Parse("SNORE", "FlowGenerator");
    public static readonly SignalType FG_Flattening = SignalType.Parse("FLATTENING", "FlowGenerator");
    public static readonly SignalType FG_PressureManual = SignalType.Parse("PRESSURE.MANUAL", "FlowGenerator");
    public static readonly SignalType FG_PressureSnore = SignalType.Parse("PRESSURE.SNORE", "FlowGenerator");
    public static readonly SignalType FG_PressureFlattening = SignalType.Parse("PRESSURE.FLATTENING", "FlowGenerator");
    public static readonly SignalType FG_TargetVentilation = SignalType.Parse("TARGETVENTILATION", "FlowGenerator");
    public static readonly SignalType FG_TriggerCycle = SignalType.Parse("TRIGGERCYCLE", "FlowGenerator");
    public static readonly SignalType FG_InspiratoryTime = SignalType.Parse("INSPIRATORY.TIME", "FlowGenerator");
    public static readonly SignalType FG_ExpiratoryTime = SignalType.Parse("EXPIRATORY.TIME", "FlowGenerator");
    public static readonly SignalType FG_IEPercent = SignalType.Parse("INSPIRATORY.EXHALE.PERCENT", "FlowGenerator");

    #endregion

    #region CPAP Reports Signal Types

    /// <summary>
    /// Device is a one-string entry and the only member of its region.
    /// </summary>
    public static readonly SignalType Device = SignalType.Parse("DEVICE");

    #endregion

    #region EEG

    /// <summary>
    /// Three-string form: the EEG, EOG and EMG entries from here on pass a first string followed by
    /// two more strings. The final EMG_1, EMG_2 and EMG_F entries drop back to two strings.
    /// </summary>
    public static readonly SignalType EEG_C4_A1 = SignalType.Parse("EEG", "C4", "A1");
    public static readonly SignalType EEG_F4_A1 = SignalType.Parse("EEG", "F4", "A1");
    public static readonly SignalType EEG_Fp2_A1 = SignalType.Parse("EEG", "FP2", "A1");
    public static readonly SignalType EEG_P4_A1 = SignalType.Parse("EEG", "P4", "A1");
    public static readonly SignalType EEG_O2_A1 = SignalType.Parse("EEG", "O2", "A1");

    public static readonly SignalType EEG_C3_A2 = SignalType.Parse("EEG", "C3", "A2");
    public static readonly SignalType EEG_F4_A2 = SignalType.Parse("EEG", "F3", "A2");
    public static readonly SignalType EEG_Fp1_A2 = SignalType.Parse("EEG", "FP1", "A2");
    public static readonly SignalType EEG_P3_A2 = SignalType.Parse("EEG", "P3", "A2");
    public static readonly SignalType EEG_O1_A2 = SignalType.Parse("EEG", "O1", "A2");

    public static readonly SignalType EEG_C4_M1 = SignalType.Parse("EEG", "C4", "M1");
    public static readonly SignalType EEG_F4_M1 = SignalType.Parse("EEG", "F4", "M1");
    public static readonly SignalType EEG_Fp2_M1 = SignalType.Parse("EEG", "FP2", "M1");
    public static readonly SignalType EEG_P4_M1 = SignalType.Parse("EEG", "P4", "M1");
    public static readonly SignalType EEG_O2_M1 = SignalType.Parse("EEG", "O2", "M1");

    public static readonly SignalType EEG_C3_M2 = SignalType.Parse("EEG", "C3", "M2");
    public static readonly SignalType EEG_F3_M2 = SignalType.Parse("EEG", "F3", "M2");
    public static readonly SignalType EEG_Fp1_M2 = SignalType.Parse("EEG", "FP1", "M2");
    public static readonly SignalType EEG_P3_M2 = SignalType.Parse("EEG", "P3", "M2");
    public static readonly SignalType EEG_O1_M2 = SignalType.Parse("EEG", "O1", "M2");

    /// <summary>
    /// The CZ, FZ, PZ and OZ entries pass the combined M1M2 or A1A2 as a single third string rather
    /// than splitting it.
    /// </summary>
    public static readonly SignalType EEG_Cz_M1M2 = SignalType.Parse("EEG", "CZ", "M1M2");
    public static readonly SignalType EEG_Cz_A1A2 = SignalType.Parse("EEG", "CZ", "A1A2");
    public static readonly SignalType EEG_Fz_M1M2 = SignalType.Parse("EEG", "FZ", "M1M2");
    public static readonly SignalType EEG_Fz_A1A2 = SignalType.Parse("EEG", "FZ", "A1A2");
    public static readonly SignalType EEG_Pz_M1M2 = SignalType.Parse("EEG", "PZ", "M1M2");
    public static readonly SignalType EEG_Pz_A1A2 = SignalType.Parse("EEG", "PZ", "A1A2");
    public static readonly SignalType EEG_Oz_M1M2 = SignalType.Parse("EEG", "OZ", "M1M2");
    public static readonly SignalType EEG_Oz_A1A2 = SignalType.Parse("EEG", "OZ", "A1A2");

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


    public static readonly SignalType EOG_E1_A2 = SignalType.Parse("EOG", "E1", "A2");
    public static readonly SignalType EOG_E2_A1 = SignalType.Parse("EOG", "E2", "A1");

    public static readonly SignalType EOG_E1_M2 = SignalType.Parse("EOG", "E1", "M2");
    public static readonly SignalType EOG_E2_M1 = SignalType.Parse("EOG", "E2", "M1");

    public static readonly SignalType EOG_LOC_A2 = SignalType.Parse("EOG", "LOC", "A2");
    public static readonly SignalType EOG_ROC_A1 = SignalType.Parse("EOG", "ROC", "A1");

    public static readonly SignalType EOG_LOC_M2 = SignalType.Parse("EOG", "LOC", "M2");
    public static readonly SignalType EOG_ROC_M1 = SignalType.Parse("EOG", "ROC", "M1");

    public static readonly SignalType EOG_Left_A2 = SignalType.Parse("EOG", "Left", "A2");
    public static readonly SignalType EOG_Right_A1 = SignalType.Parse("EOG", "Right", "A1");

    public static readonly SignalType EOG_Left_M2 = SignalType.Parse("EOG", "Left", "M2");
    public static readonly SignalType EOG_Right_M1 = SignalType.Parse("EOG", "Right", "M1");

    /// <summary>
    /// EMG_1_2, EMG_1_F and EMG_2_F share their first two strings with EMG_1 and EMG_2 below and
    /// differ only by having a third string, so the two-string and three-string forms are separate
    /// entries.
    /// </summary>
    public static readonly SignalType EMG_1_2 = SignalType.Parse("EMG", "1", "2");
    public static readonly SignalType EMG_1_F = SignalType.Parse("EMG", "1", "F");
    public static readonly SignalType EMG_2_F = SignalType.Parse("EMG", "2", "F");

    public static readonly SignalType EMG_1 = SignalType.Parse("EMG", "1");
    public static readonly SignalType EMG_2 = SignalType.Parse("EMG", "2");
    public static readonly SignalType EMG_F = SignalType.Parse("EMG", "F");

    #endregion
  }

}
