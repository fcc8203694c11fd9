/*
 * Carries detector settings as three name-keyed dictionaries for boolean, numeric and string
 * values, plus a list of input source descriptions. Add puts a value into the dictionary matching
 * its type. LoadIfExists reads a value back with a fallback, parsing a string entry into bool or
 * double when no typed entry exists. Copy and AllKeyValuePairs give a detached copy and a
 * flattened view.
 */
using System.Collections.Generic;
using Lorvitor.SystemUtilities;

namespace Lorvitor.ComponentModel
{
	public class DetectorSettingsDescription
	{
		public DetectorSettingsDescription()
		{
			DetectorBooleanSettings = new Dictionary<string, bool>();
			DetectorNumericalSettings = new Dictionary<string, double>();
			DetectorStringSettings = new Dictionary<string, string>();

			InputSourceSettings = new List<InputSourceDescription>();
		}

		/// <summary>
		/// Keeps the given dictionaries and list themselves, so later changes through either side
		/// are shared.
		/// </summary>
		public DetectorSettingsDescription(Dictionary<string, bool> detectorBooleanSettings,
			Dictionary<string, double> detectorNumericalSettings, Dictionary<string, string> detectorStringSettings,
			List<InputSourceDescription> inputSourceSettings)
		{
			DetectorBooleanSettings = detectorBooleanSettings;
			DetectorNumericalSettings = detectorNumericalSettings;
			DetectorStringSettings = detectorStringSettings;
			InputSourceSettings = inputSourceSettings;
		}

		public List<InputSourceDescription> InputSourceSettings { get; set; }

		/// <summary>
		/// Each Add overload throws when the name already exists in its dictionary.
		/// </summary>
		public void Add(string name, bool value)
		{
			DetectorBooleanSettings.Add(name, value);
		}

		public void Add(string name, double value)
		{
			DetectorNumericalSettings.Add(name, value);
		}
		
		public void Add(string name, string value)
		{
			DetectorStringSettings.Add(name, value);
		}

		public void Add(InputSourceDescription inputSource)
		{
			InputSourceSettings.Add(inputSource);
		}

		public bool LoadIfExists(string name, bool defaultValue)
		{
			// The typed dictionary wins over the string one, and text other than true or false
			// makes bool.Parse throw. Example: only a string "True" under the name gives true.
			if (DetectorBooleanSettings.ContainsKey(name))
				return DetectorBooleanSettings[name];
			if (DetectorStringSettings.ContainsKey(name))
				return bool.Parse(DetectorStringSettings[name]);
			return defaultValue;
		}

		public double LoadIfExists(string name, double defaultValue)
		{
			if (DetectorNumericalSettings.ContainsKey(name))
				return DetectorNumericalSettings[name];
			if (DetectorStringSettings.ContainsKey(name))
				return DoubleUtils.DoubleStringToValue(DetectorStringSettings[name]);
			return defaultValue;
		}

		public string LoadIfExists(string name, string defaultValue)
		{
			return DetectorStringSettings.ContainsKey(name) ?
				DetectorStringSettings[name] :
				defaultValue;
		}

		public Dictionary<string, bool> DetectorBooleanSettings;
		public Dictionary<string, double> DetectorNumericalSettings;
		public Dictionary<string, string> DetectorStringSettings;

		public DetectorSettingsDescription Copy()
		{
			// The dictionaries and list are new, but the InputSourceDescription objects inside are
			// shared with this instance.
			return new DetectorSettingsDescription
			{
				DetectorBooleanSettings = new Dictionary<string, bool>(DetectorBooleanSettings),
				DetectorNumericalSettings = new Dictionary<string, double>(DetectorNumericalSettings),
				DetectorStringSettings = new Dictionary<string, string>(DetectorStringSettings),
				InputSourceSettings = new List<InputSourceDescription>(InputSourceSettings)
			};
		}

		public Dictionary<string, object> AllKeyValuePairs()
		{
			// Names share one result dictionary, so a name present in two of the three source
			// dictionaries makes Add throw.
			Dictionary<string, object> result = new Dictionary<string, object>();

			foreach (var kvp in DetectorBooleanSettings)
			{
				result.Add(kvp.Key, kvp.Value);
			};

			foreach (var kvp in DetectorNumericalSettings)
			{
				result.Add(kvp.Key, kvp.Value);
			};

			foreach (var kvp in DetectorStringSettings)
			{
				result.Add(kvp.Key, kvp.Value);
			};
			return result;
		}

	}
}
