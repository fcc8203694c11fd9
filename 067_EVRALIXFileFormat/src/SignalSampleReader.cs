/*
 * Reads blocks of 16-bit samples from data files and returns them as scaled doubles. One
 * BinaryReader stays open between calls and is reopened only when a different file name is asked
 * for. Seeks and reads share one lock, so concurrent callers cannot interleave on the stream.
 * Unmasking and conversion then work on the caller's own buffer outside the lock. Close releases
 * the open file.
 */
using System;
using System.IO;
using Lorvitor.ComponentModel;

internal sealed class SignalSampleReader
{
    private BinaryReader reader;
    private string fileName;
    private bool masked;
    private object syncRoot = new object();

    internal SignalSampleReader(bool masked)
    {
        this.masked = masked;
        reader = null;
        fileName = string.Empty;
    }

    internal void Close()
    {
        lock (syncRoot)
        {
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }
        }
    }

    /// <summary>
    /// offset is a byte position in the file, while start and stop are sample indices of 2 bytes
    /// each. Example: offset 100, start 10 and stop 15 seek to byte 120 and read 10 bytes, giving 5
    /// samples.
    /// </summary>
    public double[] ReadScaledSamples(long offset, long start, long stop, string fileName, double multiplier, byte key, double maxValue)
    {
        long count = stop - start;
        double[] output = new double[count];
        byte[] rawSamples = null;
        lock (syncRoot)
        {
            OpenFile(fileName);
            reader.BaseStream.Seek(offset + start * 2, SeekOrigin.Begin);
            rawSamples = reader.ReadBytes(output.Length * 2);
        }
        // If nothing could be read, an empty array is returned. A short read leaves the tail of
        // output at 0.
        if (rawSamples == null || rawSamples.Length == 0)
        {
            output = new double[0];
        }
        else
        {
            // Unmasking XORs every byte with the same key before the bytes are paired into
            // samples.
            if (masked)
            {
                Unmask(rawSamples, key);
            }
            ConvertSamples(ref output, rawSamples, multiplier, maxValue);
        }
        return output;
    }

    private static void Unmask(byte[] rawSamples, byte key)
    {
        for (int i = 0; i < rawSamples.Length; i++)
        {
            rawSamples[i] ^= key;
        }
    }

    public double[] ReadSamples(long offset, long stop, string fileName, double multiplier, byte key, double maxValue)
    {
        return ReadScaledSamples(offset, 0, stop, fileName, multiplier, key, maxValue);
    }

    private void OpenFile(string fileName)
    {
        // The reader is reused while the name matches, so reading one file repeatedly avoids
        // reopening it.
        if (reader == null || string.Compare(this.fileName, fileName) != 0)
        {
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }
            reader = Lorvitor.SystemUtilities.FileReader.GetFileReader(fileName);
            this.fileName = fileName;
        }
    }

    private static void ConvertSamples(ref double[] output, byte[] rawSamples, double multiplier, double maxValue)
    {
        unsafe
        {
            fixed (byte* ptrRawSamples = rawSamples)
            {
                // Reinterprets the bytes as shorts in machine byte order. An odd trailing byte is
                // ignored because count halves the byte length.
                short* sample = (short*)ptrRawSamples;
                int count = Math.Min(output.Length, rawSamples.Length / 2);
                for (int i = 0; i < count; i++)
                {
                    // The raw value short.MaxValue is not scaled and reads as maxValue.
                    if (*sample == short.MaxValue)
                    {
                        output[i] = maxValue;
                    }
                    else
                    {
                        output[i] = *sample * multiplier;
                    }
                    sample++;
                }
            }
        }
    }

    internal long ReadHeaderValue(string fileName, long length)
    {
        lock (syncRoot)
        {
            OpenFile(fileName);
            // Reads the unsigned int that starts 20 bytes before the caller-given length, measured
            // from the start of the file.
            reader.BaseStream.Seek(length - 20, SeekOrigin.Begin);
            return reader.ReadUInt32();
        }
    }
}
