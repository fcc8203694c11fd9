/*
 * Holds a changeable measured Value for a channel, identified by a fixed number and label.
 */
namespace Lorvitor.ComponentModel
{
    public class ImpedanceValue
    {
        public double Value { get; set; }

        public string Label { get; }

        public int ChannelNumber { get; }

        public ImpedanceValue(int channelNumber, string label)
        {
            ChannelNumber = channelNumber;
            Label = label;
        }
    }
}
