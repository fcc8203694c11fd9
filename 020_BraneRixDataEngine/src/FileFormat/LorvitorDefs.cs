namespace BraneRix.DataEngine.FileFormat {
    /// <summary>
    /// Names, extensions and identifiers for recording files; every member is a compile-time
    /// constant, so changing a value only reaches other assemblies after they are rebuilt.
    /// </summary>
    public static class LorvitorDefs {
        /// <summary>
        /// Current file format id.
        /// </summary>
        public const string LorvitorFileType = "LORVITOR";
        /// <summary>
        /// Lorvitor intermediate file extension.
        /// </summary>
        public const string LorvitorIntermediateFileExtension = ".nif";

        /// <summary>
        /// Lorvitor data file format extension.
        /// </summary>
        public const string LorvitorDataFileExtension = ".ndf";

        /// <summary>
        /// Lorvitor audio file extension.
        /// </summary>
        public const string LorvitorAudioFileExtension = ".naf";

        /// <summary>
        /// Lorvitor database file extension.
        /// </summary>
        public const string LorvitorDatabaseFileExtension = ".ndb";

        /// <summary>
        /// Patient info file extension.
        /// </summary>
        public const string FilePatientExtension = ".npf";

        /// <summary>
        /// Init file extension.
        /// </summary>
        public const string IniExtension = ".ini";

        /// <summary>
        /// Temp file format extension. This is used when updating Lorvitor intermediate files with Lorvitor data/audio file content.
        /// </summary>
        public const string TempLorvitorFileExtension = "noxtmp";

        /// <summary>
        /// Lorvitor patient info file name.
        /// </summary>
        public const string LorvitorPatientInfoFileName = "PatientInfo.npf";

        /// <summary>
        /// Second name of the Lorvitor patient info file - needed for backwards compatibility.
        /// </summary>
        public const string LorvitorPatientInfoFileName2 = "PatInf.npf";

        /// <summary>
        /// Event log file name.
        /// </summary>
        public const string EvenLogFileName = "DeviceEvents.ndb";

        /// <summary>
        /// Lorvitor audio init file header.
        /// </summary>
        public const string LorvitorAudioHeader = "LORVITOR_Audio";

        /// <summary>
        /// Log file name used by the older format; DeviceEvents.ndb replaces it.
        /// </summary>
        public const string OldEvenLogFileName = "EventLog.txt";

        /// <summary>
        /// Lorvitor file format ID. Can be used to differentiate the file format from any other format (in legacy support).
        /// </summary>
        public const string LorvitorFileFormatID = "BraneRix.LorvitorFileFormat";

        /// <summary>
        /// Password constant shared by every reader and writer of the format, so a change here must
        /// be made for all of them together.
        /// </summary>
        public const string DefaultPassword = "<default-file-password>";
    }
}
