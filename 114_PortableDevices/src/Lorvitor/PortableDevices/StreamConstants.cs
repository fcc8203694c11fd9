namespace Lorvitor.PortableDevices

{
    /// <summary>
    /// Values match the native STREAM_SEEK origins and STGM access modes and are passed to the
    /// device API as plain ints, so they must not change. STGM_READ is zero, so an access mode with
    /// no bits set means read-only.
    /// </summary>
    public static class StreamConstants

    {
        /// <summary>
        /// STREAM_SEEK_SET (integer 0)
        /// STREAM_SEEK_SET sets an offset relative to the position "zero," which is the the offset 
        /// of the beginning of the stream itself.
        /// </summary>
        /// <example>
        /// For example, the instruction "seek 10 STREAM_SEEK_SET" means to move 10 bytes from the beginning of the stream.
        /// </example>
        public const int STREAM_SEEK_SET = 0;

        /// <summary>
        /// STREAM_SEEK_CUR sets an offset relative to the current position of the stream.
        /// </summary>
        /// <example>
        /// For example, the instruction "seek 10 STREAM_SEEK_CUR" means to move 10 bytes from the current location in the stream.
        /// </example>
        public const int STREAM_SEEK_CUR = 1;

        /// <summary>
        /// STREAM_SEEK_END sets an offset relative to the end of the stream.
        /// </summary>
        /// <example>
        /// For example, the instruction "seek -10 STREAM_SEEK_END" means to move 10 bytes back from the end of the stream.
        /// </example>
        public const int STREAM_SEEK_END = 2;
        /// <summary>
        /// Opens the stream in read-only mode.
        /// </summary>
        public const int STGM_READ = 0x0000;
        /// <summary>
        /// Opens the stream in write-only mode.
        /// </summary>
        public const int STGM_WRITE = 0x00001;
        /// <summary>
        /// Opens the stream in read/write mode.
        /// </summary>
        public const int STGM_READWRITE = 0x00002;
    }
}
