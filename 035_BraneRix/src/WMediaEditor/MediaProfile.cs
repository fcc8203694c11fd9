/*
 * Loads a media profile XML document and exposes its name, description and streams. Load parses
 * the file and passes the root element to the constructor. The constructor creates a
 * MediaVideoStream or a MediaAudioStream for each direct streamconfig child, chosen by its
 * majortype GUID, and drops every other type. The stream list is built once, while Name and
 * Description are read from the root's attributes on each access. The bit-rate totals add a fixed
 * 5000 to the stream rates and give -1 when any stream has no usable rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BraneRix.CommonStrings;

namespace BraneRix.WMediaEditor
{
    public class MediaProfile
    {
        private XmlNode _mediaMainNode;
        private List<MediaStream> _mediaStreams = new List<MediaStream>();

        public MediaProfile(string path, XmlNode mainNode)
        {
            this.Path = path;
            InitializeProfile(mainNode);
        }

        private void InitializeProfile(XmlNode mainNode)
        {
            _mediaMainNode = mainNode;

            // Only direct streamconfig children of the main node are searched.
            XmlNodeList streamList = _mediaMainNode.SelectNodes("./streamconfig");
            if (streamList != null)
            {
                foreach (XmlNode node in streamList.OfType<XmlNode>())
                {
                    // A missing majortype becomes the empty GUID, which matches neither type, so
                    // the node is skipped. A malformed value makes Guid.Parse throw, and when the
                    // profile is built through Load that throw ends up as null.
                    Guid guid = Guid.Parse(node.GetAttribute("majortype", Guid.Empty.ToString()));
                    if (guid == MediaStream.Type_Video)
                        _mediaStreams.Add(new MediaVideoStream(node));
                    else if (guid == MediaStream.Type_Audio)
                        _mediaStreams.Add(new MediaAudioStream(node));
                }
            }
        }

        public string Path { get; private set; }

        /// <summary>
        /// Gets the profile name.
        /// </summary>
        public string Name
        {
            get { return GetAttribute(_mediaMainNode, "name"); }
        }

        /// <summary>
        /// Gets the profile description.
        /// </summary>
        public string Description
        {
            get { return GetAttribute(_mediaMainNode, "description"); }
        }

        /// <summary>
        /// Gets all streams associated with this profile.
        /// </summary>
        public IEnumerable<MediaStream> Streams
        {
            get { return _mediaStreams; }
        }

        /// <summary>
        /// Returns an empty string when the attribute is absent, so Name and Description read
        /// missing attributes as empty.
        /// </summary>
        private string GetAttribute(XmlNode node, string attributeName)
        {
            if (node.Attributes[attributeName] != null)
            {
                return node.Attributes[attributeName].InnerText;
            }
            return string.Empty;
        }

        /// <summary>
        /// Any failure, whether a missing file, malformed XML or a bad majortype, is swallowed and
        /// returns null, so the result must be null-checked.
        /// </summary>
        public static MediaProfile Load(string path)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                return new MediaProfile(path, doc.DocumentElement);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Appends the stream kinds in stream order, for example "HQ (Video,Audio)". Unknown
        /// streams add nothing, and if no stream is known only the name is returned.
        /// </summary>
        public override string ToString()
        {
            string mediaTypes = string.Empty;
            foreach (MediaStream stream in this.Streams)
            {
               if(stream.Type == MediaStream.StreamType.Video)
                   mediaTypes += Strings.Video + ",";
               else if(stream.Type == MediaStream.StreamType.Audio)
                   mediaTypes += Strings.Audio + ",";
            }
            mediaTypes = mediaTypes.TrimEnd(',');
            if (!string.IsNullOrEmpty(mediaTypes))
                return string.Format("{0} ({1})", this.Name, mediaTypes);
            return this.Name;
        }

        public bool HasStreamType(MediaStream.StreamType streamType)
        {
            foreach (MediaStream stream in this.Streams)
            {
                if (streamType == stream.Type)
                    return true;
            }
            return false;
        }

        public MediaStream GetStream(MediaStream.StreamType streamType)
        {
            return Streams.FirstOrDefault(x => x.Type == streamType);
        }

        /// <summary>
        /// A profile with no streams gives 0. Otherwise the total starts at 5000 and adds each
        /// stream's GetBitRate, so video 1,000,000 and audio 128,000 give 1,133,000. Any stream
        /// returning -1, from quality VBR or a missing bitrate, makes the whole result -1.
        /// </summary>
        public int GetBitRate()
        {
            if (_mediaStreams.Count == 0)
                return 0;

            int bitrate = 5000;
            foreach (MediaStream stream in _mediaStreams)
            {
                int streamBitrate = stream.GetBitRate();
                if (streamBitrate >= 0)
                    bitrate += streamBitrate;
                else
                    return -1;
            }
            return bitrate;
        }

        /// <summary>
        /// Works like GetBitRate, but each stream gives its bitratemax when that is positive. A
        /// quality-VBR stream with a bitratemax set therefore still adds to the total.
        /// </summary>
        public int GetMaxBitRate()
        {
            if (_mediaStreams.Count == 0)
                return 0;

            int bitrate = 5000;
            foreach (MediaStream stream in _mediaStreams)
            {
                int streamBitrate = stream.GetMaxBitRate();
                if (streamBitrate >= 0)
                    bitrate += streamBitrate;
                else
                    return -1;
            }
            return bitrate;
        }
    }
}
