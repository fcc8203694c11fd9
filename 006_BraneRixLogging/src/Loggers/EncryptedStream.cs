using System;
using System.IO;
using System.Security.Cryptography;

namespace BraneRix.Logging.Loggers
{
    /// <summary>
    /// The file SimpleFileLogger appends to, its content encrypted for the current user (Windows data
    /// protection, so no key is kept in the program). Each write is stored as one block: the length of
    /// the protected bytes (4 bytes, little-endian) followed by them, so the file can be appended to
    /// and read back block by block with ProtectedData.Unprotect.
    /// </summary>
    internal sealed class EncryptedStream : FileStream
    {
        public EncryptedStream(string path, FileMode mode, FileAccess access, FileShare share)
            : base(path, mode, access, share)
        {
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (count == 0)
                return;
            byte[] plain = new byte[count];
            Buffer.BlockCopy(buffer, offset, plain, 0, count);
            byte[] block = ProtectedData.Protect(plain, null, DataProtectionScope.CurrentUser);
            base.Write(BitConverter.GetBytes(block.Length), 0, 4);
            base.Write(block, 0, block.Length);
        }

        public override void WriteByte(byte value)
        {
            Write(new[] { value }, 0, 1);
        }
    }
}
