/*
 * Unrelated helpers: a native disk-eject import, trimming a range to the sleep period by cutting
 * activity movement near its ends, splitting a range into noon-to-noon days, and converting
 * between byte arrays and hex strings. They share no state.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Text;

using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.ParameterLibrary.Periods;
using BraneRix.SignalProcessing;


namespace BraneRix.TrendViews
{
	/// <summary>
	/// General helper methods.
	/// </summary>
	public static class LorvitorUtilities
	{
		#region ejectDisk
		public enum NtmsEjectOperation
		{
			NTMS_EJECT_START		= 0,
			NTMS_EJECT_STOP			= 1,
			NTMS_EJECT_QUEUE		= 2,
			NTMS_EJECT_FORCE		= 3,
			NTMS_EJECT_IMMEDIATE	= 4,
			NTMS_EJECT_ASK_USER		= 5
		}

		/// <summary>
		/// Imported from the Windows ntmsapi library; the int it returns is passed back as is.
		/// </summary>
		[DllImport("ntmsapi.dll")]
		public static extern int EjectDiskFromSADrive
		(
			string  computerName,
			string  appName,
			string  deviceName,
			IntPtr  hwnd,
			string  title,
			string  message,
			int options
		);			
		#endregion

		#region SplitRecording
		/// <summary>
		/// Narrows the given range to the sleep period by skipping movement
		/// near the start and the end of the recorded activity.
		/// </summary>
		public static Period GetSleepPeriod( IStatistics statistics, DateTime from, DateTime to, ISignal activitySignal)
		{
			TimeSpan	testStarPeriod		= TimeSpan.FromMinutes(10);
			
			// Without statistics or a signal, the range is returned unchanged.
			if( statistics == null || activitySignal == null )
				return new Period(from, to);
			
			IMarkerStatistics movementStatistics				= statistics[FullTypes.Activity.Movement][new Period(from,to)].Markers.OverlappingReference;

			int movementCount					= movementStatistics.Periods.Count;
			
			ISession[] sessions = activitySignal.Sessions.FromTimeRange( from, to, false );
			DateTime signalStartTime = sessions.GetStartTime();
			DateTime signalStopTime = sessions.GetStopTime();

			// The range is first clipped to the activity signal's sessions inside it.
			DateTime recordingStartTime	= signalStartTime > from ? signalStartTime : from;
			DateTime recordingStopTime  = signalStopTime < to ? signalStopTime : to;

			Marker[] movements = movementStatistics.Items.ToMarkers();

			// Skip movement close to the start
			for( int iter = 0; iter < movementCount; iter ++ )
			{
				Marker movementPeriod = movements[ iter ];

				// Movements are read in list order. While one starts within 10 minutes of the
				// current start, the start jumps to that movement's end. Example: with the start
				// at minute 0 and movements at minutes 5–7 and 30–31, the start becomes minute 7.
				TimeSpan timeSpanToTest = movementPeriod.Period.From - recordingStartTime;
				if( timeSpanToTest > testStarPeriod )
					break;

				recordingStartTime = movementPeriod.Period.To;
			}

			// Skip movement close to the end
			for( int iter = movementCount - 1; iter >= 0; iter -- )
			{
				Marker movementPeriod = movements[ iter ];

				// Mirrors the start loop from the last movement backwards: the stop moves to the
				// start of each movement that ends within 10 minutes of it.
				TimeSpan timeSpanStopMove = recordingStopTime - movementPeriod.Period.To;
				if( timeSpanStopMove > testStarPeriod )
					break;

				recordingStopTime = movementPeriod.Period.From;
			}

			// If trimming leaves no time, the original unclipped range is returned.
			if( recordingStartTime >= recordingStopTime )
			{
				recordingStopTime = to;
				recordingStartTime = from;
			}

			return new Period(recordingStartTime, recordingStopTime);
		}
		#endregion

		/// <summary>
		/// Returns the noon-to-noon windows that overlap the range, beginning at noon on the day
		/// before from. A range from 08:00 to 14:00 on one day gives two windows, one ending and
		/// one starting at that day's noon.
		/// </summary>
		public static Periods GetDays( DateTime from, DateTime to )
		{
			Periods days = new Periods();

			Period fromTo = new Period( from, to );
			DateTime index = from.AddDays(-1);
			index = new DateTime(index.Year, index.Month, index.Day, 12, 0, 0);
			while (index < to)
			{
				Period day = new Period( index, index.AddDays(1) );
				if (day.Overlaps(fromTo))
					days.Add(day);
				index = index.AddDays( 1 );
			}
			return days;
		}
		
		/// <summary>
		/// Returns twelve upper-case hex digits for exactly six bytes, and an empty string for null
		/// or any other length.
		/// </summary>
		public static string GetHexString( byte[] byteArray )
		{
			System.Text.StringBuilder builder = new StringBuilder();
			if( byteArray != null && byteArray.Length == 6 )
			{
				foreach( byte one in byteArray )
				{
					// Pad if needed...
					builder.Append(string.Format("{0:X2}", one));
				}
			}

			return builder.ToString();
		}
		/// <summary>
		/// Parses two hex digits per byte; an odd trailing digit is ignored, and a non-hex pair
		/// makes byte.Parse throw.
		/// </summary>
		public static byte[] GetByteArray( string hex )
		{
			byte[] byteArray= new byte[ hex.Length / 2 ];
			
			for( int iter = 0; iter < byteArray.Length; iter++ )
			{
				byteArray[ iter ] = byte.Parse( hex.Substring( 2 * iter, 2 ), System.Globalization.NumberStyles.HexNumber );
			}
			return byteArray;
		}
	}
}
