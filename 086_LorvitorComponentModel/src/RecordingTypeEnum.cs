namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Online is 0, the default when no type is set.
    /// </summary>
    public enum RecordingTypeEnum
    {
        Online,
        A1Ambulatory,
        T3Ambulatory,
        // Appended, so that the stored numbers of the types above stay
        Remote,
        UNKNOWN,
        Analogue, ClinicalRecording,
        ECG,
        SingleFile,
        FW,
        Resmed,
        Monitor,
        LorvitorA1, LorvitorT3,
        CustomLogging,
        // The ambulatory families under the names the configuration wizards give them
        Unattended = A1Ambulatory, Diagnostic = T3Ambulatory
    }
}
