/*
 * Static store for the session id, plus helpers for the .sessid files in the LorvitorSessid
 * folder. All file access goes through an IFileSystem, which defaults to the real file system and
 * can be replaced through Inject. Reading SessionId before Initialize stores a placeholder.
 * IsInitialized stays false for both an empty id and the placeholder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.RecordingServerCore.Oidc
{
    public class SessionIdHelper
    {
        private static IFileSystem _fileSystem;
        private static string _sessionId;
        /// <summary>
        /// Created on first use when nothing has been injected; injecting later replaces it for all
        /// following calls.
        /// </summary>
        private static IFileSystem FileSystem => _fileSystem ?? (_fileSystem = new FileSystem());
        private static IPath Path => FileSystem.Path;
        private static IDirectory Directory => FileSystem.Directory;
        private static IFile File => FileSystem.File;

        public static void Inject(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public static string SessionStorageFolderPath => Path.Combine(ComponentModelUtilities.LocalApplicationPath,"LorvitorSessid");
        public static string SessionStorageFileExtension => ".sessid";
        /// <summary>
        /// Sentinel stored when SessionId is read before a real id is set; IsInitialized treats it
        /// as not initialized.
        /// </summary>
        public static string SessionIdPlaceholder => "C80262C3-2CB0-4C1D-A7F5-C5539D179116";
        public static string SessionId {
            get 
            {
                if (!string.IsNullOrEmpty(_sessionId))
                    return _sessionId; 

                // Reading the property stores the placeholder, so a later IsInitialized check
                // still returns false.
                return _sessionId = Initialize(SessionIdPlaceholder);
            }
        }

        /// <summary>
		/// Initializes the specified session identifier.
		/// </summary>
		/// <param name="sessionId">The session identifier.</param>
		public static string Initialize(string sessionId)
        {
            // Accepts any value; a null or empty id leaves IsInitialized false and makes the
            // SessionId getter store the placeholder.
            return _sessionId = sessionId;
        }

        public static bool IsInitialized => !string.IsNullOrEmpty(_sessionId) && _sessionId != SessionIdPlaceholder;

        public static string GetSessionStorageFullFilePath(string sessionId)
        {
            // For example, id "abc" gives "abc.sessid" inside the session storage folder.
            return Path.Combine(SessionStorageFolderPath, sessionId + SessionStorageFileExtension);
        }

        public static void EnsureDirectoryFromFilePath(string fileFullPath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileFullPath));
        }

        public static IEnumerable<string> GetExistingSessionStorageFiles(string fullFolderPath)
        {
            // Searches only the top level for names ending in the .sessid extension.
            return Directory.EnumerateFiles(fullFolderPath, "*" + SessionStorageFileExtension, SearchOption.TopDirectoryOnly);
        }

        public static string GetExistingSessionStorageFile(string sessionId)
        {
            // Matches by substring anywhere in the full path, takes the first file found, and
            // returns null when there is none.
            return GetExistingSessionStorageFiles(SessionStorageFolderPath).FirstOrDefault(x => x.Contains(sessionId));
        }

        public static void WriteToSessionFile(string content)
        {
            // Uses the stored id directly rather than the SessionId getter, so no placeholder is
            // substituted here.
            File.WriteAllText(GetSessionStorageFullFilePath(_sessionId), content);
        }

        public static string ReadFromSessionFile()
        {
            return File.ReadAllText(GetSessionStorageFullFilePath(_sessionId));
        }

        public static bool FileExists(string fileFullPath)
        {
            return File.Exists(fileFullPath);
        }
    }
}
