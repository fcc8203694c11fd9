namespace BraneRix.DataEngine.FileFormat
{
    /// <summary>
    /// The writer side of the intermediate (.nif) files. While intermediate files are being updated with
    /// data/audio content a temporary file (LorvitorDefs.TempLorvitorFileExtension) stands in the folder;
    /// one left behind marks an interrupted download that the scanner completes.
    /// </summary>
    public static class LorvitorIntermediateWriter
    {
        public const string TEMP_DOWNLOAD_FILE_EXT = "." + LorvitorDefs.TempLorvitorFileExtension;
    }
}
