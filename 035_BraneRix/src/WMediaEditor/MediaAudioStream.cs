/*
 * Reads the audio format of one profile stream from the waveformatex element under wmmediatype,
 * returning -1 for any attribute that is missing.
 */
using System.Xml;

namespace BraneRix.WMediaEditor
{
    public class MediaAudioStream : MediaStream
    {
        private XmlNode  _waveFormatEx;
        private XmlNode  _wmMediaType;

        /// <summary>
        /// _waveFormatEx is left null when wmmediatype is absent or has no waveformatex child, and
        /// every getter below reads from it.
        /// </summary>
        public MediaAudioStream(XmlNode node) : base(node)
        {
            _wmMediaType = node["wmmediatype"];
            if(_wmMediaType != null)
                _waveFormatEx = _wmMediaType["waveformatex"];
        }

        public int NumberOfChannels
        {
            get { return _waveFormatEx.GetAttribute<int>("nChannels", -1); }
        }

        public int SamplesPerSecond
        {
            get { return _waveFormatEx.GetAttribute<int>("nSamplesPerSec", -1); }
        }

        public int AverageBytesPerSecond
        {
            get { return _waveFormatEx.GetAttribute<int>("nAvgBytesPerSec", -1); }
        }

        public int BitsPerSample
        {
            get { return _waveFormatEx.GetAttribute<int>("wBitsPerSample", -1); }
        }
    }
}
