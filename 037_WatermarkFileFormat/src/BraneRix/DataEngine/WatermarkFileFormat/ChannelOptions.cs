using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.WatermarkFileFormat
{
    /// <summary>
    /// Written from its caller (WatermarkExport): the export's settings for one signal type.
    /// A type listed with the type alone is left out of the export; the full form gives its display limits (low and
    /// high, the descriptor's counts), whether it is inverted, its filter name and its step (the descriptor's v2).
    /// </summary>
    internal sealed class ChannelOptions
    {
        private readonly bool _enabled;
        private readonly double _low, _high, _step;
        private readonly bool _inverted;
        private readonly string _name;

        internal ChannelOptions(SignalType type)
        {
            SType = type;
        }

        internal ChannelOptions(SignalType type, bool enabled, double low, double high, bool inverted, string name, double step)
        {
            SType = type;
            _enabled = enabled;
            _low = low;
            _high = high;
            _inverted = inverted;
            _name = name;
            _step = step;
        }

        internal SignalType SType { get; }
        internal bool IsEnabled()
        {
            return _enabled;
        }

        internal bool IsInverted()
        {
            return _inverted;
        }

        internal double GetLowLimit()
        {
            return _low;
        }

        internal double GetHighLimit()
        {
            return _high;
        }

        internal double GetOffset()
        {
            return _step;
        }

        internal string GetName()
        {
            return _name;
        }
    }
}
