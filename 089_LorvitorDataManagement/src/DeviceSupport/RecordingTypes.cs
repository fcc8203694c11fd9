using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;

namespace Lorvitor.DataManagement.DeviceSupport
{
	/// <summary>
	/// The recording types DeviceManager hands out. Written from DeviceManager's calls and
	/// IRecordingTypes: Load reads the shared database's types (marked Global) and then the user's own,
	/// a user type of the same Id as a shared one being hidden by it.
	/// </summary>
	public class RecordingTypes : IRecordingTypes
	{
		private readonly List<RecordingType> _types = new List<RecordingType>();

		public RecordingType CreateNew(bool add)
		{
			var type = new RecordingType { Id = Guid.NewGuid() };
			if (add) Add(type);
			return type;
		}

		public void Add(RecordingType type)
		{
			if (type == null || _types.Any(t => t.Id == type.Id)) return;
			_types.Add(type);
		}

		public bool Remove(RecordingType type)
		{
			return type != null && _types.Remove(type);
		}

		public void Clear()
		{
			_types.Clear();
		}

		public RecordingType[] Items { get { return _types.ToArray(); } }

		/// <summary>Not thread safe; a null database gives no types.</summary>
		public void Load(IData localData, IData globalData)
		{
			Clear();
			foreach (var type in RecordingTypeLocalSettingsProvider.GetRecordingTypesFromExternal(globalData))
			{
				type.Global = true;
				Add(type);
			}
			foreach (var type in RecordingTypeLocalSettingsProvider.GetRecordingTypesFromExternal(localData))
				Add(type);
		}
	}
}
