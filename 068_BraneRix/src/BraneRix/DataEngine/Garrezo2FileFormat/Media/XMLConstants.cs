/*
 * Holds the string keys used for media metadata entries.
 */
using BraneRix.DataEngine.Garrezo2FileFormat;

namespace BraneRix.DataEngine.Garrezo2FileFormat.Media
{
    public static class XMLConstants
    {
        /// <summary>
        /// The keys are compared as written: some use the "Evralix_" prefix, others "EVRALIX_", and
        /// Duration has none, so they do not share one exact prefix.
        /// </summary>
        public const string VideoPath = "Evralix_VideoFullPath";
        public const string Duration = "Duration";
        public const string AnimalID = "EVRALIX_animal_ID";
        public const string CameraName = "EVRALIX_camera_name";
        public const string LocalStartTime = "EVRALIX_local_start_time";
        public const string UtcStartTime = "EVRALIX_utc_start_time";
        public const string SyncOffset = "EVRALIX_sync_offset";
        public const string Version = "EVRALIX_version";
    }
}
