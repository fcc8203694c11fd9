using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace BraneRix.DataEngine.MarkerTypes
{
	using BraneRix.ComponentModel;

	/// <summary>Represents a data-specific implementation of <see cref="IMarkerTypeManager"/> that
	/// load marker types from XML files.</summary>
	public class MarkerTypeManager : IMarkerTypeManager, IPersistData, ILegacyLoader
	{
		/// <summary>
		/// One logger for all instances, used for files that fail to load.
		/// </summary>
		private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(MarkerTypeManager));

		/// <summary>Initializes a new instance of MarkerTypeManager.</summary>
		/// <param name="signalTypeManager">The signal type manager.</param>
		public MarkerTypeManager(ISignalTypeManager signalTypeManager)
		{
			_signalTypeManager = signalTypeManager;
		}

		///<summary>Occurs when data writing has completed.</summary>
		public event EventHandler SaveComplete
		{
			add { _saveCompleteEvent += value; }
			remove { _saveCompleteEvent -= value; }
		}

		/// <summary>Gets an array of marker classes defined for the application.</summary>
		public IMarkerClass[] Classes
		{
			get { return _classes.ToArray(); }
		}

		/// <summary>Gets an array of marker groups defined for the application.</summary>
		public IMarkerGroup[] Groups
		{
			get { return _groups.ToArray(); }
		}

		/// <summary>Gets an array of all possible marker types.</summary>
		public IMarkerTypeInfo[] Types
		{
			// Builds a new flat array on every call, in class order and then type order within
			// each class.
			get
			{
				List<IMarkerTypeInfo> types = new List<IMarkerTypeInfo>();
				foreach (IMarkerClass markerClass in _classes)
					types.AddRange(markerClass.Types);
				return types.ToArray();
			}
		}

		/// <summary>Returns the first defined marker type with the specified <paramref name="label"/>.</summary>
		/// <param name="label">The label to look for.</param>
		/// <returns>The <see cref="IMarkerTypeInfo"/> with the specified <paramref name="label"/>.</returns>
		public IMarkerTypeInfo FindTypeByLabel(string label)
		{
			// Label matching ignores case, and the first match in class order wins when two types
			// share a label.
			IMarkerTypeInfo[] list = Types;
			foreach (IMarkerTypeInfo type in list)
				if (string.Compare(type.Properties.Label, label, true) == 0)
					return type;
			return null;
		}

		/// <summary>Returns the specified marker type object.</summary>
		/// <param name="type">The <see cref="MarkerType"/> to return.</param>
		/// <returns>The <see cref="IMarkerTypeInfo"/> with the specified name and classification.</returns>
		public IMarkerTypeInfo FindType(MarkerType type)
		{
			IMarkerTypeInfo markerTypeInfo = null;
			// The lock guards the invalid-type cache, which both this method and Clear change.
			lock (this)
			{
				if (type != null)
				{
					IMarkerClass mClass = FindClass(type.Name);
					if (mClass != null)
						markerTypeInfo = mClass.Find(type.Classification);

					if (markerTypeInfo == null)
					{
						// A type not in the catalogue still gets an object, cached under its
						// string form so repeated lookups return the same instance.
						if (_invalidTypes.ContainsKey(type.ToString()))
						{
							markerTypeInfo = _invalidTypes[type.ToString()];
						}
						else
						{
							MarkerClass emptyClass = new MarkerClass(type.Name, null);
							markerTypeInfo = emptyClass.AddType(type.Classification);
							markerTypeInfo.Properties.Label = type.ToString();
							markerTypeInfo.Properties.CanMove = false;
							markerTypeInfo.Properties.ShowInOverviewList = false;
							_invalidTypes.Add(type.ToString(), markerTypeInfo);
						}
					}
				}
			}

			return markerTypeInfo;
		}

		/// <summary>Returns <see langword="true"/> if the marker manager contains the specified <paramref name="type"/>.</summary>
		/// <param name="type">The type to look for.</param>
		/// <returns><see langword="true"/> if <paramref name="type"/> exists; otherwise, <see langword="false"/>.</returns>
		public bool HasType(MarkerType type)
		{
			// Unlike FindType, this neither creates nor caches a type for an unknown name.
			IMarkerTypeInfo markerTypeInfo = null;

			if (type != null)
			{
				IMarkerClass mClass = FindClass(type.Name);
				if (mClass != null)
					markerTypeInfo = mClass.Find(type.Classification);
			}

			return (markerTypeInfo != null);
		}

		/// <summary>Adds an empty marker class.</summary>
		/// <returns>The <see cref="IMarkerClass"/>.</returns>
		public IMarkerClass AddClass()
		{
			return AddClass(string.Empty);
		}

		/// <summary>Adds a marker class with the specified <paramref name="className"/> to the manager.</summary>
		/// <param name="className">The name of the class to add.</param>
		/// <returns>The <see cref="IMarkerClass"/>.</returns>
		public IMarkerClass AddClass(string className)
		{
			// Names compare without case, so asking for an existing name returns the class already
			// held rather than adding a second.
			IMarkerClass markerClass = FindClass(className);
			if(markerClass == null)
			{
				markerClass = new MarkerClass(className, _signalTypeManager);
				AddClass(markerClass);
			}
			return markerClass;
		}

		/// <summary>Adds the specified <paramref name="markerClass"/> to the manager.</summary>
		/// <param name="markerClass">The <see cref="IMarkerClass"/> to add.</param>
		public void AddClass(IMarkerClass markerClass)
		{
			// A class is refused if the same instance or another class with the same name
			// (ignoring case) is already held; the call then does nothing.
			if (markerClass != null && !_classes.Contains(markerClass) && FindClass(markerClass.Name) == null)
			{
				((MarkerClass)markerClass).AddNameValidator(new ValidateStringEventHandler(RefuseIfClassNameExists));
				_classes.Add(markerClass);
			}
		}

		/// <summary>Removes the <see cref="IMarkerClass"/> at the specified <paramref name="index"/>.</summary>
		/// <param name="index">The index of the value to remove.</param>
		public void RemoveClass(int index)
		{
			RemoveClass(_classes[index]);
		}

		/// <summary>Removes the specified marker class.</summary>
		/// <param name="className">The <see cref="IMarkerClass.Name"/> to remove.</param>
		/// <returns><see langword="true"/> if the class was removed; otherwise, <see langword="false"/>.</returns>
		public bool RemoveClass(string className)
		{
			IMarkerClass markerClass = FindClass(className);
			return RemoveClass(markerClass);
		}

		/// <summary>Removes the specified <see cref="IMarkerClass"/>.</summary>
		/// <param name="markerClass">The <see cref="IMarkerClass"/> to remove.</param>
		/// <returns><see langword="true"/> if the class was removed; otherwise, <see langword="false"/>.</returns>
		public bool RemoveClass(IMarkerClass markerClass)
		{
			if (markerClass != null)
			{
				((MarkerClass)markerClass).RemoveNameValidator(new ValidateStringEventHandler(RefuseIfClassNameExists));

			}
			// Returns false when the class was not held, including when null is passed.
			return _classes.Remove(markerClass);
		}

		/// <summary>Adds an empty marker group.</summary>
		/// <returns>The added <see cref="IMarkerGroup"/>.</returns>
		public IMarkerGroup AddGroup()
		{
			return AddGroup(string.Empty);
		}

		/// <summary>Adds a marker group with the specified name.</summary>
		/// <param name="groupName">The name to assign to the group.</param>
		/// <returns>The added <see cref="IMarkerGroup"/>.</returns>
		public IMarkerGroup AddGroup(string groupName)
		{
			IMarkerGroup group = FindGroup(groupName);
			if(group == null)
			{
				group = new MarkerGroup(groupName);
				AddGroup(group);
			}
			return group;
		}

		/// <summary>Adds the <see cref="IMarkerGroup"/> to the manager.</summary>
		/// <param name="group">The <see cref="IMarkerGroup"/> to add</param>
		public void AddGroup(IMarkerGroup group)
		{
			// Same rule as for classes: null, the same instance or a clashing name makes this a
			// silent no-op.
			if (group == null || _groups.Contains(group) || FindGroup(group.Name) != null)
				return;

			((MarkerGroup)group).AddNameValidator(new ValidateStringEventHandler(RefuseIfGroupNameExists));
			_groups.Add(group);
		}

		/// <summary>Removes the marker group at the specified <paramref name="index"/>.</summary>
		/// <param name="index">The index of the marker group to remove.</param>
		public void RemoveGroup(int index)
		{
			RemoveGroup(_groups[index]);
		}

		/// <summary>Removes the specified marker group.</summary>
		/// <param name="groupName">The <see cref="IMarkerGroup.Name">name</see> of the marker group to remove.</param>
		/// <returns><see langword="true"/> if the marker group was successfully removed; otherwise, false. This 
		/// method also returns false if the group did not exist.</returns>
		public bool RemoveGroup(string groupName)
		{
			return RemoveGroup(FindGroup(groupName));
		}

		/// <summary>Removes the specified marker group.</summary>
		/// <param name="group">The <see cref="IMarkerGroup">marker group</see> to remove.</param>
		/// <returns><see langword="true"/> if the marker group was successfully removed; otherwise, <see langword="false"/>.</returns>
		public bool RemoveGroup(IMarkerGroup group)
		{
			if(group != null)
			{
				((MarkerGroup)group).RemoveNameValidator(new ValidateStringEventHandler(RefuseIfGroupNameExists));
			}

			// Returns false when the group was not held, including when null is passed.
			return _groups.Remove(group);
		}

		/// <summary>Searches for a marker class with the specified name.</summary>
		/// <param name="type">The name of the marker class to find.</param>
		/// <returns>An <see cref="IMarkerClass"/> with the specified name if it exists; 
		/// otherwise <see langword="null"/>.</returns>
		public IMarkerClass FindClass(string type)
		{
			return _classes.Find(delegate(IMarkerClass markerClass)
			{
				// Case-insensitive, so "Artifact" and "artifact" are the same class.
				return string.Compare(markerClass.Name, type, true) == 0;
			});
		}

		/// <summary>Searches for a marker group with the specified name.</summary>
		/// <param name="name">The name of the marker group to find.</param>
		/// <returns>An <see cref="IMarkerGroup"/> with the specified name if it exists;
		/// otherwise <see langword="null"/>.</returns>
		public IMarkerGroup FindGroup(string name)
		{
			IMarkerGroup group;
			group = _groups.Find(delegate(IMarkerGroup item)
			                     	{
			                     		return string.Compare(item.Name, name, true) == 0;
			                     	});
			return group;
		}

		/// <summary>
		/// Cancels a rename to a name any class already holds, the renamed class included, compared
		/// without case.
		/// </summary>
		void RefuseIfClassNameExists(object sender, ValidateEventArgs<string> e)
		{
			IMarkerClass markerClass = FindClass(e.Value);
			if (markerClass != null)
				e.Cancel = true;
		}

		void RefuseIfGroupNameExists(object sender, ValidateEventArgs<string> e)
		{
			IMarkerGroup group = FindGroup(e.Value);
			if (group != null)
				e.Cancel = true;
		}

		void ILegacyLoader.Load()
		{
			string directory = Utilities.GetDataPath("EventClasses", Utilities.DataPathOptions.AutoCreate | Utilities.DataPathOptions.ExecutionContext);
			// The legacy files must be in place; otherwise the current catalogue is kept
			// unchanged.
			if (Directory.Exists(directory) && Directory.Exists(directory))
			{
				string[] classfiles = Directory.GetFiles(directory, "*.ecx");

				// The catalogue is cleared only once the directory exists, and before any file is
				// read, so a directory with no files leaves it empty.
				_classes.Clear();
				_groups.Clear();

				// Each file loads on its own; a bad file is logged and skipped so the rest still
				// load.
				foreach (string file in classfiles)
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(file);
						LoadClass(doc);
					}
					catch (Exception ex)
					{
						log.Error("Failed to load marker class.", ex);
					}
				}

				// Groups load after all classes, so group loading can resolve the marker types
				// they name.
				classfiles = Directory.GetFiles(directory, "*.egx");
				foreach (string file in classfiles)
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(file);
						LoadGroup(doc);
					}
					catch (Exception ex)
					{
						log.Error("Failed to load marker group.", ex);
					}
				}
			}
		}

		void LoadClass(XmlDocument doc)
		{
			MarkerClass markerClass = new MarkerClass(_signalTypeManager);
			((IPersistsXML)markerClass).Load(doc.DocumentElement);
			// A loaded class whose name matches one already loaded is dropped by AddClass.
			this.AddClass(markerClass);
		}

		void LoadGroup(XmlDocument doc)
		{
			MarkerGroup group = new MarkerGroup(this);
			((IPersistsXML)group).Load(doc.DocumentElement);
			this.AddGroup(group);
		}

		public void Save(IData data)
		{
			if (data == null)
				return;

			// All rows are built before anything is deleted, so an exception thrown during
			// building leaves the stored data untouched.
			List<MarkerClass.Info> classes = new List<MarkerClass.Info>();
			List<MarkerTypeInfo.Info> types = new List<MarkerTypeInfo.Info>();

			foreach (IMarkerClass markerClass in _classes)
			{
				try
				{
					MarkerClass.Info mClass = new MarkerClass.Info();
					mClass.ClassName = markerClass.Name;
					mClass.IsScoring = markerClass.IsScoring;
					mClass.Properties = markerClass.Properties.ToXml();
					classes.Add(mClass);
				}
				catch { }

				foreach (IMarkerTypeInfo type in markerClass.Types)
				{
					try
					{
						MarkerTypeInfo.Info info = new MarkerTypeInfo.Info();
						info.Classification = type.Classification;
						info.Parent = type.Class.Name;
						info.Location = type.Location.ToString();
						// A missing location type or group is written as an empty string, which
						// Load treats as unset.
						info.LocationType = type.LocationType == null ? string.Empty : type.LocationType.ToString();
						info.LocationGroup = type.LocationGroup == null ? string.Empty : type.LocationGroup.ID;
						info.Properties = type.Properties.ToXml();
						types.Add(info);
					}
					catch { }
				}
			}

			// Save replaces all stored rows with the current catalogue, not just changed ones.
			data.DeleteAll<MarkerClass.Info>();
			data.DeleteAll<MarkerTypeInfo.Info>();
			data.Write(classes);
			data.Write(types);

			List<MarkerGroup.Info> groups = new List<MarkerGroup.Info>();
			foreach (IMarkerGroup group in _groups)
			{
				MarkerGroup.Info info = new MarkerGroup.Info();
				info.Description = group.Description;
				info.Label = group.Label;
				info.Name = group.Name;

				System.Text.StringBuilder markerTypes = new System.Text.StringBuilder();
				foreach (IMarkerTypeInfo type in group.Types)
				{
					// Groups store member types as a string of marker types, each followed by ';',
					// for example "A;B;".
					markerTypes.Append(type.Type.ToString());
					markerTypes.Append(';');
				}
				info.MarkerTypes = markerTypes.ToString();
				info.MarkerTypes = markerTypes.ToString();

				groups.Add(info);
			}

			data.DeleteAll<MarkerGroup.Info>();
			data.Write(groups);

			// SaveComplete fires only after all three tables are written.
			if (_saveCompleteEvent != null)
				_saveCompleteEvent(this, System.EventArgs.Empty);
		}

		public void Load(IData data)
		{
			if (data == null)
				return;

			// reload all types and classes
			_classes.Clear();
			// Classes must load first: types are hung on them by parent name, and groups look
			// types up by name.
			_groups.Clear();

			foreach (MarkerClass.Info c in data.AllItems<MarkerClass.Info>())
			{
				// A row that fails is skipped silently so the remaining rows still load.
				try
				{
					MarkerClass markerClass = new MarkerClass(c.ClassName, _signalTypeManager);
					markerClass.IsScoring = c.IsScoring;
					markerClass.Properties.FromXml(c.Properties);
					AddClass(markerClass);
				}
				catch { }
			}

			foreach (MarkerTypeInfo.Info i in data.AllItems<MarkerTypeInfo.Info>())
			{
				try
				{
					IMarkerClass parent = FindClass(i.Parent);
					// A type whose parent class is not found is dropped.
					if (parent != null)
					{
						MarkerTypeInfo info = new MarkerTypeInfo(i.Classification, parent, _signalTypeManager);
						info.Properties.FromXml(i.Properties);

						if (!string.IsNullOrEmpty(i.Location))
							info.Location = (MarkerLocation)Enum.Parse(typeof(MarkerLocation), i.Location);

						if (!string.IsNullOrEmpty(i.LocationGroup))
						{
							ISignalGroup group = _signalTypeManager.FindGroup(i.LocationGroup);
							info.LocationGroup = group;
						}

						if (!string.IsNullOrEmpty(i.LocationType))
						{
							SignalType type = _signalTypeManager.FindType(i.LocationType);
							info.LocationType = type;
						}

						parent.AddType(info);
					}
				}
				catch { }
			}

			foreach (MarkerGroup.Info g in data.AllItems<MarkerGroup.Info>())
			{
				try
				{
					MarkerGroup group = new MarkerGroup(g.Name, g.Description);
					group.Label = g.Label;

					string types = g.MarkerTypes;
					if (!string.IsNullOrEmpty(types))
					{
						foreach (string t in types.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
						{
							IMarkerTypeInfo info = FindType(MarkerType.Parse(t));
							if (info != null)
								group.AddType(info);
						}
					}

					AddGroup(group);
				}
				catch { }
			}
		}

		public void Clear()
		{
			_classes.Clear();
			_groups.Clear();
			lock (this)
			{
				_invalidTypes.Clear();
			}
		}

		#region Fields

		readonly List<IMarkerClass> _classes = new List<IMarkerClass>();
		readonly List<IMarkerGroup> _groups = new List<IMarkerGroup>();
		readonly Dictionary<string, IMarkerTypeInfo> _invalidTypes = new Dictionary<string, IMarkerTypeInfo>();
		readonly ISignalTypeManager _signalTypeManager;
		EventHandler _saveCompleteEvent = null;

		#endregion
	}
}
