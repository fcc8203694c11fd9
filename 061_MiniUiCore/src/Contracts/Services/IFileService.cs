namespace MiniUi.Core.Contracts.Services
{
    /// <summary>
    /// Provides methods for managing file services.
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Reads the specified file and returns T.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="fileName">The file name.</param>
        /// <returns>
        /// T.
        /// </returns>
        T Read<T>(string folderPath, string fileName);

        /// <summary>
        /// Saves the specified file to the file system.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="content">The content.</param>
        void Save<T>(string folderPath, string fileName, T content);

        /// <summary>
        /// Deletes the file from file system.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="fileName">Name of the file.</param>
        void Delete(string folderPath, string fileName);
    }
}
