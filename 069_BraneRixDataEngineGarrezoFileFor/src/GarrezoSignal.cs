using System;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Represents a signal container dedicated to the Garrezo source type.
    /// </summary>
    public class GarrezoSignal : Signal, IDisposable
    {
        internal GarrezoSignal(string label, string group, int channel, double scaleFactor, double baseline)
            : base(DataType.Single, label, group, channel, scaleFactor, baseline)
        { }

        public override string Name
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
