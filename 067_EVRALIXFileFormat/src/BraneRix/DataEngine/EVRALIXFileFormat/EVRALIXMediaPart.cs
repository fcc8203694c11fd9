/*
 * A media part whose start and stop times are shifted by a time zone offset, which starts at zero
 * and is set through the ITimeZoneDependancy interface.
 */
using System;
using Lorvitor.ComponentModel;
using ITimeZoneDependancy = BraneRix.ComponentModel.ITimeZoneDependancy;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
	public class EVRALIXMediaPart : MediaPart, ITimeZoneDependancy
	{
		private System.TimeSpan timeZoneOffset = System.TimeSpan.Zero;
		
		public EVRALIXMediaPart(string path, System.DateTime startTime, System.TimeSpan duration, PropertyBag bag)
			: base(path, startTime, duration, bag)
		{
		}
		
		/// <summary>
		/// The base times stay unshifted and the offset is added on each read, so changing the
		/// offset moves both ends at once.
		/// </summary>
		public override System.DateTime StartTime => base.StartTime + timeZoneOffset;
		
		public override System.DateTime StopTime => base.StopTime + timeZoneOffset;
		
		bool ITimeZoneDependancy.TimeZoneDependant => true;
		
		System.TimeSpan ITimeZoneDependancy.TimeZoneOffset
		{
			get
			{
				return timeZoneOffset;
			}
			set
			{
				timeZoneOffset = value;
			}
		}
		
		public bool AdjustDaylightSavings => true;
	}
}
