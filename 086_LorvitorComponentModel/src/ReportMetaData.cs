namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// ReportMetaData contains information about a report.
    /// </summary>
    public class ReportMetaData
    {
        /// <summary>
        /// Name represents the name of the Specific Report this instance is about.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Size represents the size of the report.
        /// </summary>
        public uint Size { get; set; }

        /// <summary>
        /// Data represents the actual data and content of the report.
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Sha256 is the Report's HashBytes.
        /// </summary>
        public string Sha256 { get; set; }

        /// <summary>
        /// Kept separately from Name, and nothing here ties the two values together.
        /// </summary>
        public string NameWithExtension { get; set; }
    }
}
