using System;
using System.IO;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represent the 'location' of the recording, a file, within the subject's 
    /// storage structure (path).
    /// </summary>
    public struct RecordingLocation : IComparable<RecordingLocation>
    {
        private string _StoragePath;
        private string _RecordingName;
        private string _FullPath;


        /// <summary>
        /// Constructs a new loction instance.
        /// </summary>
        /// <param name="path">The path of the recording file.</param>
        public RecordingLocation(string path) : this(path, "(No Name)")
        { 
        }

        /// <summary>
        /// Constructs a recording locaction from another instance.
        /// </summary>
        /// <param name="source">The recording location to copy from.</param>
        public RecordingLocation(RecordingLocation source)
        {
            // This copies the raw directory and full path, but the name comes through the
            // RecordingName getter, so an empty name becomes "(No Name)".
            _StoragePath = source.Directory;
            _FullPath = source.FullPath;
            _RecordingName = source.RecordingName;
        }

        /// <summary>
        /// Constructs a new location instance.
        /// </summary>
        /// <param name="directory">The path of the recording file.</param>
        public RecordingLocation(string directory, string recordingName)
        {
            _StoragePath = directory;
            // With only a directory, the full path is set to the directory itself.
            _FullPath = directory;
            _RecordingName = recordingName;
        }

        /// <summary>
        /// Constructs a new location instance.
        /// </summary>
        /// <param name="directory">The base directory of the recording</param>
        /// <param name="fullPath">The full path of the recording.</param>
        public RecordingLocation(string directory, string fullpath, string recordingName)
        {
            _StoragePath = directory;
            _FullPath = fullpath;
            _RecordingName = recordingName;
        }

        /// <summary>
        /// The recording full path.
        /// </summary>
        public string StoragePath
        {
            // This joins the directory and name; it can differ from FullPath, which may point
            // inside a folder-based recording.
            get { return Path.Combine( _StoragePath, _RecordingName ); }
        }

        /// <summary>
        /// The recording 'base' path. 
        /// </summary>
        public string Directory
        {
            get { return _StoragePath;  }
        }

        /// <summary>
        /// The full path (also sometimes called 'physical path' is the path to the recording file itself). This path will
        /// have additions, for example, when the recording itself is a folder (in which case the path will 'end in' the file name. 
        /// This path can also include resource protocol designator. 
        /// </summary>
        public string FullPath
        {
            get { return _FullPath; }
        }

        /// <summary>
        /// Gets the path for the device events file (available for files stored in the studies folder).
        /// </summary>
        public string DeviceEventsPath
        {
            get { return Path.Combine(Directory, "Events.zip"); }
        }

        /// <summary>
        /// Gets the path for device events files stored in the top (or base) folder of the subject structure.
        /// </summary>
        public string LegacyDeviceEventsPath
        {
            get { return Path.Combine(Directory, "Events.pmg"); }
        }

        /// <summary>
        /// This checks the disk, so the result can change while the program runs.
        /// </summary>
        public bool HasValidBasePath
        {
            get { return !string.IsNullOrEmpty(_StoragePath) && System.IO.Directory.Exists(_StoragePath); }
        }

        /// <summary>
        /// Gets the recording name (without path info)
        /// </summary>
        public string RecordingName
        {
            get
            {
                // An empty or null name reads back as "(No Name)", though the stored field stays
                // empty.
                if (string.IsNullOrEmpty(_RecordingName))
                    return "(No Name)";

                return _RecordingName;
            }
            set
            {
                _RecordingName = value;
            }
        }

        /// <summary>
        /// Represent the path to the recording's workspace file. This is used to fetch analysis information as well a resume record analysis.
        /// </summary>
        public string ObsoleteWorkspacePath
        {
            get
            {
                return Path.Combine(
                    _StoragePath, _RecordingName + ".wsa");
            }
        }

        public string WorkspacePath
        {
            get
            {
                return Path.Combine(
                    _StoragePath, _RecordingName + ".seq");
            }
        }

        /// <summary>
        /// Create a recording location from file name.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns>A recording Location wrapping the specified file.</returns>
        public static RecordingLocation FromFileName( string filename)
        {
            // The full path keeps the extension, while the name drops it; for example
            // "C:\\a\\b.pmg" gives directory "C:\\a", name "b".
            string dir = Path.GetDirectoryName( filename );
            string name = Path.GetFileNameWithoutExtension( filename );
            return new RecordingLocation( dir, filename, name );
        }

        /// <summary>
        /// Two directories are considered equal only if each has the exact same path.
        /// </summary>
        public static bool operator ==(RecordingLocation lhs, RecordingLocation rhs)
        {
            return (lhs.CompareTo(rhs) == 0);
        }

        /// <summary>
        /// Two directories are considered different when they have a different path.
        /// </summary>
        public static bool operator !=(RecordingLocation lhs, RecordingLocation rhs)
        {
            return (lhs.CompareTo(rhs) != 0);
        }
        /// <summary>
        /// Compare two recording instances to one another.
        /// </summary>
        /// <param name="other"></param>
        /// <returns>The standard ASCII compare or 0.</returns>
        public int CompareTo(RecordingLocation other)
        {
            int result = 0;
            // A null directory on this side skips the path check and goes straight to the name.
            if ( _StoragePath != null )
                result = _StoragePath.CompareTo( other.Directory );

            // The comparison is case sensitive and uses the current culture.
            if( result == 0 && _RecordingName != null )
                return _RecordingName.CompareTo( other.RecordingName );
            return result;
        }

        public override int GetHashCode()
        {
            // A null full path or name field contributes zero to the hash. It also uses the full path,
            // which CompareTo ignores, so locations that compare equal can still hash differently.
            return (_FullPath == null ? 0 : _FullPath.GetHashCode()) ^ (_RecordingName == null ? 0 : _RecordingName.GetHashCode());
        }
    }
}
