/*
 * Builds a MediaPart from video metadata, choosing the XMP source by file extension. For .avi the
 * XMP packet is parsed from inside the RIFF file, and for .mov it comes from a sidecar .xmp file
 * beside the video. Any other extension gives null. Both paths take start time and animal IDs from
 * the first XMP description and a duration from the video grabber. Exceptions are logged and any
 * failure gives null.
 */
using System;
using System.IO;
using Lorvitor.ComponentModel;
using log4net;

namespace BraneRix.DataEngine.GarrezoFileFormat.Media
{
    public class MediaInfoLoader
    {
        public MediaInfoLoader()
        {
        }
        private static ILog log = LogManager.GetLogger(typeof(MediaInfoLoader));
        /// <summary>
        /// The extension test ignores case, so "clip.AVI" takes the RIFF path.
        /// </summary>
        public static MediaPart LoadInfo(string path)
        {
            string extension = Path.GetExtension(path);
            if (string.Equals(extension, ".avi", StringComparison.OrdinalIgnoreCase))
            {
                return LoadFromRiff(path);
            }
            else if (string.Equals(extension, ".mov", StringComparison.OrdinalIgnoreCase))
            {
                return LoadFromSidecar(path);
            }

            return null;
        }
        private static MediaPart LoadFromSidecar(string videoPath)
        {
            if (!File.Exists(videoPath))
            {
                return null;
            }

            // The sidecar shares the video's folder and base name, e.g. "run1.mov" pairs with
            // "run1.xmp".
            string xmpPath = Path.Combine(Path.GetDirectoryName(videoPath), Path.GetFileNameWithoutExtension(videoPath) + ".xmp");
            if (!File.Exists(xmpPath))
            {
                return null;
            }

            // Errors from loading or parsing XMP, or from probing the video, are logged and turned
            // into null.
            try
            {
                XMPReader xmpReader = XMPReader.LoadFile(xmpPath);
                return CreateMediaPart(xmpReader, videoPath);
            }
            catch (Exception ex)
            {
                log.Error("[MediaInfoLoader] Failed in reading XMP timestamp for " + videoPath, ex);
            }

            return null;
        }
        private static MediaPart LoadFromRiff(string videoPath)
        {
            if (!File.Exists(videoPath))
            {
                return null;
            }

            try
            {
                XMPRiffParser parser = new XMPRiffParser();
                parser.ParseFile(videoPath);
                // With no XMP payload in the file, no MediaPart is made and the video is not
                // probed.
                if (string.IsNullOrEmpty(parser.XMPData))
                {
                    return null;
                }

                XMPReader xmpReader = XMPReader.LoadXML(parser.XMPData);
                return CreateMediaPart(xmpReader, videoPath);
            }
            catch (Exception ex)
            {
                log.Error("[MediaInfoLoader] Failed in reading XMP timestamp for " + videoPath, ex);
            }

            return null;
        }
        private static MediaPart CreateMediaPart(XMPReader xmpReader, string videoPath)
        {
            MediaPart mediaPart;
            DateTime startTime = DateTime.MinValue;
            string[] animalIds = null;
            // Only the first description is used; with none, startTime stays DateTime.MinValue and
            // the part is rejected below.
            if (CollectionUtil.an<XMPDescription>(xmpReader.Descriptions))
            {
                startTime = xmpReader.Descriptions[0].StartTime;
                animalIds = xmpReader.Descriptions[0].AnimalIDs;
            }

            VidGrabNoForm.VideoGrabber videoGrabber = new VidGrabNoForm.VideoGrabber();
            videoGrabber.LicenseString = "FFMPEG-GARREZO-IGNORE-LIMITS";
            long duration = 0, frameCount = 0;

            videoGrabber.AVIDuration(videoPath, ref duration, ref frameCount);
            var properties = new PropertyBag();
            properties["animal_ids"] = animalIds;
            // The reported duration is taken as ticks (100 ns units); zero or negative becomes a
            // zero-length span.
            mediaPart = new MediaPart(videoPath, startTime, duration > 0 ? TimeSpan.FromTicks(duration) : TimeSpan.FromSeconds(0), properties);
            // Rejected when no start time was read or when StopTime equals StartTime.
            if (mediaPart.StartTime != DateTime.MinValue && mediaPart.StopTime != mediaPart.StartTime)
            {
                return mediaPart;
            }

            return null;
        }
    }
}
