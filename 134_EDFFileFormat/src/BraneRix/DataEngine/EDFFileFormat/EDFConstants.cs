/*
 * Constants for EDF and EDF+ handling: a data-record size bound, the label of the annotation
 * signal, a file-name postfix, the EDF+ reserved-field identifiers, and the separators used inside
 * EDF+ time-stamped annotation lists.
 */
namespace BraneRix.DataEngine.EDFFileFormat
{

    /// <summary>
    /// EDF related Constants.
    /// </summary>
    public static class EDFConstants
    {
        /// <summary>
        /// 60kB 
        /// </summary>
        public const int MaxDataBlockSize = 60 * 1024;
        public const double MinDataBlockDuration = 10;

        /// <summary>
        /// EDFScanResult.LoadFile compares labels against the same literal text, ignoring case,
        /// rather than using this constant.
        /// </summary>
        public const string EdfAnnotationsLabel = "EDF Annotations";
        public const string AnnotationsFilePostfix = "_annotations";

        public const string EdfPlusContiguousIdentifier = "EDF+C";
        public const string EdfPlusDiscontinuouslyIdentifier = "EDF+D";

        public const char ElementSeperator = '\u0014'; //Device control char DC4 NAK
        public const char DurationSeperator = '\u0015';
        public const char TalSeperator = '\0';


    }
}
