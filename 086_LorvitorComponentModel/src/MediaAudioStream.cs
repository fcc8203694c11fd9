/*
 * Reads audio format values from the waveformatex element inside a stream node's wmmediatype
 * element, and each property passes -1 to GetAttribute as its default value. When either element
 * is absent, the format node stays null.
 */
using System.Xml;

using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
	public class MediaAudioStream : MediaStream
	{
		private XmlNode _waveFormatEx;
		private XmlNode _wmMediaType;

		public MediaAudioStream(XmlNode node)
			: base(node)
		{
			_wmMediaType = node["wmmediatype"];
			if (_wmMediaType != null)
			{
				_waveFormatEx = _wmMediaType["waveformatex"];
			}
		}

		public int NumberOfChannels
		{
			get { return _waveFormatEx.GetAttribute("nChannels", -1); }
		}

		public int SamplesPerSecond
		{
			get { return _waveFormatEx.GetAttribute("nSamplesPerSec", -1); }
		}

		public int AverageBytesPerSecond
		{
			get { return _waveFormatEx.GetAttribute("nAvgBytesPerSec", -1); }
		}

		public int BitsPerSample
		{
			get { return _waveFormatEx.GetAttribute("wBitsPerSample", -1); }
		}
	}
}
