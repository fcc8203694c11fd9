/*
 * Carries one line of telnet output, or a status or error message, together with the local time it
 * was raised, to DataReceived subscribers; both values can be changed after construction.
 */
using System;

namespace BraneRix.DataEngine.Network
{
    public class TelnetEventArgs : EventArgs
    {
        private DateTime _timeStamp;
        private string _line;

        public TelnetEventArgs(DateTime timeStamp, string line)
        {
            TimeStamp = timeStamp;
            Line = line;
        }

        public DateTime TimeStamp
        {
            get { return _timeStamp; } 
            set { _timeStamp = value; }
        }

        public string Line
        {
            get { return _line; } 
            set { _line = value; }
        }
    }                
}
