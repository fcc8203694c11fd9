/*
 * Registers the EDF export in Alice compatibility mode. The other members match the EDF+ plugin,
 * but this one has no SingleFile capability and uses the plain EDF file filter. The size estimate
 * is the same two bytes per sample, taken from each signal's first session over the period, and it
 * ignores header bytes.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFSAliceExportPlugin : RecordingExportPlugin
    {
        public override RecordingExportCaps Caps
        {
            get {return RecordingExportCaps.Signals | RecordingExportCaps.Period | RecordingExportCaps.ScoringMarkers | RecordingExportCaps.Subject;}
        }

        public override IRecordingExport CreateExport()
        {
            return new EDFExport(true, EDFExport.Compatibility.Alice);
        }

        public override string ID
        {
            get { return PluginIDAndName.EDF_Alice_ID; }
        }

        public override string Name
        {
            get { return Strings.FileFormat_EDFFileFormatAliceCopatibility; }
        }

        public override Version Version
        {
            get {return new Version(2, 0, 0);}
        }

        public override string Filter
        {
            get { return Strings.FileFormat_EDFFilter; }
        }

        public override string Extension
        {
            get { return EDFExport.DefaultExtension; }
        }

        public override ulong GetExportedSize(ISignal[] signals, Period period)
        {
            ulong size = 0;
            if (signals != null && signals.Length > 0)
            {
                foreach (ISignal signal in signals)
                {
                    if (signal.Sessions.Count > 0)
                    {
                        // Example: a 60 s period at 100 Hz adds 12000 bytes for this signal. A
                        // signal with no sessions adds nothing.
                        size += (ulong)(period.Duration.TotalSeconds * signal.Sessions[0].SamplingRate * 2);
                    }
                }
            }
            return size;
        }
    }
}
