using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Represents a signal container dedicated to the Garrezo source type.
    /// </summary>
    public class GarrezoSignal : Signal, IDisposable
    {
        internal GarrezoSignal(string label, string group, int channel, double scaleFactor, double baseline)
            // the data engine's channel template: the last two are the physical low and high (the loader's range around 0
            // of the 16-bit counts), kept as the 16-bit scale and offset that give them
            : base(new ChannelTemplate { Type = new SignalType(label), Label = label, Unit = group, ChannelNumber = channel, Format = DataFormat.Int16,
                Scale = (baseline - scaleFactor) / (2.0 * short.MaxValue), Offset = (baseline + scaleFactor) / 2.0 })
        { }

        public string Name
        {
            get { return GarrezoConstants.FileExtension; }
        }

        void IDisposable.Dispose()
        {
            // Every session here is assumed to be IDisposable; any other kind throws an invalid
            // cast.
            foreach (ISession session in Sessions.Items)
                ((IDisposable)session).Dispose();
        }
    }
}
