/*
 * Saves and loads objects as JSON text files in a given folder through an injected IFileSystem,
 * which can be a real or an in-memory file system. Save creates the folder when needed. Read and
 * Delete do nothing to a missing file.
 */
using System.IO.Abstractions;
using System.Text;

using MiniUi.Core.Contracts.Services;

using Newtonsoft.Json;

namespace MiniUi.Core.Services;

/// <inheritdoc cref="IFileService"/>>
public class FileService : IFileService
{
    private readonly IFileSystem _fileSystem;

    /// <summary>
    /// default constructor with file system injection
    /// </summary>
    /// <param name="fileSystem"></param>
    public FileService(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    /// <inheritdoc cref="IFileService.Read"/>
    public T Read<T>(string folderPath, string fileName)
    {
        string path = _fileSystem.Path.Combine(folderPath, fileName);
        if (_fileSystem.File.Exists(path))
        {
            var fileContents = _fileSystem.File.ReadAllText(path);
            return JsonConvert.DeserializeObject<T>(fileContents);
        }

        // A missing file gives default(T), which is null for reference types, and no exception.
        return default;
    }

    /// <inheritdoc cref="IFileService.Save"/>   
    public void Save<T>(string folderPath, string fileName, T content)
    {
        // CreateDirectory also creates any missing parent folders.
        if (!_fileSystem.Directory.Exists(folderPath))
        {
            _fileSystem.Directory.CreateDirectory(folderPath);
        }

        var fileContents = JsonConvert.SerializeObject(content);
        // WriteAllText replaces any existing file of the same name.
        _fileSystem.File.WriteAllText(_fileSystem.Path.Combine(folderPath, fileName), fileContents, Encoding.UTF8);
    }

    /// <inheritdoc cref="IFileService.Delete"/>   
    public void Delete(string folderPath, string fileName)
    {
        // A null fileName is skipped before Path.Combine, which would throw on null. A missing
        // file is left as it is.
        if (fileName != null && _fileSystem.File.Exists(_fileSystem.Path.Combine(folderPath, fileName)))
        {
            _fileSystem.File.Delete(_fileSystem.Path.Combine(folderPath, fileName));
        }
    }
}
