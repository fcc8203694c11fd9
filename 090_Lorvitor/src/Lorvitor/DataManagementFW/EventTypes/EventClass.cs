/*
 * An event class whose name and scoring and period flags are read from its settings on every
 * access. The label is copied into a field once, so it can be replaced later, as EventManager does
 * with resource strings.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Constants;

namespace Lorvitor.DataManagementFW.EventTypes
{
	public class EventClass : IEventClass
	{
		private readonly SettingsProperties _properties;
		private string _label;

		#region Constructors
		public EventClass()
		{
			// With this constructor no label is read, so the label stays null.
			_properties = new SettingsProperties(SettingsNames.EventClass, Settings.UserName);
		}

		internal EventClass(SettingsProperties properties)
		{
			_properties = properties;
			Label = _properties.GetStringValueOrDefault(EventClassSettings.Label, string.Empty);
		} 
		#endregion

		#region Properties

		#region Implementation of IEventClass (Name, Label)
		public string Name => _properties.GetStringValue(EventClassSettings.Name, string.Empty);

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
		#endregion

		public bool IsScoring => _properties.GetBoolValue(EventClassSettings.IsScoring, false);

		public bool IsPeriod => _properties.GetBoolValue(EventClassSettings.IsPeriod, false);
		#endregion
		
		public override string ToString()
		{
			return Name;
		}
	}
}
