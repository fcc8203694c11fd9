/*
 * Base for profile streams: its properties read a streamconfig element's attributes on each
 * access, with a default when an attribute is missing. Type sorts the stream into audio, video or
 * unknown by comparing majortype with two fixed GUIDs. The bit-rate and compression helpers
 * combine vbrenabled, vbrquality, bitrate and bitratemax into a rate or a display label.
 */
using System;
using System.Xml;
using BraneRix.CommonStrings;

namespace BraneRix.WMediaEditor
{
    public abstract class MediaStream
    {
        /// <summary>
        /// These two values are compared with the majortype attribute, both here and in
        /// MediaProfile, to pick the stream class.
        /// </summary>
        public static readonly Guid Type_Video = new Guid("73646976-0000-0010-8000-00aa00389b71");
        public static readonly Guid Type_Audio = new Guid("73647561-0000-0010-8000-00aa00389b71");

        protected XmlNode _streamNode;

        public enum StreamType
        {
            Unknown,
            Audio,
            Video
        }

        public MediaStream(XmlNode streamNode)
        {
            _streamNode = streamNode;
        }

        public Guid MajorType
        {
            // Guid.Parse throws on a malformed value. A missing attribute gives the empty GUID,
            // which Type reports as Unknown.
            get { return Guid.Parse(_streamNode.GetAttribute("majortype", Guid.Empty.ToString())); }
        }

        public int Number
        {
            get { return _streamNode.GetAttribute<int>("streamnumber", -1); }
        }

        public string Name
        {
            get { return _streamNode.GetAttribute("streamname", string.Empty); }
        }

        public string InputName
        {
            get { return _streamNode.GetAttribute("inputname", string.Empty); }
        }

        public int BitRate
        {
            get { return _streamNode.GetAttribute<int>("bitrate", -1); }
        }

        public int BufferWindow
        {
            get { return _streamNode.GetAttribute<int>("bufferwindow", -1); }
        }

        public int ReliableTransport
        {
            get { return _streamNode.GetAttribute<int>("reliabletransport", -1); }
        }

        public string DecoderComplexity
        {
            get { return _streamNode.GetAttribute("decodercomplexity", string.Empty); }
        }

        public string LanguageID
        {
            get { return _streamNode.GetAttribute("rfc1766langid", "en"); }
        }

        public bool VBREnabled
        {
            // Only the exact value 1 turns VBR on, so a missing attribute or any other number
            // counts as off.
            get { return _streamNode.GetAttribute<int>("vbrenabled", 0) == 1; }
        }

        public int VBRQuality
        {
            get { return _streamNode.GetAttribute<int>("vbrquality", -1); }
        }

        public int BitrateMax
        {
            get { return _streamNode.GetAttribute<int>("bitratemax", 0); }
        }

        public int BufferWindowMax
        {
            get { return _streamNode.GetAttribute<int>("bufferwindowmax", 0); }
        }


        public StreamType Type
        {
            get
            {
                Guid majorType = this.MajorType;
                if (majorType == MediaStream.Type_Audio)
                    return StreamType.Audio;
                if (majorType == MediaStream.Type_Video)
                    return StreamType.Video;
                return StreamType.Unknown;
            }
        }

        /// <summary>
        /// Returns -1 when VBR is on with a positive quality, and otherwise the bitrate attribute,
        /// which is itself -1 when missing. MediaProfile treats any negative value as making its
        /// total -1.
        /// </summary>
        public int GetBitRate()
        {
            if(VBREnabled && VBRQuality > 0)
                return -1;

            return BitRate;
        }

        /// <summary>
        /// A positive bitratemax wins even for quality VBR, so 2,000,000 is returned as it is,
        /// while 0 or a missing value falls back to GetBitRate.
        /// </summary>
        public int GetMaxBitRate()
        {
            if (BitrateMax > 0)
                return BitrateMax;

            return GetBitRate();
        }

        /// <summary>
        /// Quality is checked before peak, so a stream with both a positive vbrquality and a
        /// positive bitratemax reports "VBR (quality)".
        /// </summary>
        public string GetCompression()
        {
            if (VBREnabled)
            {
                if (VBRQuality > 0)
                    return "VBR (quality)";
                if (BitrateMax > 0)
                    return "VBR (peek)";
                return "VBR (fixed)";
            }
            return Strings.Constant_bit_rate;
        }

        /// <summary>
        /// Integer division by 1000 drops the remainder, so bitrate 128,000 with bitratemax 192,500
        /// gives "128K to 192K bps". A missing bitrate of -1 gives "0K bps".
        /// </summary>
        public string GetCompressionInfo()
        {
            if (VBREnabled)
            {
                if (VBRQuality > 0)
                    return Strings.Quality_Based;
                if (BitrateMax > 0)
                    return string.Format("{0}K to {1}K bps", BitRate / 1000, BitrateMax / 1000);
                return string.Format("{0}K bps", BitRate / 1000);
            }
            return string.Format("{0}K bps", BitRate / 1000);
        }
    }
}
