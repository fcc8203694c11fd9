using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.ApplicationModel.Extensions
{
	public static class EventsExtensions
	{
		/// <summary>
		/// Returns true when the signal type belongs to any of the event type's single-click
		/// location groups. A null argument, a null group list or an empty group list gives false.
		/// </summary>
		public static bool IsSingleClickLocation(this IEventType eventType, SignalType signalType, ISignalTypeManager signalTypeManager)
		{
			if (eventType == null || signalType == null || signalTypeManager?.Groups == null)
				return false;

			var singleClickLocationGroups = eventType.SingleClickLocationGroups;
			if (singleClickLocationGroups == null || !singleClickLocationGroups.Any())
				return false;

			foreach (string group in singleClickLocationGroups)
			{
				// Group names that the manager cannot find are skipped rather than treated as
				// errors.
				var signalGroup = signalTypeManager.Groups.Find(group);
				if (signalGroup != null)
				{
					if (signalGroup.Contains(signalType))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true if the specified signal type is one of the possible scoring locations for the given 
		/// event type, false otherwise.
		/// </summary>
		public static bool CanScoreOn(this IEventType eventType, SignalType signalType, ISignalTypeManager signalTypeManager)
		{
			// An event type without a location group can never be scored on any signal. No null
			// checks are made here, unlike IsSingleClickLocation.
			if (!string.IsNullOrEmpty(eventType.LocationGroup))
			{
				var group = signalTypeManager.Groups.Find(eventType.LocationGroup);
				if (group != null)
				{
					return group.Contains(signalType);
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the short label if it is non-null and not empty
		/// Otherwise uses the label
		/// </summary>
		public static string ShortDisplayLabel(this IEventType eventType)
		{
			if (eventType == null)
				return null;
			// An empty short label counts as missing, so the full label is shown instead.
			if (!string.IsNullOrEmpty(eventType.Properties.ShortLabel))
			{
				return eventType.Properties.ShortLabel;
			}
			return eventType.Properties.Label;
		}
	}
}
