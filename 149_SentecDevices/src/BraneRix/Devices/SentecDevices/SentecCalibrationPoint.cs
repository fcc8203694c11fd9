/*
 * Holds one calibration record: its time, drift, interval, barometer and temperature readings, how
 * long it took, and a validity state from the nested enum.
 */
using System;

namespace BraneRix.Devices.SentecDevices
{
	internal class SentecCalibrationPoint
	{
		public DateTime TimeStamp {get; set;}
		public double Drift {get; set;}
		public double CalibrationInterval {get; set;}
		public double CalibrationBarometer {get; set;}
		public double CalibrationTemperature {get; set;}
		public TimeSpan CalibrationDuration { get; set;}
		public CalibrationValidity Validity { get; set;}
		internal enum CalibrationValidity
		{
			OK, 
			LeakTestNotTerminated,
			Leak,
			Error,
			LeakTestWillFollow
		}
	}
}
