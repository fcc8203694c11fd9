/*
 * Holds one XMP description: camera name, start time, creator tool, animal IDs, version and video
 * path, each a plain settable property with no checks. MediaInfoLoader reads StartTime and
 * AnimalIDs from the first description to build a MediaPart.
 */
using System;

namespace BraneRix.DataEngine.GarrezoFileFormat.Media
{
    public class XMPDescription
    {
        public XMPDescription()
        {
        }
        private string cameraName;
        private DateTime startTime;
        private string creatorTool;
        private string[] animalIds;
        private string version;
        private string videoPath;
        public string CameraName
        {
            get
            {
                return cameraName;
            }

            set
            {
                cameraName = value;
            }
        }

        /// <summary>
        /// Left unset this is DateTime.MinValue, which MediaInfoLoader treats as having no start
        /// time and rejects.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return startTime;
            }

            set
            {
                startTime = value;
            }
        }

        public string CreatorTool
        {
            get
            {
                return creatorTool;
            }

            set
            {
                creatorTool = value;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so callers share one instance; null until assigned.
        /// </summary>
        public string[] AnimalIDs
        {
            get
            {
                return animalIds;
            }

            set
            {
                animalIds = value;
            }
        }

        public string Version
        {
            get
            {
                return version;
            }

            set
            {
                version = value;
            }
        }

        public string VideoPath
        {
            get
            {
                return videoPath;
            }

            set
            {
                videoPath = value;
            }
        }
    }
}
