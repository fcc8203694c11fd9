/*
 * Answers, for an event type and a signal type, whether the event is a single-click location or
 * can be scored on, and which label to show. Group-based answers look a group name up in the
 * signal type manager and test whether the signal type is in it. When no single-click group is
 * set, an application setting naming a default event is used instead.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public static class EventsExtensions
    {
        public static bool IsSingleClickLocation(this IEventType eventType, SignalType signalType, ISignalTypeManager signalTypeManager, IApplication application)
        {
            string singleClickGroupName = string.Empty;

            singleClickGroupName  = eventType.SingleClickLocationGroup;

            if (String.IsNullOrEmpty(singleClickGroupName))
            {
                // Key is "DefaultSingleClick" plus the signal type's text; a missing setting gives
                // "", which matches no event.
                string defaultSingleClickLocation = application.Settings.GetStringValue($"DefaultSingleClick{signalType.ToString()}", "");

                if (defaultSingleClickLocation.Length > 0)
                {
                    if (eventType.Name == defaultSingleClickLocation)
                    {
                        return true;
                    }
                }

                return false;
            }
            else
            {
                // An unknown group name gives null and falls through to false.
                ISignalGroup group = signalTypeManager.Groups.Find(singleClickGroupName);
                if (group != null)
                {
                    return group.Contains(signalType);
                }
            }
            return false;
        }

        public static bool CanScoreOn(this IEventType eventType, SignalType signalType, ISignalTypeManager signalTypeManager)
        {
            // Without a location group the event can't be scored on any signal type.
            if (!(String.IsNullOrEmpty(eventType.LocationGroup)))
            {
                ISignalGroup group = signalTypeManager.Groups.Find(eventType.LocationGroup);
                if (group != null)
                {
                    return group.Contains(signalType);
                }
            }
            return false;
        }

        public static string ShortDisplayLabel(this IEventType eventType)
        {
            if (eventType == null)
            {
                return null;
            }

            // An empty short label counts as absent, so Label is used.
            if (!(String.IsNullOrEmpty(eventType.Properties.ShortLabel)))
            {
                return eventType.Properties.ShortLabel;
            }

            return eventType.Properties.Label;
        }
    }
}
