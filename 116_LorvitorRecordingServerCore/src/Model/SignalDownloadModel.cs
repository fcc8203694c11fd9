using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.RecordingServerCore.Model
{
    internal class SignalDownloadModel
    {
        public long Size { get; }
        public Uri Uri { get; }
        public string FilePath { get; }

        public SignalDownloadModel(Uri uri, string filePath, long size)
        {
            Uri = uri;
            FilePath = filePath;
            Size = size;
        }

        /// <summary>
        /// The ranges are inclusive byte offsets. Each one starts one byte after the previous stop
        /// and is capped at Size - 1. Example: with Size 10 and chunkSize 4 there are 3 chunks: (0,3),
        /// (4,7), (8,9).
        /// </summary>
        public IEnumerable<(long start, long end)> ToChunks(int chunkSize)
        {
            var stop = 0L;
            var chunkCount = (int)Math.Ceiling(Size / (double)chunkSize);

            // The stop value is captured state, so the sequence is correct only when enumerated in
            // order, and it must be enumerated once per ToChunks call.
            return Enumerable.Range(0, chunkCount).Select(i =>
            {
                var start = i == 0 ? 0 : stop + 1;
                stop = Math.Min(Size - 1, start + chunkSize - 1);

                return (start, stop);
            });
        }
    }
}
