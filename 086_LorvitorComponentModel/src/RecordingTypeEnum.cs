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
        Remote, // 126 keeps devices of remote recording types; appended, so the stored numbers of the others stay
        UNKNOWN, // name 130's RecordSignalsCommand uses for a recording of no known type
        Analogue, ClinicalRecording, // 146's TCM40 and TCM4 (written for another version of the model); appended
        ECG, // 100's LoFlo capnograph; appended
        SingleFile, // 157's generic video device is offered for it; appended
        FW, // 096's R40 amplifier is offered only for it; appended
        Resmed, // 147's ResMed serial adapter is offered for it; appended
        Monitor, // 149's SenTec SDM plugins are offered only for it; appended
        LorvitorA1, LorvitorT3, // 061's study categories of the recording server's recording types (A1, T3 recorders); appended
        CustomLogging, // 147's ResMed TxLink is offered only for it; appended
        Unattended = A1Ambulatory, Diagnostic = T3Ambulatory // 144's A1 and T3 configuration wizards name the ambulatory families so
    }
}
