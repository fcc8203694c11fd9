/*
 * Turns device events into ordered markers, shifting any marker that would start before the
 * previous one ends. It also rebuilds recording periods from start events and stop events, where a
 * stop is a recording stop, a battery stop or a time stamp read from an abrupt-stop comment. Each
 * start is paired with the next unused stop at or after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class DeviceEventsExtensions
    {
        /// <summary>
        /// The result is lazy and runs only when enumerated. Example: a marker at 10:00–10:05
        /// followed by one at 10:03 lasting 1 minute makes the second 10:05–10:06, and every
        /// yielded marker gets the given scoring key.
        /// </summary>
        public static IEnumerable<Marker> ToMarkers(this IEnumerable<DeviceEvent> deviceEvents, ScoringKey scoringKey)
        {
            // The start of next marker should never be before the previous marker
            var latestTime = DateTime.MinValue;
            foreach (var marker in deviceEvents
                    .Select(deviceEvent => deviceEvent.ToMarker())
                    .OrderBy(m => m.Period.From))
            {
                // The comparison is strict, so a marker starting exactly at the previous end is
                // rebuilt with the same start.
                var validMarker = marker.Period.From > latestTime
                        ? marker
                        : new Marker(new Period(latestTime, marker.Period.Duration), marker.Key, marker.Properties);
                validMarker.Properties.ScoringKey = scoringKey;

                yield return validMarker;

                latestTime = validMarker.Period.To;
            }
        }

        public static Periods GetPeriods(this IDeviceEvents events)
        {
            var markers = events.Find(Period.Any, Period.Relation.Overlaps, Expression.All);
            var periods = new Periods();
            var earliestRecordingStart = DateTime.MaxValue;
            var latestRecordingStop = DateTime.MinValue;
            var recordingStarts = new List<DateTime>();
            var recordingStops = new List<DateTime>();
            foreach (var marker in markers.ToMarkers())
            {
                var markerProperties = PropertyBag.FromMarkerProperties(marker.Properties);
                if (!IsValid(markerProperties))
                    continue;

                // Enum.Parse throws if the EventID text is not a DeviceEventType name or number.
                var eventId = (DeviceEventType) Enum.Parse(typeof(DeviceEventType), markerProperties["EventID"].ToString());

                var eventTime = marker.Period.From;
                if (eventId == DeviceEventType.RecordingStarted)
                {
                    recordingStarts.Add(eventTime);

                    if (earliestRecordingStart > eventTime)
                        earliestRecordingStart = eventTime;
                }

                if (eventId == DeviceEventType.RecordingStopped || eventId == DeviceEventType.BatteryStop)
                {
                    recordingStops.Add(eventTime);

                    if (latestRecordingStop < eventTime)
                        latestRecordingStop = eventTime;
                }

                if (eventId == DeviceEventType.StopAbruptly)
                {
                    var commentProperty = marker.Properties["Comment"];
                    if (commentProperty != null)
                    {
                        var comment = commentProperty.Value;
                        if (comment.HasContent() && comment.Length > 16)
                        {
                            // The comment ends with a compact ISO time stamp, sometimes followed by "."
                            var isoTimeString = comment.TrimEnd('.').Substring(comment.TrimEnd('.').Length - 16);
                            var isoTime = isoTimeString.CompactISOAsDateTime();
                            recordingStops.Add(isoTime);

                            if (latestRecordingStop < isoTime)
                                latestRecordingStop = isoTime;
                        }
                    }
                }
            }

            // With no start event, earliestRecordingStart stays at MaxValue, so this also returns
            // an empty set.
            if (earliestRecordingStart >= DeviceClock.Now)
                return periods;

            // i only moves forward, so each stop closes at most one period. Example: starts [1:00,
            // 5:00] and stops [0:30, 3:00] skip 0:30, give 1:00–3:00, and run 5:00 to
            // DeviceClock.Now.
            var i = 0;
            for (var start = 0; start < recordingStarts.Count; start++)
            {
                while (i < recordingStops.Count && recordingStops[i] < recordingStarts[start])
                    i++;

                if (recordingStops.Count > i)
                    periods.Add(new Period(recordingStarts[start], recordingStops[i++]));
                else
                {
                    periods.Add(new Period(recordingStarts[start], DeviceClock.Now));
                }
            }
            return periods;
        }

        /// <summary>
        /// An event is kept only when it has an EventID property.
        /// </summary>
        private static bool IsValid(PropertyBag properties)
        {
            return properties.ValueExists("EventID"); 
        }
    }
}
