namespace BraneRix.DataEngine.EDFFileFormat
{
    // Written from its caller (ReadSamples): a transformed signal's samples are raw * yMin + offset.
    public partial class EDFSession
    {
        private static unsafe void ConvertDataTransformed(double[] samples, byte[] data, double yMin, double transformOffset)
        {
            fixed (byte* bp = data)
            {
                short* sp = (short*)bp;
                for (int i = 0; i < samples.Length; ++i, ++sp)
                    samples[i] = *sp * yMin + transformOffset;
            }
        }
    }
}
