/*
 * Describes one study type with its default analysis, report and workspace layout. It loads and
 * saves the whole set through the StudyTypeDefaults settings for the current user name. Each study
 * type is a named entry in those settings. Load walks every entry name, while Save writes each
 * item under its StudyType and then saves once to both data stores.
 */
using System.Collections.Generic;
using BraneRix.ComponentModel.Resources;
using Constants = BraneRix.ComponentModel.Constants;

namespace BraneRix.ComponentModel
{
    public class StudyTypeAndDefaults
    {
        #region Properties

        public string StudyType { get; private set; }

        public string StudyTypeLabel { get; private set; }

        public string Report { get; private set; }

        public string Analysis { get; private set; }

        public string WorkspaceLayout { get; private set; }

        #endregion

        public override string ToString()
        {
            return StudyTypeLabel;
        }

        #region Static Members

        public static StudyTypeAndDefaults[] Load(IData localData, IData globalData)
        {
            var settings = SettingsProperties.Load(localData, globalData, "StudyTypeDefaults", Constants.Settings.UserName);
            var list = new List<StudyTypeAndDefaults>();
            // Setting Name selects the entry that the following GetStringValue calls read from.
            foreach (string name in settings.GetNames())
            {
                settings.Name = name;
                var item = new StudyTypeAndDefaults
                               {
                                   Analysis = settings.GetStringValue("DefaultAnalysis", string.Empty),
                                   Report = settings.GetStringValue("DefaultReport", string.Empty),
                                   WorkspaceLayout = settings.GetStringValue("DefaultWorkspaceLayout", string.Empty),
                                   StudyType = settings.GetStringValue("StudyType", string.Empty),
                                   StudyTypeLabel = settings.GetStringValue("StudyTypeLabel", string.Empty)
                               };

                // Label fallback order: a stored label wins, then the resource string "StudyType_"
                // plus the type, then the raw type. Example: type "X" with no stored label and no
                // resource "StudyType_X" gets the label "X".
                if( string.IsNullOrEmpty( item.StudyTypeLabel ) )
                {
                    string studyType = ("StudyType_" + item.StudyType);
                    string rsStudyType = Strings.ResourceManager.GetString(studyType);
                    if (!string.IsNullOrEmpty(rsStudyType))
                        item.StudyTypeLabel = rsStudyType;
                    else
                        item.StudyTypeLabel = item.StudyType;
                }

                // Entries without a StudyType are dropped, even after a label has been filled in.
                if (!string.IsNullOrEmpty(item.StudyType))
                {
                    list.Add(item);
                }
            }

            return list.ToArray();
        }

        public static void Save(IData localData, IData globalData, IEnumerable<StudyTypeAndDefaults> studyDefaults)
        {
            var settings = SettingsProperties.Load(localData, globalData, "StudyTypeDefaults", Constants.Settings.UserName);
            foreach (var studyDefault in studyDefaults)
            {
                // An item without a StudyType is skipped because it has no entry name to be
                // written under. Items sharing a type write to the same entry, so the last one's
                // values remain.
                if( !string.IsNullOrEmpty(studyDefault.StudyType))
                {
                    settings.Name = studyDefault.StudyType;
                    settings.SetValue("DefaultAnalysis", studyDefault.Analysis);
                    settings.SetValue("DefaultReport", studyDefault.Report);
                    settings.SetValue("DefaultWorkspaceLayout", studyDefault.WorkspaceLayout);
                    settings.SetValue("StudyType", studyDefault.StudyType);
                    settings.SetValue("StudyTypeLabel", studyDefault.StudyTypeLabel);
                }
            }
            // The loop only sets the listed types and deletes no entry, and the save runs once
            // after all items are written.
            settings.Save(localData, globalData);
        }

        #endregion

    }
}
