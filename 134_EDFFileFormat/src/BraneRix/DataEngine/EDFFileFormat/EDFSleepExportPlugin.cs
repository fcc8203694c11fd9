/*
 * Registers an EDF exporter with the recording-export framework, reporting its capabilities,
 * identity and file filter, creating a sleep-compatibility EDFExport on demand, and estimating
 * output size before export.
 */
using BraneRix.ComponentModel;
using System;
using BraneRix.DataEngine;
using BraneRix.CommonStrings;
using Microsoft.Win32;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFSleepExportPlugin : RecordingExportPlugin
    {
        public EDFSleepExportPlugin()
            : base()
        {
        }

        public override RecordingExportCaps Caps
        {
            get
            {
                // Flags are OR-ed, so callers can test each capability separately, including
                // incremental export and sleep stages.
                return RecordingExportCaps.AllSignals | RecordingExportCaps.Epoch | RecordingExportCaps.CanExportIncrementally | RecordingExportCaps.SleepStages;
            }
        }

        public override IRecordingExport CreateExport()
        {
            // Each call builds a fresh export object.
            return new EDFExport(true, EDFExport.Compatibility.EVRALIXSleep, null);
        }

        public override string ID
        {
            get { return global::p.cp(215111870); }
        }

        public override string Name
        {
            get { return global::p.cp(215111897); }
        }

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string Filter
        {
            get { return BraneRix.CommonStrings.Strings.FileFormat_EDFFilter; }
        }

        public override ulong GetExportedSize(ISignal[] signals, RecordingPeriod period)
        {
            ulong size = 0;
            // A null or empty signal array yields a size of zero.
            if (signals != null && signals.Length > 0)
            {
                foreach (ISignal s in signals)
                {
                    if (s.Sessions.Count > 0)
                    {
                        // Only the first session's rate is used, at two bytes per sample: 30 s at
                        // 256 Hz adds 15360 bytes; the cast drops fractions.
                        size += (ulong)(period.Duration.TotalSeconds * s.Sessions[0].SamplingRate * 2);
                    }
                }
            }
            return size;
        }
    }
}
