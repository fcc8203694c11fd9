/*
 * Keeps a sorted list of signal types that is unique by full type string, ignoring case, plus a
 * collection of signal groups, and saves them to and loads them from settings data. Each add
 * through AddType goes via _AddType, which returns the already stored type on a match and
 * otherwise inserts and re-sorts. Load clears both collections and rebuilds them from the settings
 * names plus records in local data. Groups store their member types as one semicolon-joined
 * string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.SignalTyping
{
	public class SignalTypeManager : ISignalTypeManager
	{
		private readonly List<SignalType> m_signalTypes = new List<SignalType>();
		private readonly ISignalGroups m_signalGroups = new SignalGroupCollection();
		private readonly ILogger m_logger;

		public SignalTypeManager(ILogger logger)
		{
			m_logger = logger;
		}

		/// <summary>
		/// Returns a copy, so callers cannot change the internal list through it.
		/// </summary>
		public SignalType[] Types { get { return m_signalTypes.ToArray(); } }

		public ISignalGroups Groups 
		{
			get
			{
				return m_signalGroups;
			}
		}

		public string[] MainTypes
		{
			get
			{
				var list = new List<string>();
				// Gives distinct main types in list order; duplicates here are found with
				// case-sensitive Contains, unlike the case-insensitive lookups below.
				foreach (var type in m_signalTypes)
					if (!list.Contains(type.MainType))
						list.Add(type.MainType);
				return list.ToArray();
			}
		}

		public SignalType CreateType(string fullType)
		{
			return SignalType.Parse(fullType);
		}

		public SignalType CreateType(string mainType, string subType, string reference)
		{
			return SignalType.Parse(mainType,subType,reference);
		}

		/// <summary>
		/// Adds SignalType.Empty, or returns the stored type that already has the same full type
		/// string.
		/// </summary>
		public SignalType AddType()
		{
			return _AddType(SignalType.Empty);
		}

		public SignalType AddType(string fullType)
		{
			return _AddType(SignalType.Parse(fullType));
		}

		public SignalType AddType(string mainType, string subType, string refrence)
		{
			return _AddType(SignalType.Parse(mainType, subType, refrence));
		}

		public void AddType(SignalType type)
		{
			_AddType(type);
		}

		public bool RemoveType(string fullType)
		{
			// If no type matches, null is passed to Remove, which then returns false.
			SignalType type = FindType(fullType);

			return m_signalTypes.Remove(type);
		}


		public bool RemoveType(SignalType type)
		{
			return m_signalTypes.Remove(type);
		}

		public void RemoveType(int index)
		{
			// Throws ArgumentOutOfRangeException for an index outside the list.
			m_signalTypes.RemoveAt(index);
		}

		public SignalType FindType(string fullType)
		{
			return m_signalTypes.Find(delegate(SignalType type)
			{
				// Compares using the current culture and ignoring case, so "A" and "a" name the
				// same type; returns null when nothing matches.
				return ( string.Compare(fullType, type.FullType, StringComparison.CurrentCultureIgnoreCase) == 0);
			});
		}

		public SignalType[] FindFromMainType(string maintype)
		{
			List<SignalType> types = new List<SignalType>();
			foreach (SignalType type in this.m_signalTypes)
			{
				if (string.Compare(maintype, type.MainType, StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					types.Add(type);
				}
			}
			return types.ToArray();
		}

		public event EventHandler SaveComplete;

		public void Clear()
		{
			// Groups are cleared too, even though they hold their own type lists.
			m_signalTypes.Clear();
			m_signalGroups.Clear();
		}

		public string[] FindSubTypes(string mainType)
		{
			SignalType[] types = FindFromMainType(mainType);

			return Array.ConvertAll(types, delegate(SignalType input)
			{
				return input.SubType;
			});
		}

		// util method
		private SignalType _AddType(SignalType type)
		{
			// Duplicates are detected by FullType; when one exists the caller gets back the stored
			// instance, not the argument.
			SignalType foundType = FindType(type.FullType);

			if (foundType == null)
			{		// it doesn't exist, so add it 

				m_signalTypes.Add(type);
				// Sorting after each insert keeps the list ordered by SignalType.CompareTo; Load
				// sorts once itself because it adds directly.
				m_signalTypes.Sort(delegate(SignalType type1, SignalType type2)
				{
					return (type1.CompareTo(type2));
				});
				foundType = type;

			}

			return foundType;
		}



		/// <summary>
		/// Loads a signal type from xml and adds it
		/// </summary>
		private void LoadSignalTypes(XmlDocument xml)
		{
			// Starts from SignalType.Empty and fills it from the document's root element before
			// adding it with the usual deduplication.
			SignalType signalType = SignalType.Empty;
			((IPersistsXML)signalType).Load(xml.DocumentElement);

			_AddType(signalType);     // add this type
			
		}

		private void LoadSignalGroups(XmlDocument xml)
		{
			// The group is built with this manager and added without checking for an existing
			// group of the same name.
			ISignalGroup signalGroup = new SignalGroup(this);
			((IPersistsXML)signalGroup).Load(xml.DocumentElement);

			m_signalGroups.Add(signalGroup);		// add this group to the list
		}

		#region ISignalTypeManager Members


		public void Save(IData localData, IData globalData)
		{
			// local data contains custom key-value pairs for deployment; they are added to the default group to be shown in the UI
			if (localData == null)
				return;

			// Existing SignalType and SignalGroup records in local data are deleted before
			// settings are written; with null local data nothing is saved and SaveComplete is not
			// raised.
			localData.DeleteAll<SignalType>();
			localData.DeleteAll<SignalGroup>();

			// global data contains customized content, loaded from xml through a context
			var signalTypes = SettingsProperties.Load(localData, globalData, "SignalTypes", Constants.Settings.UserName);
			foreach (var type in m_signalTypes)
			{
				// Each type is written under its full type string, and Load later parses each name
				// from GetNames back into a type.
				signalTypes.Name = type.FullType;
				signalTypes.SetValue("Name", type.FullType);
			}
			signalTypes.Save(localData, globalData);

			var signalGroups = SettingsProperties.Load(localData, globalData, "SignalGroups", Constants.Settings.UserName);
			foreach (ISignalGroup group in m_signalGroups)
			{
				signalGroups.Name = group.Name;
				signalGroups.SetValue("Name", group.Name);
				signalGroups.SetValue("Label", group.Label);
				// Member types are joined by BundleSignalTypes and split again by
				// UnBundleSignalTypes on load.
				signalGroups.SetValue("Signals", BundleSignalTypes((IEnumerable<SignalType>)group));
			}

			signalGroups.Save(localData, globalData);

			// change event
			if (SaveComplete != null)
				SaveComplete(this, EventArgs.Empty);
		}

		/// <summary>
		/// Existing types and groups are cleared only when local data is given. On failure the
		/// previous types and groups are restored and the error is rethrown.
		/// </summary>
		public void Load(IData localData, IData globalData)
		{
			if (localData != null)
			{
				// Snapshots taken before clearing let the catch block put back the earlier state.
				var oldTypes = new List<SignalType>(m_signalTypes);
				var oldGroups = new List<ISignalGroup>();
				foreach (ISignalGroup oldGroup in m_signalGroups)
					oldGroups.Add(oldGroup);

				m_signalGroups.Clear();
				m_signalTypes.Clear();

				try
				{
					var signalTypes = SettingsProperties.Load(localData, globalData, "SignalTypes", Constants.Settings.UserName);
					var names = signalTypes.GetNames();
					foreach (var name in names)
					{
						m_signalTypes.Add(SignalType.Parse(name));
					}
					// A single sort after the bulk add, since these adds bypass _AddType.
					m_signalTypes.Sort(delegate(SignalType type1, SignalType type2)
					{
						return (type1.CompareTo(type2));
					});

					var signalGroups = SettingsProperties.Load(localData, globalData, "SignalGroups", Constants.Settings.UserName);
					names = signalGroups.GetNames();
					foreach (var name in names)
					{
						signalGroups.Name = name;

						var signalGroup = new SignalGroup();
						signalGroup.Name = signalGroups.GetStringValue("Name", name);
						signalGroup.Label = signalGroups.GetStringValue("Label", name);

						// When the stored label is a default value, a resource string keyed by the
						// group name replaces it, but only if one exists.
						if (signalGroups.IsDefaultValue("Label"))
						{// localized..
							var localized = ResourceStrings2.GetResourceManager().GetString(signalGroup.Name);
							if (!string.IsNullOrEmpty(localized))
								signalGroup.Label = localized;
						}

						// An empty Signals value splits into one empty item, which is still parsed
						// and added to the group.
						UnBundleSignalTypes(signalGroup, signalGroups.GetStringValue("Signals", string.Empty));

						m_signalGroups.Add(signalGroup);
					}

					// this adds custom signal types/channel names for deployment..
					var sigtypes = localData.All<SignalType>().ConvertTo<SignalType>();
					// Goes through AddType, so a type already loaded from settings is not added a
					// second time.
					foreach (var signalType in sigtypes)
						AddType(signalType);

					var groups = localData.All<SignalGroup>().ConvertTo<SignalGroup>();
					// Groups from local data are added without any name check.
					foreach (var group in groups)
						Groups.Add(group);
				}
				catch
				{
					// Both collections are emptied first so partly loaded items do not mix with
					// the restored ones.
					m_signalGroups.Clear();
					m_signalTypes.Clear();
					m_signalTypes.AddRange(oldTypes);
					foreach (var oldGroup in oldGroups)
						m_signalGroups.Add(oldGroup);
					throw;
				}
			}
		}

		private void UnBundleSignalTypes(SignalGroup group, string data)
		{
			// Splitting on ';' reverses BundleSignalTypes: "A;B" gives two types, A and B.
			var items = data.Split(';');
			foreach (string name in items)
			{
				group.AddType(SignalType.Parse(name));
			}
		}

		private string BundleSignalTypes(IEnumerable<SignalType> types)
		{
			var sb = new StringBuilder();
			foreach (SignalType type in types)
			{
				sb.Append(type.ToString());
				sb.Append(';');
			}
			// A separator follows each item and the trailing one is trimmed: types A and B give
			// "A;B", and no types give an empty string. Items use ToString, while the type list
			// itself is saved by FullType.
			return sb.ToString().TrimEnd(';');
		}

		#endregion
	}
}
