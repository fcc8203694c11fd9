namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Indicates that implementing class can create a scanner
    /// </summary>
    public interface ICreateScanner
    {
        /// <summary>
        /// Creates new instance of IScanner
        /// </summary>
        /// <returns>
        /// A <see cref="IScanner"/>
        /// </returns>
        IScanner CreateScanner();

        /// <summary>
        /// The file type this scanner handles, for example "EDF" or "Grael"
        /// </summary>
        string FileType { get; }
    }
}
