/*
 * Represents a timestamped device event with a type and an optional comment. It converts events to
 * and from a semicolon-separated text form and to a one-second notification marker. ToString
 * writes the type as a four-digit number, then the compact ISO date, then the comment when it is
 * not empty. TryParse reads the same layout back, and FromString wraps it, returning null on bad
 * input.
 */
using System;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
	public class DeviceEvent
	{
		public DeviceEvent(DateTime date, DeviceEventType type)
		{
			Type = type;
			Date = date;
		}

        public DeviceEvent(DateTime date, DeviceEventType type, string comment) : this(date, type)
        {
            Comment = comment;
        }

		public DateTime Date { get; private set; }

		public DeviceEventType Type { get; private set; }
		
		public string Comment { get; private set; }


		public override string ToString()
		{
			// Example: a type of 7 with no comment gives "0007;" followed by the compact date.
			return string.IsNullOrEmpty(Comment) ? 
				$"{(short)Type:D4};{Date.ToCompactISOString(false)}" : 
				$"{(short)Type:D4};{Date.ToCompactISOString(false)};{Comment}";
		}

		public static DeviceEvent FromString(string deviceEventString)
		{
            bool isDeviceEvent = TryParse(deviceEventString, out var deviceEventData);

		    return isDeviceEvent ? new DeviceEvent(deviceEventData.dateTime, deviceEventData.eventType, deviceEventData.comment) : null;
		}

	    public static bool TryParse(string deviceEventString, out (DateTime dateTime, DeviceEventType eventType, string comment) deviceEventData)
	    {
	        deviceEventData = (DateTime.MinValue, DeviceEventType.Log, string.Empty);

	        if (string.IsNullOrEmpty(deviceEventString))
	        {
	            return false;
	        }

	        // Only the third part becomes the comment, so a comment containing ';' is cut at its
	        // first semicolon.
	        var parts = deviceEventString.Split(';');
	        if (parts.Length < 2)
	        {
	            return false;
	        }

	        int typeAsInt;
            if (!int.TryParse(parts[0], out typeAsInt))
	        {
	            return false;
	        }
            // Numbers not defined in DeviceEventType map to the value 100 instead of failing the
            // parse.
            var deviceEventType = (DeviceEventType)(Enum.IsDefined(typeof(DeviceEventType), typeAsInt) ? typeAsInt : 100);

            DateTime dateTime = parts[1].CompactISOAsDateTime();
	        // A converted date of DateTime.MinValue is treated as unparsable.
	        if (dateTime == DateTime.MinValue)
	        {
	            return false;
            }

            var comment = parts.Length > 2 ? parts[2] : string.Empty;
	        deviceEventData = (dateTime, deviceEventType, comment);

	        return true;
	    }

	    public Marker ToMarker()
		{
			return ToMarker(Date, EventProperties(this));
		}

		public static Marker ToMarker(DateTime time, PropertyBag properties)
		{
			return ToMarker(SignalTypes.AudioVolume, time, properties);
		}

		public static Marker ToMarker(SignalType type, DateTime time, PropertyBag properties)
		{
			// Each marker spans exactly one second starting at the event time.
			Period period = new Period(time, time.AddSeconds(1));
			return new Marker(period, FullTypes.Device.Notification, type, properties.ToMarkerProperties());
		}

		private static PropertyBag EventProperties(DeviceEvent deviceEvent)
		{
			PropertyBag properties = new PropertyBag();
			properties["EventID"] = deviceEvent.Type.ToString();

			// An empty comment is still added; only a null comment is left out.
			if (deviceEvent.Comment != null)
			{
				properties["Comment"] = deviceEvent.Comment;
			}

			return properties;
		}
	}
}
