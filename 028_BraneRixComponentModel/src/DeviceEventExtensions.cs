/*
 * Converts device events to markers and rebuilds recording periods from stored device-event
 * markers. It also reports whether a device is an online device that is recording.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    public static class DeviceEventsExtensions
    {
        public static IEnumerable<Marker> ToMarkers(this IEnumerable<DeviceEvent> deviceEvents, ScoringKey scoringKey)
        {
            return from item in deviceEvents
                   select item.ToMarker();
        }

        /// <summary>
        /// Pairs RecordingStarted with the next RecordingStopped, in the order the search returns
        /// markers. For example, start 09:00, stop 11:00 and start 13:00 give 09:00–11:00 and
        /// 13:00–21:00.
        /// </summary>
        public static Periods GetPeriods(this IDeviceEvents events)
        {
            IFindResult searchResult = events.Find(Period.Any, Period.Relation.Overlaps, Expression.All);
            var result = new Periods();

            // The first period's To of MaxValue makes a stop seen before any start fail the stop
            // test and be ignored.
            var current = new Period(DateTime.MinValue, DateTime.MaxValue);

            var markers = searchResult.ToMarkers();
            foreach (var marker in markers)
            {
                var props = PropertyBag.FromMarkerProperties(marker.Properties);
                //check to see if currently marker filter is valid
                if (Valid(props))
                {
                    var evt = (DeviceEventType)Enum.Parse(typeof(DeviceEventType), props[PropertyKeys.EVENT_TYPE].ToString());
                    var marker2Date = marker.Period.From;
                    //check event type value, to see if it's is recording started
                    if (evt == DeviceEventType.RecordingStarted && current.From == DateTime.MinValue)
                    {
                        current = new Period(marker2Date, DateTime.MinValue);
                    }
                    //check event type value, to see if it's is recording stopped
                    else if (evt == DeviceEventType.RecordingStopped && current.To == DateTime.MinValue)
                    {
                        // Bad data in the file, no start event
                        if(current.From == DateTime.MinValue)
                        {
                            result = new Periods();
                            break;
                        }
                        current = new Period(current.From, marker2Date);
                        result.Add(current);
                        current = new Period(DateTime.MinValue, DateTime.MinValue);
                    }
                }
            }

            // A recording left open is closed eight hours after its start.
            if (current.From != DateTime.MinValue && current.To == DateTime.MinValue)
            {
                current = new Period(current.From, current.From.AddHours(8));
                result.Add(current);
            }

            return result;
        }

        private static bool Valid(PropertyBag markerProps)
        {
            return (markerProps.ValueExists(PropertyKeys.EVENT_TYPE) && markerProps.ValueExists(PropertyKeys.TIME_STAMP));
        }

        private static Marker ToMarker(DeviceEvent item)
        {
            return item.ToMarker();
        }

        private static DateTime ToDeviceEvent(Marker item)
        {
            return item.Period.From;
        }
    }

    public static class DeviceExtensions
    {
        /// <summary>
        /// Devices that are not IOnlineDevice never count as recording.
        /// </summary>
        public static bool IsRecording(this IDevice device)
        {
            var onlineDevice = device as IOnlineDevice;
            return (onlineDevice != null && onlineDevice.Status == OnlineStatus.Recording);
        }

        public static bool IsRecordingOrInError(this IDevice device)
        {
            var onlineDevice = device as IOnlineDevice;
            return (onlineDevice != null && (onlineDevice.Status == OnlineStatus.Recording || onlineDevice.Status == OnlineStatus.Error));
        }
    }
}
