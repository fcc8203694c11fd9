/*
 * Registers the EBM signal export by advertising its capabilities, identity, version and file
 * filter. It creates a fresh EBMExport for each export, so the file-name list starts empty. It
 * estimates the output size at two bytes per sample.
 */
using System;

using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
    public class EBMExportPlugin : RecordingExportPlugin
    {
        public EBMExportPlugin() : base()
        {
        }

        public override RecordingExportCaps Caps
        {
            get
            {
                return RecordingExportCaps.ChangeDateBackupOnly | RecordingExportCaps.ContinuousFormat | RecordingExportCaps.RestrictedPeriod | RecordingExportCaps.Signals;
            }
        }

        public override IRecordingExport CreateExport()
        {
            // A new instance per call keeps the reserved file names and export period of separate
            // exports apart.
            return new EBMExport();
        }

        public override string ID
        {
            get
            {
                return StringTable.Lookup(-1892565521);
            }
        }

        public override string Name => ResourceStrings.StringResource02();

        /// <summary>
        /// signal export version
        /// </summary>
        public override Version Version
        {
            get
            {
                return new Version(2, 0, 0);
            }
        }

        public override string Filter
        {
            get
            {
                return String.Format(ResourceStrings.StringResource06(), StringTable.Lookup(-1892565559));
            }
        }

        /// <summary>
        /// calc total unpreasssed size of time based signals
        ///  
        /// </summary>
        /// <returns></returns>
        public override ulong GetExportedSize(ISignal[] signals, Period period)
        {
            ulong totalSize = 0;

            if (signals == null || signals.Length == 0 || period == null)
            {
                return totalSize;
            }

            foreach (ISignal signal in signals)
            {
                // Every sample of each session overlapping the period is counted, not only the
                // part inside it, and header and record bytes are left out. A session of 1,000,000
                // samples adds 2,000,000.
                foreach (ISession session in signal.Sessions.FromTimeRange(period.From, period.To, false))
                {
                    // bytes for time based signals
                    totalSize += (ulong)(session.NumberOfSamples * sizeof(short));
                }
            }

            return totalSize;
        }
    }
}
