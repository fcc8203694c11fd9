/*
 * Builds a MediaPart for a .avi video. It reads the start time and animal IDs from a same-named
 * .xml file beside the video, and the duration from the video grabber. It returns null for any
 * other extension, a missing video or sidecar, an error while loading, or a part with no known
 * start or no length.
 */
using System;
using System.IO;
using System.Linq;
using log4net;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.Garrezo2FileFormat.Media;

public class MediaInfoLoader
{
    #region Data Members

    private static ILog log = LogManager.GetLogger(typeof(MediaInfoLoader));

    #endregion

    #region Public methods

    public static MediaPart LoadInfo(string path)
    {
        var extension = Path.GetExtension(path);
        // The extension match ignores case, so ".AVI" is accepted as well.
        if (string.Equals(extension, ".avi", StringComparison.OrdinalIgnoreCase))
            return LoadInfoFromVideo(path);
        return null;
    }

    #endregion

    #region Private methods

    private static MediaPart LoadInfoFromVideo(string path)
    {
        if (!File.Exists(path))
            return null;

        // The sidecar must sit in the same directory with the same base name. For example,
        // "run1.avi" needs "run1.xml".
        var xmlPath = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + ".xml");
        if (!File.Exists(xmlPath))
            return null;
        try
        {
            var xml = XMLReader.LoadFile(xmlPath);
            return LoadInfoFromVideo(xml, path);
        }
        catch (Exception ex)
        {
            // Exceptions are logged and turned into a null result, so callers only ever see null
            // on failure.
            log.Error("Error on load file " + path, ex);
        }

        return null;
    }

    private static MediaPart LoadInfoFromVideo(XMLReader xml, string path)
    {
        // If the XML has no description, the start stays MinValue, and the check below then
        // rejects the part. Only the first description is used.
        var microDatasourceUtcStartTime = DateTime.MinValue;
        string[] animalIds = null;

        if (xml.Descriptions.Any())
        {
            microDatasourceUtcStartTime = xml.Descriptions[0].StartTime;
            animalIds = xml.Descriptions[0].AnimalIDs;
        }

        var grabber = new VidGrabNoForm.VideoGrabber();
        grabber.LicenseString = "<VIDEOGRABBER_LICENSE_KEY>";
        long ms = 0;
        long frameCount = 0;
        // AVIDuration fills ms and frameCount through ref. Both stay 0 if it reports nothing.
        grabber.AVIDuration(path, ref ms, ref frameCount);
        {
            var dic = new PropertyBag();
            dic["AnimalIdsXml"] = animalIds;
            var mediaPart = new MediaPart(path, microDatasourceUtcStartTime,
                ms <= 0 ? TimeSpan.FromSeconds(0) : TimeSpan.FromTicks(ms), dic);

            // Returns the part only when the start came from the XML and the stop differs from the
            // start. Otherwise it falls through to null.
            if (mediaPart.StartTime != DateTime.MinValue && mediaPart.StopTime != mediaPart.StartTime)
                return mediaPart;
        }

        return null;
    }

    #endregion
}
