using System;

namespace BraneRix.DataEngine.Garrezo2FileFormat
{
    /// <summary>
    /// Written from its callers: what the scan result knows of a waveform channel (a row of the results
    /// database's RF_Channels, with the unit taken from the experiment database's subject), as ChannelSignal reads it.
    /// </summary>
    public class ChannelSignalInfo
    {
        public long ChannelId { get; set; }
        public long SubjectId { get; set; }
        public long DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string Name { get; set; }
        public string Units { get; set; }
        public double Scale { get; set; } = 1;
        public double ExternalGain { get; set; } = 1;
        public string Source => DeviceName;
        public string TimeZone { get; set; } = string.Empty;
    }

    /// <summary>
    /// Written from its callers: a row of the experiment database's RF_Subject.
    /// </summary>
    public class ChannelRecord
    {
        public long SubjectId { get; set; }
        public string DeviceAddress { get; set; }
        public string DeviceName { get; set; }
        public string SubjectName { get; set; }
    }
}
