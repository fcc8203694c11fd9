using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;

namespace Lorvitor.DataManagement.DeviceSupport
{
	/// <summary>
	/// The sensor catalogue DeviceManager hands out, over the sensor settings provider of SettingsProviderFactory,
	/// written from DeviceManager's calls and ISensors. Names are unique; global sensors cannot be removed and are never written;
	/// Save writes the user's own sensors and deletes the ones removed since the last Load.
	/// </summary>
	public class Sensors : ISensors
	{
		private readonly ISensorSettingsProvider _provider;
		private readonly List<ISensor> _sensors = new List<ISensor>();
		private readonly List<ISensor> _removed = new List<ISensor>();

		public Sensors(ISensorSettingsProvider provider)
		{
			_provider = provider;
		}

		/// <summary>With add set, the new sensor is appended without the duplicate-name check of Add.</summary>
		public ISensor CreateNew(bool add)
		{
			ISensor sensor = new Sensor();
			if (add) _sensors.Add(sensor);
			return sensor;
		}

		/// <summary>A sensor whose name is already present is ignored.</summary>
		public void Add(ISensor sensor)
		{
			if (sensor == null || Find(sensor.Name) != null) return;
			_sensors.Add(sensor);
			_removed.Remove(sensor);
		}

		public bool Remove(ISensor sensor)
		{
			if (sensor == null || sensor.IsGlobal || !_sensors.Remove(sensor)) return false;
			_removed.Add(sensor);
			return true;
		}

		public void Clear()
		{
			_sensors.Clear();
			_removed.Clear();
		}

		public ISensor[] Items { get { return _sensors.ToArray(); } }

		/// <summary>Each category once, in the order first met.</summary>
		public string[] Categories { get { return _sensors.Select(s => s.Category).Distinct().ToArray(); } }

		public ISensor Find(string name)
		{
			return 
				string.IsNullOrEmpty(name) ? null : _sensors.Find(s => s.Name == name);
		}

		/// <summary>Matches the sensor's main and sub type.</summary>
		public ISensor Find(SignalType type)
		{
			return 
				type == null ? null : _sensors.Find(s => s.MainType == type.MainType && s.SubType == type.SubType);
		}

		public ISensor[] FindForType(string mainType)
		{
			return 
				mainType == null ? new ISensor[0] : _sensors.Where(s => s.MainType == mainType).ToArray();
		}

		public ISensor[] FindForCategory(string category)
		{
			return 
				category == null ? new ISensor[0] : _sensors.Where(s => s.Category == category).ToArray();
		}

		public void Save()
		{
			_provider.Save(_sensors.Where(s => !s.IsGlobal).ToList(), _removed.ToList());
			_removed.Clear();
		}

		public void Load()
		{
			Clear();
			_sensors.AddRange(_provider.Load());
		}
	}
}
