/*
 * Registers the Watermark exporter. Caps declare event and signal export, each CreateExport call
 * returns a new WatermarkExport, and GetExportedSize estimates the output at two bytes per sample.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.WatermarkFileFormat
{
    public class WatermarkExportPlugin : RecordingExportPlugin
    {
        public WatermarkExportPlugin()
            : base()
        {
            
        }

        public override RecordingExportCaps Caps { get { return RecordingExportCaps.ExportEvents | RecordingExportCaps.ExportSignals | RecordingExportCaps.IsChoosableForExport | RecordingExportCaps.ReadOnly; } }

        public override IRecordingExport CreateExport()
        {
            return new WatermarkExport();
        }

        public override string ID { get { return "3CE97301-D7E2-475E-9372-FD372BB43456"; } }

        /// <summary>
        /// Gets the name of the plugin to be displayed to user.
        /// </summary>
        public override string Name
        {
            get { return "Watermark File Format"; }
        }

        public override Version Version { get { return new Version(2, 0, 0); } }

        /// <summary>
        /// Uses only the first session's rate and counts signals without sessions as zero. For
        /// example, two signals at 100 Hz over one hour give 3600 * 100 * 2 = 720000 bytes each,
        /// 1440000 in total. A null or empty array gives 0.
        /// </summary>
        public override ulong GetExportedSize(ISignal[] signals, Period period)
        {
            ulong longRet = 0;

            if (signals != null && signals.Length > 0)
            {
                foreach (ISignal item in signals)
                {
                    if (item.Sessions.Count > 0)
                    {
                        longRet += (ulong)(period.Duration.TotalSeconds * item.Sessions[0].SamplingRate * 2);
                    }
                }
            }

            return longRet;
        }
    }
}
