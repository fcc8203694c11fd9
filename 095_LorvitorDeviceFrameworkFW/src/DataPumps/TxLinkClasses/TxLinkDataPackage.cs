/*
 * Carries one poll's result from the device: clock readings, overflow and more-data flags,
 * settings, and fast, slow and breath values keyed by signal name. Events live in a private list
 * that is appended to or replaced, and are read out only as an array copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses
{
    [Serializable]
    public class TxLinkDataPackage
    {
        public DateTime LocalTime { get; set; }
        public DateTime CurrentTime { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime BreathStartTime { get; set; }
        public TimeSpan BreathIncrement { get; set; }
        public bool StartTimeSpecified { get; set; }
        public bool CurrentTimeSpecified { get; set; }
        public bool DataOverflowed { get; set; }
        public bool MoreData { get; set; }
        public TxLinkSettings Settings { get; set; }
        public Dictionary<string, double[]> FastData { get; set; }
        public Dictionary<string, double[]> SlowData { get; set; }
        public Dictionary<string, TxLinkBreathSample[]> BreathData { get; set; }
        public TxLinkEvent[] Events
        {
            get { return _events.ToArray(); }
        }

        /// <summary>
        /// Device clock minus local clock at poll time; for example CurrentTime 10:00:05 and
        /// LocalTime 10:00:00 give five seconds.
        /// </summary>
        public TimeSpan TimeDifference
        {
            get
            {
                return CurrentTime - LocalTime;
            }
        }

        List<TxLinkEvent> _events = new List<TxLinkEvent>();

        internal void AddEvent(TxLinkEvent txLinkEvent)
        {
            _events.Add(txLinkEvent);
        }

        public void SetEvents(IEnumerable<TxLinkEvent> events)
        {
            _events = events.ToList();
        }
    }
}
