using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.DataEngine.SignalTyping
{
	/// <summary>
	/// Static load and save of signal types and groups across user settings and the two databases
	/// set through SetDatabases.
	/// </summary>
	public static class SignalTypeDataManager
	{
		/// <summary>
		/// The common object used to substitute for a data layer.
		/// </summary>
		static IData _localData;

		/// <summary>
		/// The common object used to substitute for a data layer.
		/// </summary>
		static IData _globalData;

		/// <summary>
		/// Establish and IData object to be used as a substitute for a real data layer.
		/// </summary>
		/// <param name="localData">An object subsituting for an IData data provider.</param>
		/// <param name="globalData">An object subsituting for an IData data provider.</param>
		public static void SetDatabases(IData localData, IData globalData)
		{
			_localData = localData;
			_globalData = globalData;
		}
		
		static ILog _logger=LogManager.GetLogger(typeof(SignalTypeManager));

		static readonly List<SettingsValue> _cachedSignalTypeSettings=new List<SettingsValue>();
		static readonly List<SettingsValue> _cachedSignalGroupSettings=new List<SettingsValue>();

        /// <summary>
        /// Saves one or more <see cref="SignalType"/>s to the current user's data.
        /// </summary>
        /// <param name="signalTypes">The signal types.</param>
        /// <param name="signalGroups">The signal groups.</param>
        public static void Save(List<SignalType> signalTypes, ISignalGroups signalGroups)
		{
			// Without a local database nothing is saved, not even the settings.
			if (_localData != null)
			{
				// Database rows are cleared before saving, so after saving the types and groups
				// exist only in settings.
				_localData.DeleteAll<SignalType>();
				_localData.DeleteAll<SignalGroup>();
			}
			else return;

			{ // <- Yes, it is a microscope scope!
				string category="SignalType";
				var settings=SettingsPropertiesManager.Load(category, Constants.Settings.UserName);

				foreach(var signalType in signalTypes)
				{
					// Each entry is selected by setting Name before its values are set, so one
					// settings object holds one entry per type.
					settings.Name=signalType.FullType;
					settings.SetValue("Name", signalType.FullType);
				}
				SettingsPropertiesManager.Save(settings);
			}
			{ // <- Yes, it is a microscope scope!
				string category="SignalGroup";
				SettingsProperties settings=SettingsPropertiesManager.Load(category, Constants.Settings.UserName);
				foreach(ISignalGroup signalGroup in  signalGroups)
				{
					settings.Name=signalGroup.Name;
					settings.SetValue("Name",signalGroup.Name);
					settings.SetValue("Label",signalGroup.Label);
					settings.SetValue("Types",GetStringArray(signalGroup));
				}
				SettingsPropertiesManager.Save(settings);
			}
		}

		/// <summary>
		/// Creates the type settings for a particular <see cref="SignalType"/>
		/// </summary>
		/// <param name="type">The object to serialize.</param>
		/// <returns>A <see cref="SettingsValue"/> containing the serialized type.</returns>
		static SettingsValue CreateTypeSettings(SignalType type)
		{
			return CreateSettingsValue("SignalType",type.FullType, "Name", type.FullType);
		}

		static List<SettingsValue> CreateGroupSettings(ISignalGroup group)
		{
			return new List<SettingsValue>(new[]
			                               	{
			                               		CreateSettingsValue("SignalGroup",group.Name, "Name", group.Name),
			                               		CreateSettingsValue("SignalGroup",group.Name, "Label", group.Label),
			                               		CreateSettingsValue("SignalGroup",group.Name, "Types", GetStringArray(group))
			                               	});
		}

		static SettingsValue CreateSettingsValue(string category, string name, string key,string value)
		{
			return new SettingsValue(category,name, key, FieldType.String, value, false, Constants.Settings.UserName);
		}

        /// <summary>Loads the <see cref="SignalType"/>'s registered signal types from disk.</summary>
        public static List<SignalType> LoadSignalTypes(SettingsProperties signalTypeSettings=null)
		{
			var types=new List<SignalType>();
			var dbTypes = new List<SignalType>();
            // Settings and database are read only when no settings are passed in and a local
            // database exists.
            if (signalTypeSettings == null && _localData != null)
            {
                try
                {
                    signalTypeSettings = SettingsPropertiesManager.Load("SignalType", Constants.Settings.UserName);
                    dbTypes = _localData.All<SignalType>().ConvertTo<SignalType>().ToList();

                }
                catch (Exception e)
                {
                    // On failure, whatever loaded so far is still used; the error is only logged.
                    _logger.Error("Failed to load signal types", e);
                    // Going to skip over the selection ... that should be indicative
                    // enough of a problem.
                }
            }
			if(signalTypeSettings!=null)
			{
				foreach(string fullType in signalTypeSettings.GetNames())
				{
					types.Add(SignalType.Parse(fullType));
				}
			}

			// Only the settings types are sorted; database types are appended after them unsorted,
			// and duplicates are not removed.
			types.Sort(SignalTypeCompare);
			types.AddRange(dbTypes);

			return types;
		}

		/// <summary>
		/// Gets the exportable signal types.
		/// </summary>
		public static List<SignalType> GetExportableSignalTypes()
		{
			var types=new List<SignalType>();
			
			if(_localData!=null)
			{
				try
				{
					var settings=SettingsPropertiesManager.GetExportableProperties("SignalType",Constants.Settings.UserName);
					foreach(string fullType in settings.GetNames())
					{
						types.Add(SignalType.Parse(fullType));
					}
					types.Sort(SignalTypeCompare);

					var dbTypes=_localData.All<SignalType>().ConvertTo<SignalType>();
					foreach(var dbType in dbTypes)
					{
						types.Add(dbType);
					}
				}
				catch(Exception e)
				{
					_logger.Error("Failed to load signal types",e);
					// Going to skip over the selection ... that should be indicative
					// enough of a problem.
				}
			}

			return types;
		}

		/// <summary>
		/// Gets the importable signal types.
		/// </summary>
		/// <param name="importData">The import data.</param>
		public static List<SignalType> GetImportableSignalTypes(IData importData)
		{
			var types=new List<SignalType>();

			// The import source is read only when a local database is set, even though it does not
			// use the local database.
			if(_localData!=null)
			{
				try
				{
					var settings=SettingsPropertiesManager.GetImportableItems(importData,"SignalType",Constants.Settings.UserName);
					foreach(string fullType in settings.GetNames())
					{
						types.Add(SignalType.Parse(fullType));
					}
					types.Sort(SignalTypeCompare);

					var dbTypes=importData.All<SignalType>().ConvertTo<SignalType>();
					foreach(var dbType in dbTypes)
					{
						types.Add(dbType);
					}
				}
				catch(Exception e)
				{
					_logger.Error("Failed to load signal types",e);
					// Going to skip over the selection ... that should be indicative
					// enough of a problem.
				}
			}

			return types;
		}

		/// <summary>
		/// Saves to export db.
		/// </summary>
		/// <param name="exportDb">The export db.</param>
		/// <param name="types">The types.</param>
		public static void SaveToExportDb(IData exportDb,List<SignalType> types)
		{
			if(exportDb==null)
				return;
			// Existing type rows in the export database are cleared before the settings copy is
			// saved.
			exportDb.DeleteAll<SignalType>();
			var settings=new SettingsProperties("SignalType",Constants.Settings.UserName);

			foreach(var type in types)
			{
				settings.Name=type.FullType;
				settings.SetValue("Name",type.FullType);
			}
			SettingsPropertiesManager.SaveToExportDataBase(exportDb,settings);
		}

		/// <summary>
		/// Saves to export db.
		/// </summary>
		/// <param name="exportDb">The export db.</param>
		/// <param name="groups">The groups.</param>
		public static void SaveToExportDb(IData exportDb,ISignalGroups groups)
		{
			var settings=new SettingsProperties("SignalGroup",Constants.Settings.UserName);

			foreach(var group in groups)
			{
				settings.Name=group.Name;
				settings.SetValue("Name",group.Name);
				settings.SetValue("Label",group.Label);
				settings.SetValue("Types",GetStringArray(group));
			}
			SettingsPropertiesManager.SaveToExportDataBase(exportDb,settings);
		}

		/// <summary>
		/// Loads the signal groups.
		/// </summary>
		/// <param name="signalGroupSettings">The signal MarkerGroup settings.</param>
		public static ISignalGroups LoadSignalGroups(SettingsProperties signalGroupSettings=null)
		{
			var groups=new SignalGroups();
			var dbGroups=new List<SignalGroup>();
			// Database groups are loaded only when no settings are passed in.
			bool dbLoad=signalGroupSettings==null;
			if (signalGroupSettings == null)
			{
				signalGroupSettings = SettingsPropertiesManager.Load("SignalGroup", Constants.Settings.UserName);
			}
			foreach(string groupName in signalGroupSettings.GetNames())
			{
				signalGroupSettings.Name=groupName;

				var g=new SignalGroup();
				g.Name=signalGroupSettings.GetStringValue("Name",groupName);
				g.Label=signalGroupSettings.GetStringValue("Label",groupName);


				// If the label was never set in settings, a resource string keyed by the group
				// name replaces it when one exists.
				if(signalGroupSettings.IsDefaultValue("Label"))
				{
					string resourceName = BraneRix.DataEngine.SignalGroups.ResourceManager.GetString(g.Name);
					if(!string.IsNullOrEmpty(resourceName))
					{
						g.Label=resourceName;
					}
				}

				// Empty entries in the Types string are skipped.
				ParseTypes(g,signalGroupSettings.GetStringValue("Types",string.Empty));
				groups.Add(g);

			}
			if(dbLoad && _localData != null)
			{
				// Loaded once, whether or not settings hold any group.
				dbGroups=_localData.All<SignalGroup>().ConvertTo<SignalGroup>().ToList();
			}
			// Database groups whose name matches a settings group are dropped by Add.
			dbGroups.ForEach(groups.Add);


			return groups;
		}

		public static ISignalGroups GetImportableGroups(IData importDatabase)
		{
			var groups=new SignalGroups();
			var settings=SettingsPropertiesManager.GetImportableItems(importDatabase,"SignalGroup",Constants.Settings.UserName);

			foreach(string groupName in settings.GetNames())
			{
				settings.Name=groupName;

				var g=new SignalGroup();
				g.Name=settings.GetStringValue("Name",groupName);
				g.Label=settings.GetStringValue("Label",groupName);


				if(settings.IsDefaultValue("Label"))
				{
					string resourceName=BraneRix.DataEngine.SignalGroups.ResourceManager.GetString(g.Name);
					if(!String.IsNullOrEmpty(resourceName))
					{
						g.Label=resourceName;
					}
				}

				ParseTypes(g,settings.GetStringValue("Types",String.Empty));
				groups.Add(g);
			}

			var dbGroups=importDatabase.All<SignalGroup>().ConvertTo<SignalGroup>();
			foreach(var g in dbGroups)
			{
				groups.Add(g);
			}
			return groups;
		}

		///<summary>Parses the types.</summary>
		///<param name="group">The group.</param>
		///<param name="types">The types.</param>
		private static void ParseTypes(SignalGroup group,string types)
		{
			// Empty entries are removed here, so "A;;B" parses only A and B.
			foreach(string fullType in types.Split(new[]{';'},StringSplitOptions.RemoveEmptyEntries))
			{
				group.AddType(SignalType.Parse(fullType));
			}
		}

		///<summary>Signals the type compare.</summary>
		///<param name="a">The signal type a.</param>
		///<param name="b">The signal type b.</param>
		///<returns>If the two types are equal, return 0. If signal type a is greater than signal type b, return a greater
		///than 0 value. Otherwise a value less than zero is returned.</returns>
		private static int SignalTypeCompare(SignalType a,SignalType b)
		{
			return a.CompareTo(b);
		}

		/// <summary>
		/// Converts a set of one or more <see cref="SignalType"/>s to a semi-colon delimited string.
		/// </summary>
		/// <param name="signalTypes">The signal types.</param>
		/// <remarks>The values from the enumerator are appended to the string concatenated by a semi-colon
		/// delimiter. Trailing semi-colons are trimmed.</remarks>
		static string GetStringArray(IEnumerable<SignalType> signalTypes)
		{
			var sb=new StringBuilder();
			foreach(SignalType signalType in signalTypes)
			{
				// Appends the type's ToString, whereas WriteTo writes FullType.
				sb.Append(signalType);
				sb.Append(";");
			}
			// Trailing separators are trimmed, for example types A and B give "A;B".
			return sb.ToString().TrimEnd(';');
		}


	}
}
