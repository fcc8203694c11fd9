/*
 * Extension methods that decide whether an event type may be scored or single-clicked on a signal
 * type, by testing that signal type against a named signal group, plus a helper that picks a short
 * display label.
 */
using System;
using System.Linq;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    public static class EventsExtensions
    {
        /// <summary>
        /// With no single-click group named, this falls back to an application setting keyed by
        /// DefaultSingleClick plus the signal type text and compares the event name exactly; an
        /// empty setting gives false. With a group named, membership decides, and an unknown group
        /// gives false.
        /// </summary>
        public static bool IsSingleClickLocation(this IEventType eventType, SignalType signalType, ISignalTypeManager signalTypeManager, IApplication application)
        {
            string group = string.Empty;
            group = eventType.SingleClickLocationGroup;


            if (string.IsNullOrEmpty(group))
            {
                string defaultEvent = application.Settings.GetStringValue("DefaultSingleClick" + signalType.ToString(), "");
                if (defaultEvent.Length > 0 && eventType.Name == defaultEvent)
                {
                    return true;
                }
            }
            else
            {
                ISignalGroup signalGroup = signalTypeManager.Groups.Find(group);
                if (signalGroup != null)
                {
                    return signalGroup.Contains(signalType);
                }
            }

            return false;
        }

        /// <summary>
        /// Only a LocationGroup that is named and found can allow scoring; no group or an unknown
        /// group gives false.
        /// </summary>
        public static bool CanScoreOn(this IEventType eventType, SignalType signalType, ISignalTypeManager signalTypeManager)
        {

            if (string.IsNullOrEmpty(eventType.LocationGroup) == false)
            {
                ISignalGroup signalGroup = signalTypeManager.Groups.Find(eventType.LocationGroup);
                if (signalGroup != null)
                {
                    return signalGroup.Contains(signalType);
                }
            }


            return false;
        }

        /// <summary>
        /// Returns null for a null event type, and otherwise ShortLabel unless it is null or empty,
        /// in which case Label.
        /// </summary>
        public static string ShortDisplayLabel(this IEventType eventType)
        {
            if (eventType == null)
                return null;

            return string.IsNullOrEmpty(eventType.Properties.ShortLabel) ? eventType.Properties.Label : 
                                                                                  eventType.Properties.ShortLabel;
        }
    }
}
