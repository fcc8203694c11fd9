/*
 * Gives a process-wide clock that starts at the system time read by Renew and advances by a
 * Stopwatch, unless a settable mock time is switched on.
 */
using System;
using System.Diagnostics;
using log4net;

namespace Lorvitor.ComponentModel
{
	public static class DeviceClock
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(DeviceClock));

		private static bool _useMockClock = false;

		private static long _systemClockStartTime = 0;
		private static Stopwatch _stopwatch = new Stopwatch();

		static DeviceClock()
		{
			Renew();
		}

		public static DateTime Now
		{
			get
			{
				if (_useMockClock)
				{
					return MockClock;
				}
				else
				{
					// Example: renewed at 10:00:00 with 2.5 s elapsed gives 10:00:02.5; later
					// changes to the system clock are not seen until Renew runs again.
					return new DateTime(_systemClockStartTime + _stopwatch.Elapsed.Ticks);
				}
			}
		}

		public static DateTime MockClock { get; set; }

		public static bool UseMockClock
		{
			get
			{
				return _useMockClock;
			}

			set
			{
				_useMockClock = value;
			}
		}

		public static void Renew()
		{
			Logger.Debug("Resetting device clock. Using high precision: " + Stopwatch.IsHighResolution);
			_stopwatch.Reset();
			_systemClockStartTime = DateTime.Now.Ticks;
			_stopwatch.Start();
		}
	}
}
