/*
 * Exposes one streamconfig element of a media profile as typed properties. Each property reads its
 * XML attribute on demand, with a fallback value when the attribute is missing. The base class
 * classifies the stream by its majortype GUID and derives bit-rate and compression descriptions
 * from the rate and VBR attributes. The video subclass also walks the nested videomediaprops,
 * videoinfoheader and bitmapinfoheader elements for frame and resolution data.
 */
using System;
using System.Xml;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
	public class MediaVideoStream : MediaStream
	{


		/// <summary>
		/// Each nested element is looked up once by name and is null when absent. bitmapinfoheader
		/// is searched only inside videoinfoheader, which is searched only inside wmmediatype.
		/// </summary>
		public MediaVideoStream(XmlNode node)
			: base(node)
		{
			_videoMediaProps = node["videomediaprops"];
			_wmMediaType = node["wmmediatype"];
			if (_wmMediaType != null)
			{
				_videoInfoHeader = _wmMediaType["videoinfoheader"];
				if (_videoInfoHeader != null)
				{
					_bitmapInfoHeader = _videoInfoHeader["bitmapinfoheader"];
				}
			}
		}

		#region Elements

		// ReSharper disable once InconsistentNaming
		public TimeSpan MaxKeyFrameSpacing => _videoMediaProps.GetAttribute("maxkeyframespacing", TimeSpan.Zero);

	    public Int32 Quality => _videoMediaProps.GetAttribute("quality", 0);


	    // ReSharper disable once InconsistentNaming
		public Int32 DWBitRate => _videoInfoHeader.GetAttribute("dwbitrate", 0);

	    // ReSharper disable once InconsistentNaming
        public Int32 DWBitErrorRate => _videoInfoHeader.GetAttribute("dwbiterrorrate", 0);

	    // ReSharper disable once InconsistentNaming
		public TimeSpan AverageTimePerFrame => _videoInfoHeader.GetAttribute("avgtimeperframe", TimeSpan.Zero);

	    /// <summary>
	    /// An average frame time of 40 ms gives 1 / 0.04 = 25 fps. A zero frame time gives positive
	    /// infinity rather than an exception, because the division is done in double.
	    /// </summary>
	    public Double FramesPerSecond => 1 / AverageTimePerFrame.TotalSeconds;

	    // ReSharper disable once InconsistentNaming
		public Int32 BiWidth => _bitmapInfoHeader.GetAttribute("biwidth", 0);

	    // ReSharper disable once InconsistentNaming
		public Int32 BiHeight => _bitmapInfoHeader.GetAttribute("biheight", 0);

	    /// <summary>
	    /// A zero width or a zero height counts as having no fixed size.
	    /// </summary>
	    public Boolean UseCameraResolution => BiWidth == 0 || BiHeight == 0;

	    #endregion

		#region Fields

		// ReSharper disable once InconsistentNaming
		private readonly XmlNode _videoMediaProps;
		// ReSharper disable once InconsistentNaming
		private readonly XmlNode _wmMediaType;
        // ReSharper disable once InconsistentNaming
        private readonly XmlNode _videoInfoHeader;
        // ReSharper disable once InconsistentNaming
        private readonly XmlNode _bitmapInfoHeader;

        #endregion
    }

    public abstract class MediaStream
    {
        protected XmlNode StreamNode;

        #region Constructor

        protected MediaStream(XmlNode streamNode)
        {
            StreamNode = streamNode;
        }

        #endregion

        //This GUID is what the DirectX pipeline uses to match the audio connection.

        public static readonly Guid Type_Video = new Guid(0x73646976, 0x0000, 0x0010, 0x80, 0x00, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71);
        public static readonly Guid Type_Audio = new Guid(0x73647561, 0x0000, 0x0010, 0x80, 0x00, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71);

        #region XML document queries

        /// <summary>
        /// The attribute is parsed again on every access. A missing majortype yields Guid.Empty,
        /// and a malformed one throws.
        /// </summary>
        public Guid MajorType => Guid.Parse(StreamNode.GetAttribute("majortype", Guid.Empty.ToString()));

        /// <summary>
        /// These attributes default to -1 when absent. The max values below default to 0 instead,
        /// so the later &gt; 0 checks treat them as unset.
        /// </summary>
        public Int32 Number => StreamNode.GetAttribute("streamnumber", -1);
        public String Name => StreamNode.GetAttribute("streamname", String.Empty);
        public String InputName => StreamNode.GetAttribute("inputname", String.Empty);
        public Int32 BitRate => StreamNode.GetAttribute("bitrate", -1);
        public Int32 BufferWindow => StreamNode.GetAttribute("bufferwindow", -1);
        public Int32 ReliableTransport => StreamNode.GetAttribute("reliabletransport", -1);
        public String DecoderComplexity => StreamNode.GetAttribute("decodercomplexity", String.Empty);
        public String LanguageID => StreamNode.GetAttribute("rfc1766langid", "en");
        public Boolean VBREnabled => StreamNode.GetAttribute("vbrenabled", 0) == 1;
        public Int32 VBRQuality => StreamNode.GetAttribute("vbrquality", -1);

        // ReSharper disable once InconsistentNaming
        public Int32 BitrateMax => StreamNode.GetAttribute("bitratemax", 0);

        // ReSharper disable once InconsistentNaming
        public Int32 BufferWindowMax => StreamNode.GetAttribute("bufferwindowmax", 0);

        /// <summary>
        /// Audio is checked before video. Any other GUID, including Guid.Empty, maps to Unknown.
        /// </summary>
        public StreamType Type
        {
            get
            {
                Guid majorType = MajorType;
                if (majorType == Type_Audio)
                {
                    return StreamType.Audio;
                }
                if (majorType == Type_Video)
                {
                    return StreamType.Video;
                }
                return StreamType.Unknown;
            }
        }
        #endregion

        #region Queries

        public Int32 GetBitRate()
        {
            // Quality-based VBR has no target rate, so -1 signals unknown, and MediaProfile then
            // reports the whole profile as unknown. A missing bitrate attribute also comes out as
            // -1.
            if (VBREnabled &&
                VBRQuality > 0)
            {
                return -1;
            }
            return BitRate;
        }

        // ReSharper disable once InconsistentNaming
        public Int32 GetMaxBitRate()
        {
            // A peak rate wins when it is set. For example, a bitratemax of 256000 returns 256000
            // even for quality-based VBR.
            if (BitrateMax > 0)
            {
                return BitrateMax;
            }
            return GetBitRate();
        }

        public String GetCompression()
        {
            // Quality is checked before peak, so a stream that has both is labelled quality-based,
            // the same as in GetCompressionInfo.
            if (VBREnabled)
            {
                if (VBRQuality > 0)
                {
                    return Strings.VBR_quality_;
                }
                if (BitrateMax > 0)
                {
                    return Strings.VBR_peak_;
                }
                return Strings.VBR_fixed_;
            }
            return Strings.Constant_bit_rate;
        }


        public String GetCompressionInfo()
        {
            if (VBREnabled)
            {
                if (VBRQuality > 0)
                {
                    return Strings.Quality_Based;
                }
                if (BitrateMax > 0)
                {
                    // Integer division truncates, so 128500 and 256999 show as "128K to 256K bps",
                    // and a missing bitrate of -1 shows as 0K.
                    return string.Format("{0}K to {1}K bps", (BitRate / 1000), (BitrateMax / 1000));
                }
                return string.Format("{0}K bps", (BitRate / 1000));
            }
            return string.Format("{0}K bps", (BitRate / 1000));
        }

        #endregion

        public enum StreamType
        {
            Unknown = 0,
            Audio = 1,
            Video = 2
        }
    }
    

}
