/*
 * Produces SHA-1 digests as uppercase hex strings without separators for files, streams and byte
 * arrays, plus a "lite" code built from a stream's length and the hashes of two chunks. Files are
 * opened read-only with ReadWrite sharing, so files other processes still have open for writing
 * can be hashed.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.SystemUtilities
{
    public static class HashUtils
    {
        /// <summary>
        /// create the hash code for a file.
        /// </summary>
        public static string GetFileHashCode(string filePath)
        {
            using (var fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return GetHashCode(fileStream.ToByteArray());
        }

        /// <summary>
        /// create the hash code for a file.
        /// </summary>
        public static string GetFileLiteHashCode(string filePath, int chunkSize)
        {
            using (var fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return GetLiteHashCode(fileStream, chunkSize);
        }

        /// <summary>
        /// Serialize stream HashCode 
        /// </summary>
        public static string GetLiteHashCode(Stream stream, int chunkSize)
        {
            string hashCode = string.Empty;
            
            // A stream no longer than chunkSize is hashed whole: a 500-byte stream with chunkSize
            // 1024 gives "500:" followed by 40 hex characters.
            if (chunkSize >= stream.Length)
            {
                hashCode = stream.Length + ":" + GetHashCode(stream.ToByteArray());
            }
            else
            {
                // Longer streams give "length:hash:hash" from GetChunk and GetLastChunk, so only
                // the length and the bytes those two helpers return feed the result.
                hashCode =
                stream.Length.ToString() +
                    ":" +
                        GetHashCode(stream.GetChunk(chunkSize, 1)) +
                            ":" +
                                 GetHashCode(stream.GetLastChunk(chunkSize));
            }

            return hashCode;
        }
        
        ///<summary>
        ///create the hash code for a stream.
        ///</summary>
        public static string GetHashCode(Stream stream)
        {
            // ComputeHash reads from the stream's current position to its end;
            // BitConverter.ToString yields pairs like 0A-1B, and removing the dashes leaves 40 hex
            // characters.
            using (var cryptoTransformSHA1 = new SHA1Managed())
                return BitConverter
                    .ToString(cryptoTransformSHA1.ComputeHash(stream))
                    .Replace("-", string.Empty);
        }

        /// <summary>
        /// create the hash code.
        /// </summary>
        public static string GetHashCode(Byte[] bytes)
        {
            using (var cryptoTransformSHA1 = new SHA1Managed())
                return BitConverter
                    .ToString(cryptoTransformSHA1.ComputeHash(bytes))
                    .Replace("-", string.Empty);
        }
    }
}
