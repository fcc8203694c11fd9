/*
 * Registers the EDF+ export with the export framework. Caps includes SingleFile, which the Alice
 * and SomnoStar plugins shown here leave out. Each CreateExport call returns a new EDFExport in
 * its default, non-compatibility mode. GetExportedSize only estimates the output size, from each
 * signal's first session.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFPlusExportPlugin : RecordingExportPlugin
    {
        public override RecordingExportCaps Caps
        {
            get { return RecordingExportCaps.Signals | RecordingExportCaps.Period | RecordingExportCaps.ScoringMarkers | RecordingExportCaps.Subject | RecordingExportCaps.SingleFile; }
        }

        public override IRecordingExport CreateExport()
        {
            return new EDFExport(true, EDFExport.Compatibility.None);
        }

        public override string ID
        {
            get { return PluginIDAndName.EDFPlus_ID; }
        }

        public override string Name
        {
            get { return PluginIDAndName.EDFPlus_Name; }
        }

        public override Version Version
        {
            get { return new Version(2, 0, 0);}
        }

        public override string Filter
        {
            get { return Strings.FileFormat_EDFPlusFilter; }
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
                        // Two bytes per sample, counted only for the period. Example: 10 s at 256
                        // Hz gives 5120 bytes. Signals with no sessions add nothing, and header
                        // and annotation bytes are not counted.
                        size += (ulong)(period.Duration.TotalSeconds * signal.Sessions[0].SamplingRate * 2);
                    }
                }
            }
            return size;
        }
    }
}
