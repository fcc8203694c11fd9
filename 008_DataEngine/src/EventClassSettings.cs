/*
 * Wraps one settings entry as an IEventClass. Name and the two flags are read from the settings on
 * each access, while the label is copied once at construction and can be replaced in memory.
 */
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using BraneRix.DataEngine;

internal sealed class EventClassSettings : IEventClass
{
	// Fields
	private SettingsProperties settings;
	private string label;

	// Methods
	internal EventClassSettings()
	{
		this.settings = new SettingsProperties(StringTable.GetString(-1347867255), Constants.Settings.UserName);
	}

	internal EventClassSettings(SettingsProperties settings)
	{
		this.settings = settings;
		// A missing label gives an empty string.
		this.label = this.settings.GetStringValueOrDefault(StringTable.GetString(-1347876770), string.Empty);
	}

	// Properties
	public string Name { get { return this.settings.GetStringValue(StringTable.GetString(-1347876482), string.Empty); } }

	public string Label
	{
		get
		{
			return this.label;
		}
	}

	public bool IsScoring
	{
		get
		{
			return this.settings.GetBoolValue(StringTable.GetString(-1347867014), false);
		}
	}

	public bool IsPeriod
	{
		get
		{
			return this.settings.GetBoolValue(StringTable.GetString(-1347867030), false);
		}
	}
	/// <summary>
	/// Changes only the cached label; the value stored in the settings stays as it was.
	/// </summary>
	public void SetLabel(string label)
	{
		this.label = label;
	}
}
