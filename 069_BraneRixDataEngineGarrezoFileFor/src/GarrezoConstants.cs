namespace BraneRix.DataEngine.GarrezoFileFormat
{
    public class GarrezoConstants
    {
        public GarrezoConstants()
        { }

        /// <summary>
        /// Entry n is 10 to the power of -n, for n from 0 to 5.
        /// </summary>
        internal static float[] divis = new float[] { 1, 0.1f, 0.01f, 0.001f, 0.0001f, 0.00001f };

        // Members the part's callers use, in no part (values chosen: the README lists them). FileExtension is the
        // plugin's file type and the scan results' type; the side files share the .LST file's name.
        internal const string FileExtension = ".LST";
        internal const string LstFileWildcard = "*.LST";
        internal const string ExtHydraFileExtension = ".HYD";
        internal const string ExtExacasFileExtension = ".VHS";
        internal const string TstFileExtension = ".TST";
        internal const string HrvFileExtension = ".HRV";
        internal const string DatFileExtension = ".DAT";
        internal const string PomFileWildcard = "*.pom";
        // the key MediaInfoLoader puts a video's animal names under, which the scan result reads as the subject names
        internal const string SubjectName = "animal_ids";
    }
}
