using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;

namespace Lorvitor.DalbevikFileFormat
{
	public class LorvitorExportPlugin : RecordingExportPlugin
	{
        public LorvitorExportPlugin() : base()
        { }

        public override RecordingExportCaps Caps
        {
            get
            {
                // Multiple periods and multiple signals may be chosen for one export, and signals
                // can carry labels.
                return RecordingExportCaps.AllowsMultiplePeriods | RecordingExportCaps.AllowsMultipleSignals | RecordingExportCaps.Exportable | RecordingExportCaps.SignalLabeling;
            }
        }

        #region RecordingExportPlugin Members

        /// <summary>
        /// Creates the export.
        /// </summary>
        public override IRecordingExport CreateExport()
        {
            return new LorvitorExport();
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public override string ID
        {
            // Fixed identifier for this plug-in; changing it makes it a different plug-in to the
            // host.
            get { return "0b427df9-163b-4467-8b97-ec8029a2dc55"; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get { return Strings.LorvitorFileExport; }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        /// Gets the filter.
        /// </summary>
        public override string Filter
        {
            // The ".lorvitor" extension is placed into the localized filter text.
            get { return string.Format(Strings.LorvitorDataFiles, ".lorvitor"); }
        }

        /// <summary>
        /// Gets the size of the exported.
        /// </summary>
        /// <param name="signals">The signals.</param>
        /// <param name="period">The period.</param>
        public override ulong GetExportedSize(ISignal[] signals, Period period)
        {
            ulong size = 0;
            // A null or empty signal array yields 0.
            if(signals != null && signals.Length > 0)
            {
                foreach(ISignal signal in signals)
                {
                    // Signals without sessions have no rate and add nothing to the total.
                    if(signal.Sessions.Count > 0)
                    {
                        // compensated for 16bits/sample - since we write shorts instead of ints.
                        size += (ulong)(period.Duration.TotalSeconds * signal.Sessions[0].SamplingRate * 2.0);
                    }
                }
            }
            return size;
        }

        #endregion
    }
}
