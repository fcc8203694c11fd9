using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core.Models;
using Newtonsoft.Json;
using Lorvitor.SystemUtilities;
using log4net;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.UI.Core.DirectoryProcessors {
    /// <summary>
    /// This class is used to determine difference between a folder and its previously scanned state by comparing hashes of their contents
    /// </summary>
    public static class DirectoryHashProcessor {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RecordingIndexer));
        /// <summary>
        /// Compares per-subfolder hashes with the state saved in "&lt;label&gt;.json" under the
        /// user settings path. Returns the subfolders whose hash is new or different.
        /// </summary>
        public static MassDirectoryProcessingResult DetermineChanges(LiveFolderLibrarySet group, bool checkAllDirs) {
            var savePath = PathInfo.DefaultUserSettingsPath;
            var previousState = new Dictionary<string, string>();
            var spGroup = PathInfo.Expand(Path.Combine(savePath, group.Label + ".json"));
            if (File.Exists(spGroup)) {
                // This read sits outside the try, so a missing permission or unparsable JSON
                // propagates to the caller.
                previousState = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(spGroup));
            }
            var massDirectoryProcessingResult = new MassDirectoryProcessingResult(group, group.Path);
            try {
                Logger.InfoFormat("Starting folder scan using folder hash: {0}", group.Path);
                var savedData = new DirectoryInfo(group.Path);
                var directoryHashes = GetDirectoryHashes(savedData);
                // Differing counts alone mark a change, e.g. a subfolder removed since the last
                // scan.
                var resultMismatched = directoryHashes.Count != previousState.Count;
                if (!resultMismatched) {
                    foreach (var directoryHash in directoryHashes) {
                        if (!previousState.ContainsKey(directoryHash.Key) || !previousState[directoryHash.Key].Equals(directoryHash.Value)) {
                            resultMismatched = true;
                            break;
                        }
                    }
                }
                if (savedData.Exists && (resultMismatched || checkAllDirs)) {
                    //Index the folder if any there are new recordings or data for any of the recordings are different.
                    foreach (var directoryHash in directoryHashes) {
                        if (!previousState.ContainsKey(directoryHash.Key) || !previousState[directoryHash.Key].Equals(directoryHash.Value)) {
                            var subDir = Path.Combine(savedData.FullName, directoryHash.Key);
                            massDirectoryProcessingResult.FoldersThatRequireScanningAndIndexing
                                .Add(subDir);
                            // Because of this, a subfolder whose indexing fails is not picked up
                            // again until its contents change.
                            previousState[directoryHash.Key] = directoryHash.Value;//preempt the work, assuming directory scanning will not fail.
                        }
                    }
                }


                var jsonData = JsonConvert.SerializeObject(previousState);
                // Written even when nothing changed.
                File.WriteAllText(spGroup, jsonData);
            }
            catch (Exception ex) {
                Logger.Error("Failed to scan " + group.Path + " by folder hashes", ex);

            }

            return massDirectoryProcessingResult;
        }

        
        /// <summary>
        /// Only direct subfolders are hashed, and only the files directly inside each one.
        /// </summary>
        private static Dictionary<string, string> GetDirectoryHashes(DirectoryInfo directory)
        {
            var hashes = new Dictionary<string, string>();
            
            //Hashing directory contents is a heavy task.
            //  Previous idea was to use the last written time of a file.
            //  This works mostly because if we delete 1 file, we will get an event that can trigger indexing, but only on 1 event.
            //  If we use the hashes, we will need to scan every recording folder
            //      Which means we need to read every file
            //  Instead, if the hash is different, we will create another another hash, or do a deep scan on the folder
            //      This means the same issue from file last updated time.
            //      That deep scan may happen a split second too late.
            foreach (var recordingFolder in directory.EnumerateDirectories()) {
                try {
                    var files = recordingFolder.EnumerateFiles();
                    var folderHash = "";
                    byte[] dbData = new byte[0];

                    //Iterate over all the files
                    foreach (var f in files) {
                        //Need to track the data.ndb to compute it in hash
                        if (f.Name.Equals("data.ndb", StringComparison.InvariantCultureIgnoreCase)) {
                            dbData = File.ReadAllBytes(f.FullName);
                        }

                        //We hash the names/sizes of all files
                        folderHash += f.Name + ":" + f.Length;
                    }

                    // Input example: files "a.edf" (100 bytes) and "data.ndb" (20 bytes) give
                    // "a.edf:100data.ndb:20" plus the 20 bytes of data.ndb. Enumeration order is
                    // part of the input.
                    using (var sha1 = new SHA256Managed()) {
                        var folderHashBytes = Encoding.UTF8.GetBytes(folderHash);
                        // An empty folder gets no entry, so it counts as absent.
                        if (folderHashBytes.Length == 0) continue;
                        if (dbData.Length != 0)
                        {
                            folderHashBytes = folderHashBytes.Concat(dbData).ToArray();
                        }

                        // 64 uppercase hex characters.
                        var hash = BitConverter.ToString(sha1.ComputeHash(folderHashBytes)).Replace("-", string.Empty);
                        if (!hashes.ContainsKey(recordingFolder.Name) || !hashes[recordingFolder.Name].Equals(hash)) {
                            hashes[recordingFolder.Name] = hash;
                        }
                    }
                }
                catch (Exception ex) {
                    // A folder that fails is left out and so looks removed for this scan.
                    Logger.Error($"Failed to hash recording {recordingFolder} using advanced scanning method", ex);
                }
            }
            return hashes;
        }

        public static void ClearDirectoryHashes(LiveFolderLibrarySet group) {
            // With content hashing off, the saved state is kept.
            if (!Constants.Settings.UseFolderContentHashForLocationScanning) {
                return;
            }

            var spGroup = PathInfo.Expand(Path.Combine(PathInfo.DefaultUserSettingsPath, group.Label + ".json"));
            if (File.Exists(spGroup)) {
                // With the file gone, the next DetermineChanges treats every subfolder as new.
                File.Delete(spGroup);
            }
        }
    }
}
