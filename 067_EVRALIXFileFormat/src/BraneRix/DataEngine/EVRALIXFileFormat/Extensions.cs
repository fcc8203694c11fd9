namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    /// <summary>
    /// File extension patterns used by EVRALIX recordings, where ## is a two-character suffix.
    /// </summary>
    public class Extensions
    {
        public const string ParameterFileExtension = "P##";
        public const string EventLogFileExtension = "R##";
        public const string WaveformFileExtension = "*##";
        public const string GLPDataFileExtension = "Q##";

        public Extensions()
        {

        }
    }
}
