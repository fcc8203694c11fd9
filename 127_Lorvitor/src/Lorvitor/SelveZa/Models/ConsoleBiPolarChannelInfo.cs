using Lorvitor.ComponentModel;

namespace Lorvitor.SelveZa.Models
{
    /// <summary>
    /// A bipolar channel read from the console device configuration (written from its caller,
    /// ConsoleDeviceConfiguration; like ConsoleEXGChannelInfo the channel number stays text).
    /// </summary>
    public class ConsoleBiPolarChannelInfo
    {
        public string ChannelNumber { get; set; }

        public string Label { get; set; }

        public SignalType SignalType { get; set; }

        public string Unit { get; set; }
    }
}
