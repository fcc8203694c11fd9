using System.IO;

namespace Lorvitor.SystemUtilities
{
    public static class StreamUtils
    {
        /// <summary>
        /// maxBytes -1 means no limit. With maxBytes 5000, the first 4096-byte read is written
        /// whole and the next writes 904, for 5000 in total. Input may be read past the limit, and
        /// those bytes are discarded.
        /// </summary>
        public static long CopyStream(Stream input, Stream output, long maxBytes)
        {
            long totalwritten = 0;

            var buffer = new byte[0x1000]; // 4KB

            while (true)
            {
                var read = input.Read(buffer, 0, buffer.Length);

                if (read == 0)
                    break;

                int write;
                if (maxBytes != -1 && totalwritten + read > maxBytes)
                    write = (int) (maxBytes - totalwritten);
                else
                    write = read;

                output.Write(buffer, 0, write);
                totalwritten += write;

                if (write != read) // indicates we hit maxbytes and need to free
                    break;
            }
            return totalwritten;
        }

        /// <summary>
        /// Shortcut method to copy one stream reader into another until the end.
        /// Returns the total number of bytes copied
        /// </summary>
        public static long CopyStream(Stream input, Stream output)
        {
            return CopyStream(input, output, -1);
        }
    }
}
