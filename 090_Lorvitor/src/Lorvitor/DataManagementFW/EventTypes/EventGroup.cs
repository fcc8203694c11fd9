/*
 * A named group of event types backed by settings. The members are stored as a semicolon-separated
 * string of type names. That string is resolved against the event type cache each time Types is
 * read, and Contains and HasScoringEvents both go through Types.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Constants;

namespace Lorvitor.DataManagementFW.EventTypes
{
	public class EventGroup : IEventGroup
	{
		private readonly SettingsProperties _properties;
		private string _label;
		private readonly IEventTypes _eventTypeCache;

		public EventGroup(SettingsProperties properties, IEventTypes types)
		{
			_properties = properties;
			_eventTypeCache = types;
			Label = _properties.GetStringValueOrDefault(EventGroupSettings.Label, string.Empty);
		}

		#region Properties

		#region Implementation of IEventGroup (Name, Label, Description, Types)
		public string Name => _properties.GetStringValue(EventGroupSettings.Name, string.Empty);

		public string Label
		{
			get
			{
				return _label;
			}
			set
			{
				_label = value;
			}
		}

		public string Description => _properties.GetStringValue(EventGroupSettings.Description, string.Empty);

		/// <summary>
		/// Rebuilt on each access. For example, "A;;B" splits into two names, and each is parsed as
		/// a MarkerType and looked up in the cache. An empty setting yields an empty array.
		/// </summary>
		public IEventType[] Types
		{
			get
			{
				var eventTypes = new List<IEventType>();

				var typeNames = _properties.GetStringValue(EventGroupSettings.EventTypes, string.Empty);
				if(!string.IsNullOrEmpty(typeNames))
				{
					var types = typeNames.Split(new[] {Delimeters.SemiColon}, StringSplitOptions.RemoveEmptyEntries);
					foreach(var type in types)
					{
						eventTypes.Add(_eventTypeCache[MarkerType.Parse(type)]);
					}
				}
				return eventTypes.ToArray();
			}
		}
		#endregion
		#endregion
		
		#region Methods

		public override string ToString()
		{
			// Unlike EventClass, this returns the label rather than the name.
			return Label;
		}

		public bool Contains(MarkerType markerType)
		{
			foreach(var type in Types)
			{
				if(type.Type.IsTheSameTypeAs(markerType))
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Implementation of IEventGroup

		public bool HasScoringEvents
		{
			get
			{
				foreach(var type in Types)
				{
					// Types with no class are skipped.
					if(type.Class != null && type.Class.IsScoring)
					{
						return true;
					}
				}
				return false;
			}
		}

		#endregion
	}
}
