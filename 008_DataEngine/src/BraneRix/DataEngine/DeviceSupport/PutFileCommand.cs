/*
 * Encodes one chunk of a file transfer as device command 0x06, with a MaxRepeatCount of 3: a
 * 17-byte header followed by the raw chunk bytes.
 */
using System;
using System.Text;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class PutFileCommand : DeviceCommand
    {
        String _filename;
        UInt32 _chunkNumber;
        byte[] _chunkData;

        public PutFileCommand() { }

        public String Filename { get { return _filename; } set { _filename = value; } }
        public UInt32 ChunkNumber { get { return _chunkNumber; } set { _chunkNumber = value; } }
        public byte[] ChunkData { get { return _chunkData; } set { _chunkData = value; } }
                
        public override int MaxRepeatCount { get { return 3; } }
        /// <summary>
        /// The header is 4 bytes of chunk number plus 13 bytes of filename, so a 512-byte chunk
        /// gives a Size of 529.
        /// </summary>
        public override int Size { get { return 17 + (ChunkData == null ? 0 : ChunkData.Length); } }
        public override byte Command { get { return 0x06; } }

        protected override void OnCreateCommand(byte[] buffer)
        {
            // The chunk number is written at offset 0 in host byte order, via BitConverter.
            Buffer.BlockCopy(BitConverter.GetBytes(ChunkNumber), 0, buffer, 0, 4);
            byte[] filenameBytes = Encoding.ASCII.GetBytes(Filename);
            // The filename is written as ASCII at offset 4 and cut to 13 bytes. Shorter names
            // leave the remaining header bytes untouched. A null Filename throws
            // ArgumentNullException.
            Buffer.BlockCopy(filenameBytes, 0, buffer, 4, Math.Min(13, filenameBytes.Length));

            // Data starts at offset 17; when ChunkData is null, only the header is filled.
            if (ChunkData != null)
                Buffer.BlockCopy(ChunkData, 0, buffer, 17, ChunkData.Length);
        }
    }
}
