/*
 * Registers the ISHNE writer with the host: it declares the export's capabilities, identity, file
 * extension and the ECG signal types it accepts, requires one shared sampling rate, and creates an
 * ISHNEExport for each export. It also estimates the output file size before exporting.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.DataEngine.ISHNEFileFormat
{
    public class ISHNEExportPlugin : RecordingExportPlugin
    {
        #region Constructor
        public ISHNEExportPlugin()
            : base()
        {
        }
        #endregion



        #region Public Properties
        public override RecordingExportCaps Caps
        {
            get
            {
                return RecordingExportCaps.Subject | RecordingExportCaps.ExportScale | RecordingExportCaps.ExportResponse | RecordingExportCaps.Markers;
            }
        }
        #endregion



        #region Public Methods
        public override IRecordingExport CreateExport()
        {
            return new ISHNEExport();
        }
        #endregion



        #region FileFormatPlugin
        public override string ID
        {
            get { return "De.Jaeger.BraneRix.FileFormat.ISHNE.Export"; }
        }

        public override string Name
        {
            get { return Strings.ISHNEExportName; }
        }

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string Filter
        {
            get { return Strings.FileFormat_JaegerFilter; }
        }

        public override string Extension
        {
            get { return "ecg"; }
        }

        public override string[] MainTypeFilters => new string[] { "ECG", "ECG_12_LEAD" };

        /// <summary>
        /// ISHNEExport writes a single rate into the header, so mixed rates are not accepted.
        /// </summary>
        public override bool ForceSameSamplingRates => true;
        #endregion

        /// <summary>
        /// Adds 2 bytes per sample for each signal that has sessions, using its first session's
        /// rate, plus the 522 header bytes; for example, 2 signals, 60 s at 250 Hz give 2 * 60 *
        /// 250 * 2 + 522 = 60522.
        /// </summary>
        public override ulong GetExportedSize(ISignal[] signals, Period period)
        {
            ulong size = 0;
            if (signals != null && signals.Length > 0)
            {
                foreach (ISignal signal in signals)
                {
                    if (signal.Sessions.Count > 0)
                        size += (ulong)(period.Duration.TotalSeconds * signal.Sessions[0].SamplingRate * 2.0);//short per sample
                }
            }
            return size + 522;//header
        }
    }
}
