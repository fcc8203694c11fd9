/*
 * Loads and saves, for each study type, a default analysis, report and workspace layout, kept in
 * the "StudyTypeDefaults" settings store of the configured user. Load visits every named section
 * of that store and builds one object from each. A missing label is filled from the localized
 * resources, or else from the raw type, and entries without a type are dropped. Save writes each
 * entry that has a type into the section named after that type, then persists the whole store
 * once.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel {

	public class StudyTypeAndDefaults {

		public string StudyType { get; private set; }
		public string StudyTypeLabel { get; private set; }
		public string Report { get; private set; }
		public string Analysis { get; private set; }
		public string WorkspaceLayout { get; private set; }

		/// <summary>
		/// Returning the label lets list controls show the readable name rather than the type key.
		/// </summary>
		public override string ToString() {
			return StudyTypeLabel;
		}

		/// <summary>
		/// Some types could load before the types are localized, so that they are set to the non-translated constant name.
		/// </summary>
		public static StudyTypeAndDefaults[] Load() {
			var settingsProperties = SettingsPropertiesManager.Load("StudyTypeDefaults", Constants.Settings.UserName);
			var studyTypes = new List<StudyTypeAndDefaults>();
			foreach (var name in settingsProperties.GetNames()) {
				// Setting Name selects the section that the following GetStringValue calls read,
				// so it must happen before the object is built.
				settingsProperties.Name = name;
				var studyType = new StudyTypeAndDefaults {
					Analysis = settingsProperties.GetStringValue("DefaultAnalysis", string.Empty),
					Report = settingsProperties.GetStringValue("DefaultReport", string.Empty),
					WorkspaceLayout = settingsProperties.GetStringValue("DefaultWorkspaceLayout", string.Empty),
					StudyType = settingsProperties.GetStringValue("StudyType", string.Empty),
					StudyTypeLabel = settingsProperties.GetStringValue("StudyTypeLabel", string.Empty)
				};
				if (string.IsNullOrEmpty(studyType.StudyTypeLabel)) {
					// workaround for components that were installed before the translations existed, so that the labels were saved as constants.
					var stringResourceName = "StudyType_" + studyType.StudyType;
					// The resource key is "StudyType_" plus the type, so type X looks up
					// "StudyType_X"; if there is no such resource, the label becomes the type
					// itself.
					var s = CommonStrings.Strings.ResourceManager.GetString(stringResourceName);
					if (!string.IsNullOrEmpty(s)) {
						studyType.StudyTypeLabel = s;
					} else {
						studyType.StudyTypeLabel = studyType.StudyType;
					}
				}
				// This runs after the label fallback, so an entry with an empty type is dropped
				// even if it has a label.
				if (!string.IsNullOrEmpty(studyType.StudyType)) {
					studyTypes.Add(studyType);
				}
			}
			return studyTypes.ToArray();
		}

		public static void Save(IEnumerable<StudyTypeAndDefaults> studyDefaults) {
			var settingsProperties = SettingsPropertiesManager.Load("StudyTypeDefaults", Constants.Settings.UserName);
			foreach (var studyType in studyDefaults) {
				if (!string.IsNullOrEmpty(studyType.StudyType)) {
					// The section name is the type, so two entries with the same type write to one
					// section and the later one wins.
					settingsProperties.Name = studyType.StudyType;
					settingsProperties.SetValue("DefaultAnalysis", studyType.Analysis);
					settingsProperties.SetValue("DefaultReport", studyType.Report);
					settingsProperties.SetValue("DefaultWorkspaceLayout", studyType.WorkspaceLayout);
					settingsProperties.SetValue("StudyType", studyType.StudyType);
					settingsProperties.SetValue("StudyTypeLabel", studyType.StudyTypeLabel);
				}
			}
			// The store is saved once, after every entry has been written.
			SettingsPropertiesManager.Save(settingsProperties);
		}


	}
}
