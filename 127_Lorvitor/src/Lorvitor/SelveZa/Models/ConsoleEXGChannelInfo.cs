/*
 * Plain data for one EXG channel: its index, kept as the original text, and its parsed signal
 * type.
 */
using Lorvitor.ComponentModel;
using System;

namespace Lorvitor.SelveZa.Models
{
    public class ConsoleEXGChannelInfo
    {
        public String ChannelNumber { get; set; }

        public SignalType SignalType { get; set; }
    }
}
