/*
 * Reads the video settings of one profile stream from nested elements: videomediaprops directly
 * under the stream node, and videoinfoheader with its bitmapinfoheader under wmmediatype. Each
 * lookup stops at the first missing element, which leaves the deeper fields null.
 */
using System;
using System.Xml;

namespace BraneRix.WMediaEditor
{
    public class MediaVideoStream : MediaStream
    {
        private XmlNode _wmMediaType;
        private XmlNode _videoMediaProps;
        private XmlNode _videoInfoHeader;
        private XmlNode _bitmapInfoHeader;

        public MediaVideoStream(XmlNode node) : base(node)
        {
            _videoMediaProps = node["videomediaprops"];
            _wmMediaType = node["wmmediatype"];
            if (_wmMediaType != null)
            {
                _videoInfoHeader = _wmMediaType["videoinfoheader"];
                if (_videoInfoHeader != null)
                    _bitmapInfoHeader = _videoInfoHeader["bitmapinfoheader"];
            }
        }

        public TimeSpan MaxKeyFrameSpacing
        {
            get { return _videoMediaProps.GetAttribute("maxkeyframespacing", TimeSpan.Zero); }
        }

        public int Quality
        {
            get { return _videoMediaProps.GetAttribute<int>("quality", 0); }
        }

        public int DWBitRate
        {
            get { return _videoInfoHeader.GetAttribute<int>("dwbitrate", 0); }
        }

        public int DWBitErrorRate
        {
            get { return _videoInfoHeader.GetAttribute<int>("dwbiterrorrate", 0); }
        }

        public TimeSpan AverageTimePerFrame
        {
            get { return _videoInfoHeader.GetAttribute("avgtimeperframe", TimeSpan.Zero); }
        }

        public double FramesPerSecond
        {
            // Takes the inverse of the time per frame, so 40 ms gives 25. With avgtimeperframe
            // missing, the TimeSpan.Zero default makes this a floating-point division by zero,
            // which yields infinity rather than throwing.
            get { return (1.0 / this.AverageTimePerFrame.TotalSeconds);  }
        }

        public int BiWidth
        {
            get { return _bitmapInfoHeader.GetAttribute<int>("biwidth", 0); }
        }

        public int BiHeight
        {
            get { return _bitmapInfoHeader.GetAttribute<int>("biheight", 0); }
        }

        /// <summary>
        /// True when either dimension is 0, which a missing biwidth or biheight attribute also
        /// gives.
        /// </summary>
        public bool UseCameraResolution
        {
            get { return (BiWidth == 0 || BiHeight == 0); }
        }
    }
}
