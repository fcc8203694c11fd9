/*
 * Gives a clock that starts at the system time and then advances by elapsed system time, but
 * absorbs any system clock change. When Windows reports a time change, the span measured so far is
 * banked and measuring resumes from the new system time, so the jump itself never shows up in Now.
 */
using System;
using Microsoft.Win32;

namespace BraneRix.ComponentModel
{
    public static class DeviceClock2
    {
        static DeviceClock2()
        {
            _lockObject = new object();
            SystemEvents.TimeChanged += SystemEvents_TimeChanged;
            Renew();
        }

        /// <summary>
        /// Banks the span last computed by Now into eqOffset and measures from the new system time
        /// onward.
        /// </summary>
        static void SystemEvents_TimeChanged(object sender, EventArgs e)
        {
            // Recalibrate
            lock (_lockObject)
            {
                // new offset joker
                systemTimeOffset = DateTime.Now;
                // Accumulate previous drift
                eqOffset += eqNow;
                eqNow = TimeSpan.Zero;
            }
        }

        public static DateTime Now
        {
            get
            {
                DateTime dateTimeNow;
                lock (_lockObject)
                {
                    eqNow = (DateTime.Now - systemTimeOffset);
                    // Start instant plus banked spans plus the span since the last time change.
                    dateTimeNow = startTime + eqOffset + eqNow;
                }

                return dateTimeNow;
            }
        }

        public static void Renew()
        {
            startTime = DateTime.Now;
            systemTimeOffset = startTime;
            eqOffset = TimeSpan.Zero;
            eqNow = TimeSpan.Zero;
        }

        private static DateTime startTime; // Device start time
        private static DateTime systemTimeOffset; // System time joker
        private static object _lockObject;
        private static TimeSpan eqOffset; // Clock drift
        private static TimeSpan eqNow; // Clock drift
    }
}
