namespace Garrezo.WaveformFile
{
    /// <summary>
    /// Written from its callers: the waveform library's string resources. Hidden strings (go) decode
    /// nothing: each key gives back a placeholder made from the key alone. The named texts are the names themselves
    /// (the plainest working form of a resource).
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string go(int key) => "#" + (key & 0xFFFFFF).ToString("X6");

        internal static string ApplyChangesNoSubject => nameof(ApplyChangesNoSubject);
        internal static string CreateChannelNoSubject => nameof(CreateChannelNoSubject);
        internal static string DirNotExistsEnd => nameof(DirNotExistsEnd);
        internal static string DirectorySeparator => nameof(DirectorySeparator);
        internal static string DirectoryStart => nameof(DirectoryStart);
        internal static string GetAdRangeNoSubject => nameof(GetAdRangeNoSubject);
        internal static string GetScalingInfoNoSubject => nameof(GetScalingInfoNoSubject);
        internal static string IsChannelCreatedNoSubject => nameof(IsChannelCreatedNoSubject);
        internal static string ScaleShortNoSubject => nameof(ScaleShortNoSubject);
        internal static string ScoringGlobbingPattern => nameof(ScoringGlobbingPattern);
        internal static string SetAdRangeNoSubject => nameof(SetAdRangeNoSubject);
        internal static string SetScalingInfoNoSubject => nameof(SetScalingInfoNoSubject);
        internal static string SetTicksPerSampleNoSubject => nameof(SetTicksPerSampleNoSubject);
        internal static string SubjectDoesNotExist => nameof(SubjectDoesNotExist);
        internal static string SubjectExists => nameof(SubjectExists);
        internal static string TempWaveformFileExtension => nameof(TempWaveformFileExtension);
        internal static string WaveformFileExtension => nameof(WaveformFileExtension);
    }
}
