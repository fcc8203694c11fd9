/*
 * An event type built once from its settings and its event class. The constructor reads the name,
 * location groups and draw state, and wraps the settings in an EventTemplate for the display
 * properties. It also copies the class's scoring and period flags into fields, so later changes to
 * the class are not seen here. Type parses the name into a MarkerType on each access.
 */
#region

using System;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Constants;
using Lorvitor.SystemUtilities.Extensions;

#endregion

namespace Lorvitor.DataManagementFW.EventTypes
{
	public class EventType : IEventType
	{
		private string _name;
		private bool _neverDrawDisabled;
		private IEventTemplate _properties;
		private string _locationGroup;
		private string[] _singleClickLocationGroups;
		private IEventClass _eventClass;
		private bool _isScoring;
		private bool _isPeriod;
		private bool _isPeriodEvent;

		/// <summary>
		/// eventClass may be null, in which case all four class-derived flags stay false.
		/// </summary>
		public EventType(SettingsProperties properties, IEventClass eventClass)
		{
			SetEventClass(eventClass);

			SetProperties(new EventTemplate(properties));
			
			if(eventClass != null)
			{
				SetIsScoring(eventClass.IsScoring);
				SetIsPeriod(eventClass.IsPeriod);
				// Case-insensitive matches on reserved class names mark period-start types and
				// highlight types.
				SetIsPeriodEvent(string.Equals(eventClass.Name, ReservedStringDictionary.PeriodStartKey, StringComparison.OrdinalIgnoreCase));
				SetNeverDrawDisabled(string.Equals(eventClass.Name, ReservedStringDictionary.ColorHighlightKey, StringComparison.OrdinalIgnoreCase));
			}

			// Names are interned, so types with the same name share one string instance.
			SetName(string.Intern(properties.GetStringValue(EventTypeSettings.Name, string.Empty)));
			SetLocationGroup(string.Intern(properties.GetStringValue(EventTypeSettings.LocationGroup, string.Empty)));
			
			// Defaults to an empty array, so a missing setting gives an empty array and not null.
			_singleClickLocationGroups = System.Array.Empty<string>();
			var singleClickGroups = string.Intern(properties.GetStringValue(EventTypeSettings.SingleClickLocationGroups, string.Empty));
			if(!string.IsNullOrEmpty(singleClickGroups))
			{
				// Splits on semicolons, e.g. "A;B" becomes two entries.
				_singleClickLocationGroups = singleClickGroups.SemiColonSplit();
			}
			// A NeverDraw type gets an empty location group, whatever value was stored.
			if(string.Intern(properties.GetStringValue(EventTypeSettings.DrawState, DrawStates.Draw)) == DrawStates.NeverDraw)
			{
				SetLocationGroup(string.Empty);
			}
		}

		public override string ToString()
		{
			return Name;
		}

		#region Implementation of IEventType

		public string Name => _name;

		private void SetName(string value)
		{
			_name = value;
		}

		/// <summary>
		/// Parsed again on every call.
		/// </summary>
		public MarkerType Type => MarkerType.Parse(Name);

		public bool NeverDrawDisabled => _neverDrawDisabled;

		private void SetNeverDrawDisabled(bool neverDrawDesabled)
		{
			_neverDrawDisabled = neverDrawDesabled;
		}

		public IEventTemplate Properties => _properties;

		private void SetProperties(IEventTemplate properties)
		{
			_properties = properties;
		}

		public string LocationGroup => _locationGroup;

		private void SetLocationGroup(string locationGroup)
		{
			_locationGroup = locationGroup;
		}

		/// <summary>
		/// The only settable public property. SaveEventTypes writes it back joined with semicolons.
		/// </summary>
		public string[] SingleClickLocationGroups
		{
			get
			{
				return _singleClickLocationGroups;
			}
			set
			{
				_singleClickLocationGroups = value;
			}
		}

		public IEventClass Class => _eventClass;

		private void SetEventClass(IEventClass eventClass)
		{
			_eventClass = eventClass;
		}

		public bool IsScoring => _isScoring;

		private void SetIsScoring(bool isScoring)
		{
			_isScoring = isScoring;
		}

		public bool IsPeriod => _isPeriod;

		private void SetIsPeriod(bool isPeriod)
		{
			_isPeriod = isPeriod;
		}

		public bool IsPeriodEvent => _isPeriodEvent;

		private void SetIsPeriodEvent(bool isPeriodEvent)
		{
			_isPeriodEvent = isPeriodEvent;
		}

		#endregion
	}
}
