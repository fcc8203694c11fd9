/*
 * Represents a timestamped device event, with an optional comment, that round-trips through a
 * "type;date[;comment]" string and converts to a one-second notification marker.
 */
using System;

namespace BraneRix.ComponentModel
{
	public class DeviceEvent
	{
		public DeviceEvent(DateTime date, DeviceEventType type)
		{
			Type = type;
			Date = date;
		}

		public DeviceEvent( DateTime date, DeviceEventType type, string comment ): this(date, type)
		{
			Comment = comment;
		}

		public DateTime Date { get; private set; }

		public DeviceEventType Type { get; private set; }

		public string Comment { get; private set; }

		/// <summary>
		/// Writes the numeric type, the compact ISO date and the comment only when it is non-empty.
		/// </summary>
		public override string ToString()
		{
			if(string.IsNullOrEmpty(Comment))
				return string.Format("{0};{1}", (int)Type, Date.ToCompactISOString());
			
			return string.Format("{0};{1};{2}", (int)Type, Date.ToCompactISOString(), Comment);
		}

		/// <summary>
		/// Returns null for empty input, fewer than two parts, or a date that converts to
		/// DateTime.MinValue. Numbers not defined in DeviceEventType become Special rather than
		/// failing.
		/// </summary>
		public static DeviceEvent FromString( string deviceEvent )
		{
            if(string.IsNullOrEmpty(deviceEvent))
                return null;
			string[] components = deviceEvent.Split(';');
			if(components.Length <= 1)
				return null;
	
			int type = -1;
			var date = DateTime.MinValue;
			var comment = string.Empty;
			int.TryParse( components[0], out type);
			date = components[1].CompactISOAsDateTime();
			if(components.Length > 2)
				comment = components[2];
			
			if(type != -1 && date != DateTime.MinValue )
				return new DeviceEvent(date, ((Enum.IsDefined(typeof(DeviceEventType), type)) ? (DeviceEventType)type : DeviceEventType.Special), comment);

            return null;
		}

		public Marker ToMarker()
		{
			return DeviceEvent.ToMarker( Date, ToMarkerProperties( this ) );
		}

        public static Marker ToMarker(DateTime time, PropertyBag properties)
        {
            return ToMarker(SignalTypes.AudioVolume, time, properties);
        }

        /// <summary>
        /// The marker spans one second from the event time and is typed as a device notification.
        /// </summary>
        public static Marker ToMarker(SignalType type, DateTime time, PropertyBag properties)
		{
			Period period = new Period( time, time.AddSeconds(1) );
            return new Marker(period, FullTypes.Device.Notification, type, properties.ToMarkerProperties());
		}

		/// <summary>
		/// Stores the type as its enum name, which the period builder in the extensions reads back
		/// with Enum.Parse.
		/// </summary>
		private static PropertyBag ToMarkerProperties( DeviceEvent value )
		{
			PropertyBag properties = new PropertyBag();
			properties[ PropertyKeys.EVENT_TYPE ] = value.Type.ToString();
            properties[PropertyKeys.TIME_STAMP] = value.Date;
			properties[ PropertyKeys.COMMENT ] = value.Comment;
            
			return properties;
		}
	}
}
