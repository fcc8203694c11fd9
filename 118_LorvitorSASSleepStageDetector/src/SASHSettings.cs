namespace Lorvitor.SASSleepStageDetector
{
    // The names SASSleepDetectorPlugin hands to its CNNDetectorSettings (written from its callers). Its model
    // files pair a signal type (the file's name) with a reference type (the resource it is read from).

    internal static class SASHSettings
    {
        /// <summary>The signal group the stages are scored on.</summary>
        public const string Window = "RIP";

        /// <summary>The resource holding the stage transition matrix.</summary>
        public const string Assembly = "SASSleepStageDetector.TransitionMatrix";
    }

    internal static class LorvitorSignalTypes
    {
        public const string RIP = "RIP";
    }

    internal static class LorvitorReferenceTypes
    {
        public const string AC = "AC";
        public const string DC = "DC";
    }
}
