/*
 * Moves media profile files between the local video profile folder and an exchange database.
 * GetExportableItems lists MediaProfileManager profiles as a tree keyed by profile path, and
 * Export writes the checked ones, with their file content, as MediaProfilesEntry rows.
 * GetImportableItems lists the rows of an import database keyed by file name, and Import writes
 * each checked row's content to a file under PathInfo.VideoProfilePath. Node IDs are the only link
 * between the tree a user checks and the items read later, so each list method and its matching
 * Export or Import must use the same key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagement.DeviceSupport;

namespace BraneRix.Devices.ImportExport
{
    public class ImportExportMediaProfilesPlugin : ImportExportSettingsPlugin
    {
        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var result = new SettingsExportNode() { Exportable = false, ID = "ExportMediaProfiles", Label = Strings.VideoProfiles };
            
            // Each child's ID is the profile's Path, which Export matches back with exact,
            // case-sensitive equality.
            foreach (var item in MediaProfileManager.Instance.GetMediaProfiles())
            {
                result.AddChild(item.Path, item.Name, false);
            }

            return result;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var databaseItems = importDatabase.All<MediaProfilesEntry>().ConvertTo<MediaProfilesEntry>();
            var result = new SettingsExportNode() { Exportable = false, ID = "ImportMediaProfiles", Label = Strings.VideoProfiles };

            foreach (var item in databaseItems)
            {
                // The child ID is the stored FileName, which Import looks up again ignoring case.
                result.AddChild(item.FileName, item.Name, false);
            }

            return result;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            var itemsToExport = new List<MediaProfilesEntry>();
            var mediaProfiles = MediaProfileManager.Instance.GetMediaProfiles();
            
            foreach (var node in nodes.Children)
            {
                if (node.Checked)
                {
                    var mediaProfile =
                        mediaProfiles.FirstOrDefault(p => p.Path == node.ID);

                    // A checked node whose path no longer matches any profile is skipped silently.
                    // The row's FileName is the node ID, that is, the profile path.
                    if (mediaProfile != null)
                    {
                        itemsToExport.Add(new MediaProfilesEntry {FileName = node.ID, Name = node.Label, Profile = mediaProfile.Content});
                    }
                }
            }

            // All rows are written in one call after the loop; with nothing checked, an empty list
            // is passed.
            exportDatabase.Write(itemsToExport);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var databaseItems = importDatabase.All<MediaProfilesEntry>().ConvertTo<MediaProfilesEntry>();

            foreach (var child in nodes.Children)
            {
                if (child.Checked)
                {
                    // If child.ID is rooted, Path.Combine returns it unchanged, so the folder
                    // check below is what keeps the write inside VideoProfilePath.
                    var filePath = Path.Combine(Lorvitor.ApplicationModel.PathInfo.VideoProfilePath, child.ID);

                    // An ID such as "..\other.xml" resolves outside the folder and is skipped.
                    if (!IsInsideFolder(Lorvitor.ApplicationModel.PathInfo.VideoProfilePath, filePath))
                        continue;

                    // Existing files are never overwritten, so a profile whose file name is
                    // already taken is not imported.
                    if (!File.Exists(filePath))
                    {
                        MediaProfilesEntry itemToImport =
                            databaseItems.FirstOrDefault(x => String.Equals(x.FileName, child.ID, StringComparison.OrdinalIgnoreCase));

                        if (itemToImport != null)
                        {
                            File.WriteAllText(filePath, itemToImport.Profile);
                        }
                    }
                }
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // The folder is normalised to end in exactly one separator, so "C:\P" becomes "C:\P\"
            // and "C:\Pold\x" does not count as inside. A null or empty folder means the current
            // directory, and a path equal to the folder itself fails the check.
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        public override string ID => "TelmeTec.ImportExportMediaProfiles";
        public override string Name => "Import/Export Media Profiles";
    }

    /// <summary>
    /// Row type for the exchange database: FileName, Name and Profile map to the profilename, name
    /// and value columns. GetSchema, WriteTo and ReadFrom must all use the same three column names.
    /// </summary>
    internal class MediaProfilesEntry : IDbSerializable
    {
        public string FileName { get; set; }
        public string Name { get; set; }
        public string Profile { get; set; }

        public DbSchema GetSchema()
        {
            DbSchema tableSchema = new DbSchema("recording", "mediaprofile");

            tableSchema.AddField("profilename", FieldType.Varchar, true);
            tableSchema.AddField("name", FieldType.Varchar);
            tableSchema.AddField("value", FieldType.Varchar);

            return tableSchema;
        }

        public void WriteTo(Record record)
        {
            record["profilename"] = FileName;
            record["name"] = Name;
            record["value"] = Profile;
        }

        public void ReadFrom(Record record)
        {
            // A column holding a non-string value reads back as null because of the as casts.
            FileName = record["profilename"] as string;
            Name = record["name"] as string;
            Profile = record["value"] as string;
        }
    }
}
