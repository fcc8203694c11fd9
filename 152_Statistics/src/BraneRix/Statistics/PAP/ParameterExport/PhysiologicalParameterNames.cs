// Written for the build: the names of the physiological parameters that PapParametersHelper exports
// (Lorvitor.CommonStrings.PAP stands in no part). Each name in its plainest form, the name as its text,
// as the project's string resources are given here.
namespace Lorvitor.CommonStrings.PAP
{
    /// <summary>
    /// Each constant's text is its own identifier through nameof, so renaming a constant also
    /// changes the text exported under it. Being const, the texts are copied into calling
    /// assemblies when they compile, so callers must be rebuilt to see a change.
    /// </summary>
    public static class PhysiologicalParameterNames
    {
        public const string TotalSleepTime = nameof(TotalSleepTime);
        public const string NumberOfAwakenings = nameof(NumberOfAwakenings);
        /// <summary>
        /// The duration names share the suffix InMinutes in their text, but nothing here converts
        /// or checks a unit; the unit lives only in the name.
        /// </summary>
        public const string WAKEDurationInMinutes = nameof(WAKEDurationInMinutes);
        public const string StageNREMDurationInMinutes = nameof(StageNREMDurationInMinutes);
        public const string StageREMDurationInMinutes = nameof(StageREMDurationInMinutes);
        public const string WASOInMinutes = nameof(WASOInMinutes);
        public const string RemLatencyInMinutes = nameof(RemLatencyInMinutes);
        /// <summary>
        /// The percentage names follow one pattern, Percentage plus stage plus
        /// DurationInSleepPeriod, for wake, NREM, NREM1 to NREM3 and REM.
        /// </summary>
        public const string PercentageWAKEDurationInSleepPeriod = nameof(PercentageWAKEDurationInSleepPeriod);
        public const string PercentageStageNREMDurationInSleepPeriod = nameof(PercentageStageNREMDurationInSleepPeriod);
        public const string PercentageStageNREM1DurationInSleepPeriod = nameof(PercentageStageNREM1DurationInSleepPeriod);
        public const string PercentageStageNREM2DurationInSleepPeriod = nameof(PercentageStageNREM2DurationInSleepPeriod);
        public const string PercentageStageNREM3DurationInSleepPeriod = nameof(PercentageStageNREM3DurationInSleepPeriod);
        public const string PercentageStageREMDurationInSleepPeriod = nameof(PercentageStageREMDurationInSleepPeriod);
        public const string TotalRecordingTime = nameof(TotalRecordingTime);
        public const string EcgQualityIndex = nameof(EcgQualityIndex);
        /// <summary>
        /// The texts keep each identifier's casing exactly as written, so mixed styles such as
        /// Rp2RaRatio, LfHfRatio and AbsoluteHF come out unchanged.
        /// </summary>
        public const string Rp2RaRatio = nameof(Rp2RaRatio);
        public const string EcgSignalQualityRatio = nameof(EcgSignalQualityRatio);
        public const string LfHfRatio = nameof(LfHfRatio);
        public const string AbsoluteHF = nameof(AbsoluteHF);
        public const string AbsoluteLF = nameof(AbsoluteLF);
        public const string NormalizedHF = nameof(NormalizedHF);
        public const string NormalizedLF = nameof(NormalizedLF);
        public const string IBI = nameof(IBI);
        public const string Cvi = nameof(Cvi);
        /// <summary>
        /// ECGQuality and EcgQualityIndex are two distinct texts that differ in more than case.
        /// </summary>
        public const string ECGQuality = nameof(ECGQuality);
        public const string RespirationQuality = nameof(RespirationQuality);
        public const string BodyMovementQuality = nameof(BodyMovementQuality);
    }
}
