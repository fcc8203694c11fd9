// Stand-in for the event types of VidGrab's form VideoGrabber (namespace VidGrab) that the import
// page handles: no video device or codec here, so nothing raises them. Only the members read;
// WAVEFORMATEX keeps the Windows layout because the page marshals it from a pointer.
using System;
using System.Runtime.InteropServices;

namespace VidGrab
{
    public enum TFormatType { WMFormat_WaveFormatEx }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct WAVEFORMATEX
    {
        public ushort wFormatTag;
        public ushort nChannels;
        public uint nSamplesPerSec;
        public uint nAvgBytesPerSec;
        public ushort nBlockAlign;
        public ushort wBitsPerSample;
        public ushort cbSize;
    }

    public class TOnSourceFileToDestFileStartedEventArgs : EventArgs { }

    public class TOnSourceFileToDestFileCompletedEventArgs : EventArgs { }

    public class TOnProgressEventArgs : EventArgs
    {
        public int percent;
    }

    public class TOnRawAudioSampleEventArgs : EventArgs
    {
        public IntPtr pSampleBuffer;
        public int sampleBufferSize;
        public IntPtr pWaveFormatEx;
        public TFormatType formatType;
        public long sampleStartTime;
        public long sampleStopTime;
    }
}
