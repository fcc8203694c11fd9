using System;
using System.Runtime.InteropServices;

namespace Garrezo.WaveformFile
{
    /// <summary>
    /// Written from its callers: turns a data block's stored bytes into samples (the reader hands it the
    /// DataChunk payload and a float buffer of the block's sample count).
    /// </summary>
    internal interface ICopyCallback
    {
        void CopyBuffer(IntPtr source, int sourceBytes, IntPtr destination, int destinationBytes);
    }

    /// <summary>
    /// Written from its callers: the scaled-shorts storage (the writer's PutShorts stores 16-bit counts,
    /// little-endian): each count is scaled by its channel's ScaledShortStorageInfo (-32768 is "no data", NaN).
    /// </summary>
    internal sealed class ScaledShortConverter : ICopyCallback
    {
        private readonly ScaledShortStorageInfo _info;

        public ScaledShortConverter(ScaledShortStorageInfo info)
        {
            _info = info;
        }

        public void CopyBuffer(IntPtr source, int sourceBytes, IntPtr destination, int destinationBytes)
        {
            int count = Math.Min(sourceBytes / sizeof(short), destinationBytes / sizeof(float));
            var counts = new short[count];
            Marshal.Copy(source, counts, 0, count);
            var values = new float[count];
            for (int i = 0; i < count; i++)
                values[i] = _info.ScaleValue(counts[i]);
            Marshal.Copy(values, 0, destination, count);
        }
    }
}
