using System.IO;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.WatermarkFileFormat
{
    /// <summary>
    /// Written from its caller (WatermarkExport): where one night of the export goes, in the
    /// folder layout WatermarkScanner looks for: &lt;path&gt;/Wx16 Data &lt;n&gt; holds the night's event file (.pnf), its
    /// Data/Signals folder a descriptor (.xmlt) and a sample file (.pns) per signal. Chosen names:
    /// &lt;recid&gt;_&lt;index, 5 digits&gt; for a signal's files (the scanner cuts those 11 characters off the first
    /// descriptor's name), &lt;recid&gt;.pnf for the events.
    /// </summary>
    internal sealed class ChannelStorage
    {
        private readonly Period _period;
        private readonly string _recId;
        private readonly string _channelDirectory;
        private bool _locked;

        internal ChannelStorage(int folderID, Period period, string path, string recId)
        {
            _period = period;
            _recId = recId;
            _channelDirectory = Path.Combine(path, "Wx16 Data " + folderID);
        }

        internal Period GetPeriod()
        {
            return _period;
        }

        internal string GetChannelDirectory()
        {
            return _channelDirectory;
        }

        internal string GetDataDirectory()
        {
            return Path.Combine(_channelDirectory, "Data", "Signals");
        }

        internal string GetSegmentPath(int index)
        {
            return Path.Combine(GetDataDirectory(), _recId + "_" + index.ToString("D5") + ".xmlt");
        }

        internal string GetRecordPath(int index)
        {
            return Path.Combine(GetDataDirectory(), _recId + "_" + index.ToString("D5") + ".pns");
        }

        internal string GetStatePath()
        {
            return Path.Combine(_channelDirectory, _recId + ".pnf");
        }

        internal void SetLocked(bool locked)
        {
            _locked = locked;
        }
    }
}
