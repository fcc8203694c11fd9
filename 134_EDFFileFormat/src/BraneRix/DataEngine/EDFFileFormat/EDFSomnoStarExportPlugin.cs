/*
 * Registers the EDF export in SomnoStar compatibility mode. It passes false as the first EDFExport
 * argument, while the EDF+ and Alice plugins pass true. It has no SingleFile capability and uses
 * the plain EDF filter. Its size estimate matches the other plugins: two bytes per sample over the
 * period, from each signal's first session.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFSomnoStarExportPlugin : RecordingExportPlugin
    {
        public override RecordingExportCaps Caps
        {
            get {return RecordingExportCaps.Signals | RecordingExportCaps.Period | RecordingExportCaps.ScoringMarkers | RecordingExportCaps.Subject;}
        }

        public override IRecordingExport CreateExport()
        {
            return new EDFExport(false, EDFExport.Compatibility.SomnoStar);
        }

        public override string ID
        {
            get { return PluginIDAndName.EDF_SomnoStar_ID; }
        }

        public override string Name
        {
            get { return Strings.FileFormat_EDFFileFormatSomnostarCopatibility; }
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
                        // Example: 30 s at 200 Hz adds 12000 bytes for this signal.
                        size += (ulong)(period.Duration.TotalSeconds * signal.Sessions[0].SamplingRate * 2);
                    }
                }
            }
            return size;
        }
    }
}
