/*
 * Describes a local file to import: path, name and size are read at construction, while the Base64
 * SHA-256 digest is computed on first access to Hash and then cached.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Lorvitor.ComponentModel.Cloud
{
    public class FileImportModel
    {
        private string _hash;

        public string FullPath { get; }

        public string Name { get; }

        public long Length { get; }

        public string Hash
        {
            get
            {
                // Later reads return the cached digest even if the file has since changed.
                return _hash ?? (_hash = ComputeHash(FullPath));
            }
        }

        public FileImportModel(string path)
        {
            FullPath = path;
            Name = Path.GetFileName(path);
            // FileInfo.Length throws for a missing file, so construction fails there.
            Length = new FileInfo(path).Length;
        }

        private static string ComputeHash(string path)
        {
            // FileShare.Read lets other readers open the file during hashing but blocks writers.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var sha = SHA256.Create())
                {
                    return Convert.ToBase64String(sha.ComputeHash(stream));
                }
            }
        }
    }
}
