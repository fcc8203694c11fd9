/*
 * Carries the file name, chunk number, numeric result and last-chunk flag of a chunk upload
 * request, all fixed at construction and passed through without interpretation.
 */
namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    using System;

    public class FileChunkUploadRequestEventArgs : EventArgs
    {
        public FileChunkUploadRequestEventArgs(string filename, uint chunkNo, int result, bool isLastChunk)
        {
            this.Filename = filename;
            this.ChunkNo = chunkNo;
            this.Result = result;
            this.IsLastChunk = isLastChunk;
        }

        public string Filename { get; private set; }

        public uint ChunkNo { get; private set; }

        public int Result { get; private set; }

        public bool IsLastChunk { get; private set; }
    }
}
