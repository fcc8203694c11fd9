/*
 * Declares factories that return a Stream for creating or opening a path, optionally with access
 * and sharing modes.
 */
using System.IO;

namespace Garrezo.WaveformFile
{
    public interface ICustomFileAccess
    {
        Stream CustomCreateFile(string path);
        Stream CustomCreateFile(string path, FileAccess fileAccess, FileShare fileShare);
        Stream CustomOpenFile(string path, FileAccess access);
        Stream CustomOpenFile(string path, FileAccess fileAccess, FileShare fileShare);
    }
}
